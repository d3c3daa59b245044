using UnityEngine;

namespace ZenveVik.GameSystems.Ui
{
    /// <summary>
    /// While an enabled constraint is not valid, the UiButton beside it is not interactable: it
    /// refuses clicks and submits and shows its DISABLED state.
    /// </summary>
    [RequireComponent(typeof(UiButton))]
    public abstract class UiButtonConstraint : MonoBehaviour
    {
        public abstract bool IsValid();

        /// <summary>
        /// Subclasses call this when their answer changes, so the button shows it at once.
        /// </summary>
        protected void RefreshButtonState()
        {
            UiButton button = GetComponent<UiButton>();
            if (button != null)
                button.RefreshState();
        }
    }
}
