namespace ZenveVik.GameSystems.Ui
{
    /// <summary>
    /// Base of the keyboard controls of a UiButton.
    /// </summary>
    public abstract class UiButtonKeyboardControl : UiButtonControl
    {
        protected override void UpdateControl()
        {
            UpdateKeyboard();
        }

        protected abstract void UpdateKeyboard();
    }
}
