/*
 * Flips a Toggle from a gamepad button. Each update polls the configured mapping and then the
 * action, and inverts isOn once on the first press found.
 */
using Rewired;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonGamepadControlToggle : UiButtonGamepadControl
    {
        // --------------------------------------------------------------------

        [SerializeField] Toggle toggle = null;
        /// <summary>
        /// ACTION_BOTTOM_ROW_1 is never polled, so it means no mapping.
        /// </summary>
        [SerializeField] ControllerManager.CONTROLLER_MAPPING mapping;
        [SerializeField] ControllerManager.ACTION action;

        // --------------------------------------------------------------------

        protected override void UpdateGamepad()
        {
            if (toggle == null)
                return;

            // With both inputs unset, for example action NONE and mapping ACTION_BOTTOM_ROW_1,
            // nothing is polled.
            if (action == ControllerManager.ACTION.NONE && mapping == ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)
                return;

            // The mapping is tested first, and the return prevents a second flip in the same
            // frame.
            if (mapping != ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)
            {
                if (player.GetButtonDown(ControllerManager.GetActionId(mapping)))
                {
                    // Setting isOn goes through the Toggle's own setter rather than this
                    // component.
                    toggle.isOn = !toggle.isOn;
                    return;
                }
            }

            // Reached only when the mapping is unset or was not pressed.
            if (action != Mechanicus.Dungeon.Data.Libraries.ControllerManager.ACTION.NONE)
            {
                if (player.GetButtonDown(Mechanicus.Dungeon.Data.Libraries.ControllerManager.GetActionId(action)))
                {
                    toggle.isOn = !toggle.isOn;
                    return;
                }
            }
        }
    }
}
