/*
 * Submits the button when a chosen key is released, Escape by default.
 */
using UnityEngine;

namespace ZenveVik.GameSystems.Ui
{
    public class UiButtonKeyboardControlButton : UiButtonKeyboardControl
    {
        /* Variables */
        [SerializeField] private bool needControlActive = false;
        [SerializeField] private KeyCode keyCode = KeyCode.Escape;
        /* ------------------------ Control ------------------------ */
        #region Control

        protected override bool IsControlActive()
        {
            // With needControlActive off, the key works at any time; otherwise the base control
            // decides.
            return !needControlActive || base.IsControlActive();
        }

        protected override void UpdateKeyboard()
        {
            // Check input
            if(Input.GetKeyUp(keyCode))
            {
                Button.Submit();
            }
        }

        #endregion
    }
}
