/*
 * Turns the state changes of the UiButton beside it into calls of the subclass's Preview, End and
 * Begin, and picks the serialized data set matching a state. PreviewState calls Preview alone;
 * UpdateState calls End with the old state before Begin with the new one, so a subclass can undo
 * one state's look before applying the next. Subclasses read the data for a state through
 * GetButtonUpdate.
 */
using UnityEngine;

namespace ZenveVik.GameSystems.Ui
{
    /// <summary>
    /// Base of the effects that show the state of the UiButton beside them, with one data set per
    /// state.
    /// </summary>
    [RequireComponent(typeof(UiButton))]
    public abstract class UiButtonEffect<T> : MonoBehaviour, IUiButtonEffect where T : UiButtonEffectData, new()
    {
        /// <summary>
        /// Each data set starts as new T(), so a freshly added effect has data for all four states.
        /// </summary>
        [SerializeField]    private T normal        = new T();
        [SerializeField]    private T highlighted   = new T();
        [SerializeField]    private T pressed       = new T();
        [SerializeField]    private T disabled      = new T();

        public void PreviewState(UiButton.STATE newState)
        {
            Preview(newState);
        }

        public void UpdateState(UiButton.STATE oldState, UiButton.STATE newState)
        {
            End(oldState);
            Begin(newState);
        }

        protected T GetButtonUpdate(UiButton.STATE state)
        {
            T data;
            switch (state)
            {
                case UiButton.STATE.HIGHLIGHTED:
                    data = highlighted;
                    break;
                case UiButton.STATE.PRESSED:
                    data = pressed;
                    break;
                case UiButton.STATE.DISABLED:
                    data = disabled;
                    break;
                // NORMAL, and any value not listed above, falls back to the normal data.
                default:
                    data = normal;
                    break;
            }
            // The chosen data is handed this effect, and the result is cast back to T.
            return (T)data.SetButtonEffect(this);
        }

        protected abstract void Preview(UiButton.STATE state);
        protected abstract void Begin(UiButton.STATE state);
        protected abstract void End(UiButton.STATE state);
    }
}
