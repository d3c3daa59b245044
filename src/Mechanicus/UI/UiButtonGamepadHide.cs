/*
 * Hides this object's Graphics and Renderers, including those on inactive children, while the
 * controller type is GAMEPAD, and shows them for any other type. It applies the current type on
 * enable and follows later changes through ControllerManager's event until disabled.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonGamepadHide : MonoBehaviour
    {
        // --------------------------------------------------------------------

        private void OnEnable()
        {
            // Subscribe, then apply the current type right away, because the event reports only
            // later changes.
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            UpdateState(ControllerManager.GetControllerType());
        }

        private void OnDisable()
        {
            // Unsubscribing stops a disabled object from being toggled by later changes.
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
        }

        // --------------------------------------------------------------------

        void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            UpdateState(type);
        }

        void UpdateState(ControllerManager.CONTROLLER_TYPE type)
        {
            // Visible for every type except GAMEPAD.
            bool visible = type != ControllerManager.CONTROLLER_TYPE.GAMEPAD;

            // Passing true includes components under inactive children, so they are correct when
            // those children are activated.
            var graphics = gameObject.GetComponentsInChildren<Graphic>(true);
            foreach (Graphic graphic in graphics)
            {
                graphic.enabled = visible;
            }

            var renderers = gameObject.GetComponentsInChildren<Renderer>(true);

            foreach (Renderer rendererItem in renderers)
            {
                rendererItem.enabled = visible;
            }
        }
    }
}
