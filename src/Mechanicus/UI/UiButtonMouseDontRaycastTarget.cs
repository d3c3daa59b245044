/*
 * Sets raycastTarget on the Graphics of this GameObject from the controller type. They become
 * raycast targets in gamepad mode and stop being hit otherwise. It applies the current type on
 * enable and updates on each controller-type change until disabled.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonMouseDontRaycastTarget : MonoBehaviour
    {
        // --------------------------------------------------------------------

        private void OnEnable()
        {
            // The current type is applied right away, because the change event fires only on later
            // switches.
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            UpdateState(ControllerManager.GetControllerType());
        }

        private void OnDisable()
        {
            // Removes the handler so a disabled object stops reacting.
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
            // GAMEPAD enables raycasting, and every other type disables it.
            if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                // GetComponents looks only at this GameObject, so children's Graphics keep their
                // own raycastTarget.
                var children1 = gameObject.GetComponents<Graphic>();
                foreach (Graphic n in children1)
                {
                    n.raycastTarget = true;
                }
            }
            else
            {
                // The same set of components is switched off for non-gamepad types.
                var children1 = gameObject.GetComponents<Graphic>();
                foreach (Graphic n in children1)
                {
                    n.raycastTarget = false;
                }
            }
        }
    }
}
