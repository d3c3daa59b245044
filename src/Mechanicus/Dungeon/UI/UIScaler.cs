/*
 * Sways a UI element every frame by adding a sine drift over time to a small shift away from the
 * mouse.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    public class UIScaler : MonoBehaviour
    {
        private static float mouseOffsetMax = 0.5f;
        private static float timeOffsetMax = 2f;
        private RectTransform rectTransform;

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        private void Update()
        {
            // Maps the mouse to -1..1 around the screen centre. For example, x 1440 on a 1920-wide
            // screen gives 0.5, which is then flipped and scaled to -0.25.
            float mouseOffsetX = (UnityEngine.Input.mousePosition.x - (Screen.width * 0.5f)) / (Screen.width * 0.5f);
            float mouseOffsetY = (UnityEngine.Input.mousePosition.y - (Screen.height * 0.5f)) / (Screen.height * 0.5f);
            Vector2 mouseOffset = new Vector2(-1f * mouseOffsetX * mouseOffsetMax, -1f * mouseOffsetY * mouseOffsetMax);
            // Both axes share the same sine, so the drift runs diagonally by up to 2 units each
            // way, plus at most 0.5 from the mouse.
            rectTransform.anchoredPosition = new Vector2(timeOffsetMax * Mathf.Sin(Time.time) + mouseOffset.x, timeOffsetMax * Mathf.Sin(Time.time) + mouseOffset.y);
        }
    }
}
