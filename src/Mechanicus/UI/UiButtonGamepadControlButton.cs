/*
 * Lets a gamepad button submit this UiButton, or fire a custom event in its place. Subscribing to
 * controller-type changes on enable, and unsubscribing on disable, keeps the controller icon
 * visible only in gamepad mode. On each UpdateGamepad it checks the configured mapping first and
 * then the action, and the first press found submits once.
 */
using Rewired;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    using UnityEngine.Events;

    public class UiButtonGamepadControlButton : UiButtonGamepadControl
    {
        // --------------------------------------------------------------------

        [SerializeField] bool needControlActive;
        /// <summary>
        /// Optional icon that is shown only while the controller type is GAMEPAD.
        /// </summary>
        [SerializeField] Image controllerIcon = null;
        /// <summary>
        /// The mapping value ACTION_BOTTOM_ROW_1 is never polled, so it behaves as if no mapping
        /// were set.
        /// </summary>
        [SerializeField] ControllerManager.CONTROLLER_MAPPING mapping;
        /// <summary>
        /// ACTION.NONE means no action is polled.
        /// </summary>
        [SerializeField] ControllerManager.ACTION action;

        /// <summary>
        /// This event replaces Button.Submit only when it has listeners assigned in the inspector.
        /// </summary>
        [SerializeField] UnityEvent unityEventOnSubmit;

        // --------------------------------------------------------------------

        protected override void OnEnable()
        {
            base.OnEnable();

            // The handler is added on every enable, so it must be removed in OnDisable to avoid
            // calling into a disabled component.
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            // Applies the current type right away, because the event fires only on later changes.
            UpdateState(ControllerManager.GetControllerType());
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Unsubscribes after the base cleanup, which matches the subscription made in
            // OnEnable.
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
        }

        // --------------------------------------------------------------------

        void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            UpdateState(type);
        }

        // --------------------------------------------------------------------

        void UpdateState(ControllerManager.CONTROLLER_TYPE type)
        {
            // Any type other than GAMEPAD hides the icon.
            if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (controllerIcon != null)
                    controllerIcon.gameObject.SetActive(true);
            }
            else
            {
                if (controllerIcon != null)
                    controllerIcon.gameObject.SetActive(false);
            }
        }

        protected override bool IsControlActive()
        {
            // With needControlActive false, the control counts as active whatever the base check
            // reports.
            return !needControlActive || base.IsControlActive();
        }

        protected override void UpdateGamepad()
        {
            // With neither input configured there is nothing to poll.
            if (action == ControllerManager.ACTION.NONE && mapping == ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)
                return;


            // The mapping is checked before the action. If both are pressed in the same frame, the
            // return means Submit runs only once.
            if (mapping != ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)
            {
                if (player.GetButtonDown(ControllerManager.GetActionId(mapping)))
                {
                    Submit();
                    return;
                }
            }

            // For example, with mapping ACTION_BOTTOM_ROW_1 and a set action, only the action's
            // button can submit.
            if (action != Mechanicus.Dungeon.Data.Libraries.ControllerManager.ACTION.NONE)
            {
                if (player.GetButtonDown(Mechanicus.Dungeon.Data.Libraries.ControllerManager.GetActionId(action)))
                {
                    Submit();
                    return;
                }
            }
        }

        private void Submit()
        {
            // GetPersistentEventCount counts only listeners set in the inspector. Listeners added
            // at runtime alone do not stop the fallback to Button.Submit.
            if (unityEventOnSubmit != null && unityEventOnSubmit.GetPersistentEventCount() > 0)
            {
                unityEventOnSubmit.Invoke();
                return;
            }

            // With no persistent listeners, the normal button submit runs instead.
            Button.Submit();
        }
    }
}
