// Stand-in for the engine's drawing calls (UnityEngine): Graphics, Gizmos and ScreenCapture. Nothing is drawn, so the screen is black.
using System.IO;

namespace UnityEngine
{
    public static class Graphics
    {
        /// <summary>Copies source into dest through the material in the engine; here there are no pixels to copy.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }

        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            CaptureScreenshot(filename, 1);
        }

        /// <summary>Writes a PNG of the (black) screen, superSize times the screen size, to the file.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int factor = Mathf.Max(1, superSize);
            Texture2D shot = new Texture2D(Screen.width * factor, Screen.height * factor);
            shot.ReadPixels(new Rect(0, 0, shot.width, shot.height), 0, 0);
            File.WriteAllBytes(filename, shot.EncodeToPNG());
        }
    }
}
