using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenveVik.GameSystems.Ui
{
    /// <summary>
    /// Base of the input controls of a UiButton: each frame the control is active, the subclass
    /// reads its input, and it hears of every state change of the button.
    /// </summary>
    [RequireComponent(typeof(UiButton))]
    public abstract class UiButtonControl : MonoBehaviour
    {
        private UiButton refButton;

        protected UiButton Button
        {
            get
            {
                if (refButton == null)
                    refButton = GetComponent<UiButton>();
                return refButton;
            }
        }

        protected virtual void OnEnable()
        {
            Button.OnStateUpdated += OnStateUpdated;
        }

        protected virtual void OnDisable()
        {
            Button.OnStateUpdated -= OnStateUpdated;
        }

        private void Update()
        {
            if (!IsControlActive())
                return;

            UpdateControl();
        }

        private void OnStateUpdated(UiButton button, UiButton.STATE state)
        {
            OnButtonStateUpdated(state);
        }

        /// <summary>
        /// Active while the button is the current selection and can be pressed.
        /// </summary>
        protected virtual bool IsControlActive()
        {
            if (EventSystem.current == null || EventSystem.current.currentSelectedGameObject != gameObject)
                return false;

            return Button.IsInteractable();
        }

        protected virtual void OnButtonStateUpdated(UiButton.STATE state)
        {
        }

        protected abstract void UpdateControl();
    }
}
