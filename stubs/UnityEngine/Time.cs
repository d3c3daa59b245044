// Stand-in for the engine's Time (UnityEngine): a fixed step a frame, scaled game time and unscaled time.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 60f;

        public static float timeScale { get; set; } = 1f;
        public static float captureDeltaTime { get; set; } = Step;
        public static int captureFramerate { get; set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float fixedTime { get { return time; } }
        public static float fixedUnscaledTime { get { return unscaledTime; } }
        public static double timeAsDouble { get { return time; } }
        public static double realtimeSinceStartupAsDouble { get { return realtimeSinceStartup; } }
        public static float unscaledDeltaTime { get { return captureDeltaTime; } }
        public static float deltaTime { get { return captureDeltaTime * timeScale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static bool inFixedTimeStep { get { return false; } }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            unscaledTime += unscaledDeltaTime;
            realtimeSinceStartup += unscaledDeltaTime;
        }

        internal static void LevelLoaded()
        {
            timeSinceLevelLoad = 0f;
        }

        internal static void ResetClock()
        {
            frameCount = 0;
            time = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            timeScale = 1f;
            captureDeltaTime = Step;
        }
    }
}
