// Stand-in for the engine's ColorUtility (UnityEngine): colours as hexadecimal text.
namespace UnityEngine
{
    public static class ColorUtility
    {
        /// <summary>"RRGGBBAA" in upper-case hexadecimal, each channel clamped to 0..1 and scaled to 0..255.</summary>
        public static string ToHtmlStringRGBA(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + c.a.ToString("X2");
        }
    }
}
