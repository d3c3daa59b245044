/*
 * Shows this object's Graphics and Renderers, including inactive children, only while the
 * controller type is GAMEPAD, and hides them for every other type. This is the opposite of
 * UiButtonGamepadHide. It applies the current type on enable and follows ControllerManager's
 * change event until disabled.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonMouseHide : MonoBehaviour
    {
        // --------------------------------------------------------------------

        private void OnEnable()
        {
            // Subscribe, then apply the current type at once, because the event reports only later
            // changes.
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            UpdateState(ControllerManager.GetControllerType());
        }

        private void OnDisable()
        {
            // Removing the handler on disable keeps later changes from touching this object.
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
        }

        // --------------------------------------------------------------------

        void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            UpdateState(type);
        }

        void UpdateState(ControllerManager.CONTROLLER_TYPE type)
        {
            // Only GAMEPAD shows the elements, and all other types hide them.
            if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                // True includes inactive children, so their components are already enabled when
                // those children are activated.
                var children1 = gameObject.GetComponentsInChildren<Graphic>(true);
                foreach (Graphic n in children1)
                {
                    n.enabled = true;
                }

                var children2 = gameObject.GetComponentsInChildren<Renderer>(true);

                foreach (Renderer n in children2)
                {
                    n.enabled = true;
                }
            }
            else
            {
                // The same components, inactive children included, are disabled for non-gamepad
                // types.
                var children1 = gameObject.GetComponentsInChildren<Graphic>(true);
                foreach (Graphic n in children1)
                {
                    n.enabled = false;
                }

                var children2 = gameObject.GetComponentsInChildren<Renderer>(true);

                foreach (Renderer n in children2)
                {
                    n.enabled = false;
                }
            }
        }
    }
}
