// Stand-in for UnityEngine's ParticleSystem: nothing is emitted; it counts as playing for one second
// of game time after its GameObject becomes active or after Play(), until Stop().
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        const float Duration = 1f;
        static readonly List<ParticleSystem> s_all = new List<ParticleSystem>();

        bool m_wasActive;
        bool m_stopped;
        float m_startTime;

        public ParticleSystem()
        {
            s_all.Add(this);
        }

        public bool isPlaying
        {
            get
            {
                return Watch() && !m_stopped && Time.time - m_startTime < Duration;
            }
        }

        public void Play()
        {
            if (Watch())
            {
                m_stopped = false;
                m_startTime = Time.time;
            }
        }

        public void Stop()
        {
            m_stopped = true;
        }

        bool Watch()
        {
            GameObject go = gameObject;
            bool active = (object)go != null && go.isLive && go.activeInHierarchy;
            if (active && !m_wasActive)
            {
                m_stopped = false;
                m_startTime = Time.time;
            }
            m_wasActive = active;
            return active;
        }

        internal static void Step()
        {
            for (int i = s_all.Count - 1; i >= 0; i--)
            {
                if (s_all[i].m_destroyed)
                {
                    s_all.RemoveAt(i);
                }
                else
                {
                    s_all[i].Watch();
                }
            }
        }
    }
}
