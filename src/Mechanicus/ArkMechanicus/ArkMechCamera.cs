/*
 * Drifts the camera's local position toward the mouse cursor, and turns the drift off while the
 * controller type is gamepad. Each LateUpdate turns the cursor into a per-axis direction in -1..1
 * from screen centre. It scales the step by how far that direction is from the camera's current
 * offset, and by how close the cursor is to the centre. The result is clamped to ±maxX and ±maxY,
 * with z forced to 0.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechCamera : MonoBehaviour
    {
        public float oppositionAccelerationReducer = 16f;

        public float maxX = 0.5f;
        public float maxY = 0.5f;

        private Rect boundsRect;

        private bool isEnable;

        private void OnEnable()
        {
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            // Applies the current controller type at once, because the event only fires on later
            // changes.
            OnControllerTypeChange(ControllerManager.GetControllerType());
        }

        private void OnDisable()
        {
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
        }

        /// <summary>
        /// The argument is ignored; the type is read again from ControllerManager.
        /// </summary>
        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE obj)
        {
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                isEnable = false;
            }
            else
            {
                isEnable = true;
            }
        }

        private void LateUpdate()
        {
            if (!isEnable)
            {
                return;
            }

            Vector2 cursorDirection = GetCursorDirection();
            Vector3 lhs = transform.localPosition.normalized;
            // A cursor at a screen corner gives a ratio of 1, so num is 0 and the camera does not
            // move.
            float num = 1f - Mathf.Clamp01(GetCursorLengthRatio());
            float v = Mathf.Clamp01(Mathf.Sqrt(Vector2.Distance(lhs, cursorDirection)));
            // Example on a 1920x1080 screen, with the cursor at (1440, 540) and the camera at the
            // origin: direction is (0.5, 0) and the length ratio is 480/1101.5 ≈ 0.44, so num ≈
            // 0.56. The distance from the zero vector is 0.5, so v ≈ 0.71. That gives num2 ≈ 0.08
            // and a drift of about 0.04 units per second along x.
            float num2 = v * num / 5f;
            transform.localPosition += new Vector3(cursorDirection.x, cursorDirection.y, 0f) * Time.deltaTime * num2;
            float x = Mathf.Clamp(transform.localPosition.x, -maxX, maxX);
            float y = Mathf.Clamp(transform.localPosition.y, -maxY, maxY);
            transform.localPosition = new Vector3(x, y, 0f);
        }

        private Vector2 GetScreenOffset()
        {
            return new Vector2(Screen.width, Screen.height) / 2f;
        }

        private Vector2 GetCursorPosFromCenter()
        {
            Vector2 screenOffset = GetScreenOffset();
            Vector2 input = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - screenOffset;
            input = new Vector2(Mathf.Clamp(input.x, -screenOffset.x, screenOffset.x), Mathf.Clamp(input.y, -screenOffset.y, screenOffset.y));

            return input;
        }

        private Vector2 GetCursorDirection()
        {
            Vector2 vs = GetScreenOffset();
            Vector2 cursorPosFromCenter = GetCursorPosFromCenter();

            return new Vector2(cursorPosFromCenter.x / vs.x, cursorPosFromCenter.y / vs.y);
        }

        private float GetCursorLengthRatio()
        {
            float ratio = GetCursorPosFromCenter().magnitude / Mathf.Sqrt(Mathf.Pow(Screen.height / 2f, 2f) + Mathf.Pow(Screen.width / 2f, 2f));

            return ratio;
        }
    }
}
