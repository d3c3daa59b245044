/*
 * Steps to the previous or next canticle with a gamepad. On a frame where the action that
 * ControllerManager returns for the NONE mapping is pressed in either direction, the axis sign
 * picks which button to submit. Overriding IsControlActive to return true makes this run whatever
 * the base activity check would say.
 */
using Rewired;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonGamepadControlCanticlePrevNext : UiButtonGamepadControl
    {
        // --------------------------------------------------------------------

        [SerializeField] ZenveVik.GameSystems.Ui.UiButton prev;
        /// <summary>
        /// Either button may be unassigned, and that direction then does nothing.
        /// </summary>
        [SerializeField] ZenveVik.GameSystems.Ui.UiButton next;

        // --------------------------------------------------------------------

        protected override bool IsControlActive()
        {
            // Always active, so input is handled even when this button is not the one the base
            // check would pick.
            return true;
        }

        protected override void UpdateGamepad()
        {

            // The axis is read for the same action whose presses trigger navigation, to tell the
            // direction.
            float axis_x = player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE));

            // Both the positive and negative press are checked, so movement either way fires at
            // most once per press.
            if (player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE)) ||
                player.GetNegativeButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE)))
            {
                // Only a negative axis goes back. Zero or positive, for example 0 when the press
                // ends that same frame, goes forward.
                if (axis_x < 0f)
                {
                    // activeSelf checks only the button's own flag and not its parents. The button
                    // must also report itself interactable.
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
