// Stand-in for the engine's Time (UnityEngine): a fixed step a frame, scaled game time and unscaled time.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 60f;

        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Unity's default is 0, which means real frame times; here every frame lasts exactly this,
        /// one sixtieth of a second.
        /// </summary>
        public static float captureDeltaTime { get; set; } = Step;
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float unscaledDeltaTime { get { return captureDeltaTime; } }
        public static float deltaTime { get { return captureDeltaTime * timeScale; } }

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
