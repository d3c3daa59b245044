// Stand-in for the engine's display settings (UnityEngine): Screen and Resolution as plain state, 1920x1080 at 60 Hz by default.
namespace UnityEngine
{
    /// <summary>
    /// Screen.resolutions gives a fixed list of three modes, where the engine lists the modes the
    /// display reports. SetResolution changes width and height at once, where the engine applies it
    /// after the current frame.
    /// </summary>
    public static class Screen
    {
        static readonly Resolution[] available =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 }
        };

        static Resolution current = available[available.Length - 1];
        static bool fullScreenValue = true;

        public static int width
        {
            get { return current.width; }
        }

        public static int height
        {
            get { return current.height; }
        }

        public static bool fullScreen
        {
            get { return fullScreenValue; }
            set { fullScreenValue = value; }
        }

        /// <summary>The display modes on offer, smallest first; the last one is the display's own.</summary>
        public static Resolution[] resolutions
        {
            get { return (Resolution[]) available.Clone(); }
        }

        public static Resolution currentResolution
        {
            get { return current; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            current = new Resolution { width = width, height = height, refreshRate = current.refreshRate };
            fullScreenValue = fullscreen;
            Debug.Log("Screen.SetResolution " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }

    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }

        public int refreshRate { get; set; }

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }
}
