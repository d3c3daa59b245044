// Stand-in for the engine's mouse cursor (UnityEngine): Cursor and CursorMode as plain state.
namespace UnityEngine
{
    public static class Cursor
    {
        static Texture2D texture;
        static Vector2 hotspot;

        public static bool visible { get; set; } = true;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }

    public enum CursorMode
    {
        Auto = 0
    }
}
