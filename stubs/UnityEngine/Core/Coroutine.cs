// Stand-in for UnityEngine's Coroutine: a MonoBehaviour's iterator, resumed by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_all = new List<Coroutine>();

        readonly MonoBehaviour m_owner;
        readonly IEnumerator m_routine;
        readonly string m_methodName;
        bool m_done;
        object m_wait;
        int m_frame;
        float m_until;

        Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            m_routine = routine;
            m_methodName = methodName;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            GameObject go = owner.gameObject;
            if (owner.m_destroyed || !go.isLive || go.m_dying || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            s_all.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, string methodName, IEnumerator routine)
        {
            foreach (Coroutine c in s_all)
            {
                if (ReferenceEquals(c.m_owner, owner) && (methodName == null || c.m_methodName == methodName)
                    && (routine == null || ReferenceEquals(c.m_routine, routine)))
                {
                    c.m_done = true;
                }
            }
        }

        void Step()
        {
            bool more;
            try
            {
                more = m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e);
                more = false;
            }
            if (!more)
            {
                m_done = true;
            }
            if (m_done)
            {
                return;
            }
            m_wait = m_routine.Current;
            m_frame = Time.frameCount;
            if (m_wait is WaitForSeconds)
            {
                m_until = Time.time + ((WaitForSeconds)m_wait).m_seconds;
            }
        }

        bool Ready()
        {
            if (m_frame >= Time.frameCount || m_wait is WaitForEndOfFrame)
            {
                return false;
            }
            if (m_wait is WaitForSeconds)
            {
                return Time.time >= m_until;
            }
            if (m_wait is AsyncOperation)
            {
                return ((AsyncOperation)m_wait).isDone;
            }
            if (m_wait is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)m_wait).keepWaiting;
            }
            // Any other yielded value, another Coroutine included, resumes on the next frame here,
            // while Unity waits for a yielded Coroutine to finish.
            return true;
        }

        internal static void RunPhase(bool endOfFrame)
        {
            foreach (Coroutine c in s_all.ToArray())
            {
                if (!c.m_done && (endOfFrame ? c.m_wait is WaitForEndOfFrame : c.Ready()))
                {
                    c.Step();
                }
            }
            s_all.RemoveAll(c => c.m_done);
        }
    }
}
