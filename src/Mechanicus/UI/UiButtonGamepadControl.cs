/*
 * Base class for gamepad input on a UiButton. Each UpdateControl call fetches the current Rewired
 * Player from ControllerManager. It stops when there is none, and otherwise hands off to the
 * subclass's UpdateGamepad.
 */
using Rewired;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    [RequireComponent(typeof(ZenveVik.GameSystems.Ui.UiButton))]
    public abstract class UiButtonGamepadControl : ZenveVik.GameSystems.Ui.UiButtonControl
    {
        // --------------------------------------------------------------------

        protected override void UpdateControl()
        {
            // The player is re-read on every update rather than cached once, so a player that
            // appears or changes later is picked up.
            player = ControllerManager.Player;
            if (player == null)
                return;

            // Subclasses can rely on player being non-null inside UpdateGamepad.
            UpdateGamepad();
        }

        // --------------------------------------------------------------------

        protected abstract void UpdateGamepad();

        // --------------------------------------------------------------------

        protected Player player;
    }
}
