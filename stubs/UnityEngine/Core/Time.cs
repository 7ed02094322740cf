// Stand-in for UnityEngine's Time: a fixed 1/60 s step per frame, advanced only by Engine.RunFrame.
namespace UnityEngine
{
    /// <summary>
    /// Advance adds a frame of Engine.FrameStep seconds; deltaTime and time follow timeScale.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameStep;
            deltaTime = Engine.FrameStep * timeScale;
            time += deltaTime;
        }
    }
}
