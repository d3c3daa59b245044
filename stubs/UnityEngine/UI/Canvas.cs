// Stand-in for the engine's Canvas, CanvasGroup and RectTransformUtility (UnityEngine): the UI root with its sorting
// settings, the group alpha, and the world-to-screen conversion of UI positions.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public static class RectTransformUtility
    {
        // With no camera the canvas is an overlay, whose world positions are screen pixels.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
                return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 screen = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(screen.x, screen.y);
        }
    }
}
