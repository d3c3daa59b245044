/*
 * Cycles a setting with a gamepad. On a frame where the NONE-mapping action is pressed in either
 * direction, a negative axis submits prev and anything else submits next. Unlike the canticle
 * variant, it keeps the base IsControlActive check.
 */
using Rewired;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonGamepadControlSettingPrevNext : UiButtonGamepadControl
    {
        // --------------------------------------------------------------------

        [SerializeField] ZenveVik.GameSystems.Ui.UiButton prev;
        /// <summary>
        /// A missing prev or next makes that direction a no-op.
        /// </summary>
        [SerializeField] ZenveVik.GameSystems.Ui.UiButton next;

        // --------------------------------------------------------------------

        protected override void UpdateGamepad()
        {
            // The same action's axis decides the direction of a press.
            float axis_x = player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE));

            // Firing on the positive or negative press-down only gives one step per press, with no
            // repeat while held.
            if (player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE)) ||
                player.GetNegativeButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE)))
            {
                // An axis of exactly 0 counts as next.
                if (axis_x < 0f)
                {
                    // The target must be assigned, interactable and active by its own flag.
                    if (prev != null && prev.IsInteractable() && prev.gameObject.activeSelf)
                    {
                        prev.Submit();
                    }
                }
                else
                {
                    if (next != null && next.IsInteractable() && next.gameObject.activeSelf)
                    {
                        next.Submit();
                    }
                }
            }
        }
    }
}
