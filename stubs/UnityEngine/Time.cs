// Stand-in for Unity's Time: a fixed step a frame, so runs and tests repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 0.02f;
        static double s_Time;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return Step * timeScale; } }
        public static float realtimeSinceStartup { get { return (float)s_Time; } }
        public static float timeScale = 1.0f;
        public static float maximumDeltaTime = 0.3333333f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            // Adds the unscaled step, so time ignores timeScale; in Unity, time advances by the
            // scaled delta.
            s_Time += Step;
            frameCount++;
        }

        internal static void Restart()
        {
            s_Time = 0.0;
            frameCount = 0;
            timeScale = 1.0f;
        }
    }
}
