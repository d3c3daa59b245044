/*
 * Lets a gamepad button submit a different UiButton than the one this component sits on.
 * Subscribing to controller-type changes on enable, and unsubscribing on disable, keeps an
 * optional icon visible only in gamepad mode. Each update polls the configured mapping first and
 * then the action, and submits the target once on the first press found.
 */
using Rewired;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonGamepadControlOtherButton : UiButtonGamepadControl
    {
        // --------------------------------------------------------------------

        [SerializeField] bool needControlActive;
        /// <summary>
        /// The icon is shown only while the controller type is GAMEPAD.
        /// </summary>
        [SerializeField] Image controllerIcon = null;
        /// <summary>
        /// The button that gets submitted. Without it, UpdateGamepad does nothing.
        /// </summary>
        [SerializeField] ZenveVik.GameSystems.Ui.UiButton buttonToControl = null;
        /// <summary>
        /// ACTION_BOTTOM_ROW_1 is never polled, so it works as no mapping.
        /// </summary>
        [SerializeField] ControllerManager.CONTROLLER_MAPPING mapping;
        /// <summary>
        /// ACTION.NONE means no action is checked.
        /// </summary>
        [SerializeField] ControllerManager.ACTION action;

        // --------------------------------------------------------------------

        protected override void OnEnable()
        {
            // Base enable runs first, then the controller-type hook is added.
            base.OnEnable();

            // Every enable adds the handler, and the matching removal in OnDisable keeps it from
            // piling up.
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            // Sets the icon right away, because the change event fires only on later switches.
            UpdateState(ControllerManager.GetControllerType());
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Removes the handler added in OnEnable.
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
            // Keyboard, mouse or any other non-GAMEPAD type hides the icon.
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
            // When needControlActive is false, presses are handled even if the base check says the
            // control is inactive.
            return !needControlActive || base.IsControlActive();
        }

        protected override void UpdateGamepad()
        {
            // For example, mapping ACTION_BOTTOM_ROW_1 with action NONE polls nothing.
            if (action == ControllerManager.ACTION.NONE && mapping == ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)
                return;

            // Checked after the config test and before any polling, so a missing target ignores
            // every press.
            if (buttonToControl == null)
                return;

            // The mapping wins over the action, and the return prevents a double submit in one
            // frame.
            if (mapping != ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)
            {
                if (player.GetButtonDown(ControllerManager.GetActionId(mapping)))
                {
                    buttonToControl.Submit();
                    return;
                }
            }

            // Reached when the mapping is not set or was not pressed this frame.
            if (action != Mechanicus.Dungeon.Data.Libraries.ControllerManager.ACTION.NONE)
            {
                if (player.GetButtonDown(Mechanicus.Dungeon.Data.Libraries.ControllerManager.GetActionId(action)))
                {
                    buttonToControl.Submit();
                    return;
                }
            }
        }
    }
}
