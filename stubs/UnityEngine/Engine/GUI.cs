// Stand-in for the engine's immediate-mode GUI (UnityEngine): keeps the drawing colour; draws nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        /// <summary>Draws a texture in a screen rectangle (top-left origin); nothing is drawn here.</summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
