// Stand-in for UnityEngine's ParticleSystem: nothing is emitted; it counts as playing for one second
// of game time after its GameObject becomes active or after Play(), until Stop().
namespace UnityEngine
{
    public class ParticleSystem : Behaviour
    {
        const float Duration = 1f;

        bool m_stopped;
        float m_startTime;

        public bool isPlaying
        {
            get
            {
                return m_onEnabled && !m_stopped && Time.time - m_startTime < Duration;
            }
        }

        void OnEnable()
        {
            Play();
        }

        public void Play()
        {
            m_stopped = false;
            m_startTime = Time.time;
        }

        public void Stop()
        {
            m_stopped = true;
        }
    }
}
