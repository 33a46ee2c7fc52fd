// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Time: the simulated clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static double m_time;
        internal static double m_unscaledTime;
        private static float m_deltaTime;
        private static float m_unscaledDeltaTime;
        private static float m_timeScale = 1f;
        private static int m_frameCount;

        public static float deltaTime { get { return m_deltaTime; } }
        public static float time { get { return (float)m_time; } }
        public static float unscaledDeltaTime { get { return m_unscaledDeltaTime; } }
        public static int frameCount { get { return m_frameCount; } }

        public static float timeScale
        {
            get { return m_timeScale; }
            set { m_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float frameTime)
        {
            m_unscaledDeltaTime = frameTime;
            // Here deltaTime is frameTime times timeScale with no upper limit, while Unity caps it
            // at Time.maximumDeltaTime.
            m_deltaTime = frameTime * m_timeScale;
            m_unscaledTime += frameTime;
            m_time += m_deltaTime;
            m_frameCount++;
        }

        internal static void Reset()
        {
            m_time = 0;
            m_unscaledTime = 0;
            m_deltaTime = 0f;
            m_unscaledDeltaTime = 0f;
            m_timeScale = 1f;
            m_frameCount = 0;
        }
    }
}
