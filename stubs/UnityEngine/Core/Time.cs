// Engine stand-in: Time, advanced by the engine's frame loop with a fixed step (Engine.FrameStep).
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        /// <summary>The frame loop's own clock: real time is not read, so runs repeat.</summary>
        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
        }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * s_TimeScale;
            unscaledTime += step;
            time += deltaTime;
            frameCount++;
        }
    }
}
