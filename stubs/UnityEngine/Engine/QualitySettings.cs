// Stand-in for the engine's QualitySettings (UnityEngine): render quality options as plain state.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static float shadowDistance { get; set; } = 150f;

        public static int vSyncCount { get; set; } = 1;
    }
}
