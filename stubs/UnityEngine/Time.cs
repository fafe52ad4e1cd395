// Stand-in for UnityEngine.Time: a simulated clock advanced by PlayerLoop, 1/60 s a frame times timeScale,
// with fixed steps of fixedDeltaTime.
namespace UnityEngine
{
    public static class Time
    {
        static bool inFixedStep;
        static float frameDelta, unscaledDelta;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        internal static float fixedTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        /// <summary>
        /// Unsmoothed here: the frame's scaled delta, unlike Unity, which smooths it over several
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => frameDelta;
        public static float unscaledDeltaTime => unscaledDelta;

        internal static void BeginFrame(float unscaled)
        {
            frameCount++;
            unscaledDelta = unscaled;
            frameDelta = unscaled * timeScale;
            time += frameDelta;
        }

        internal static void BeginFixedStep()
        {
            fixedTime += fixedDeltaTime;
            inFixedStep = true;
        }

        internal static void EndFixedStep() => inFixedStep = false;

        internal static void Reset()
        {
            time = fixedTime = frameDelta = unscaledDelta = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }
}
