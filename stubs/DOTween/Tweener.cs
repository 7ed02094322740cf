// Stand-in for DOTween's Tweener: a tween of a Transform, advanced with scaled time after each
// frame's Update; it reads its start value when it begins (after its delay), reaches its end value
// at its duration and then runs OnComplete. A killed tween, or one whose target is gone, is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        static readonly List<Tweener> s_tweens = new List<Tweener>();

        readonly Transform m_target;
        readonly float m_duration;
        readonly Func<Action<float>> m_starter;
        Action<float> m_setter;
        Ease m_ease = Ease.OutQuad;
        float m_delay;
        float m_time;
        TweenCallback m_onComplete;
        bool m_dropped;

        static Tweener()
        {
            Engine.AfterUpdate += StepAll;
            Engine.OnReset += s_tweens.Clear;
        }

        internal Tweener(Transform target, float duration, Func<Action<float>> starter)
        {
            m_target = target;
            m_duration = duration;
            m_starter = starter;
            s_tweens.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            m_ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            m_delay = delay;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            m_onComplete = action;
            return this;
        }

        internal static void Kill(Transform target)
        {
            for (int i = s_tweens.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(s_tweens[i].m_target, target))
                    s_tweens[i].Drop();
            }
        }

        static void StepAll()
        {
            foreach (Tweener tween in s_tweens.ToArray())
            {
                if (!tween.m_dropped)
                    tween.Step(Time.deltaTime);
            }
        }

        void Drop()
        {
            m_dropped = true;
            s_tweens.Remove(this);
        }

        void Step(float deltaTime)
        {
            if (m_target == null)
            {
                Drop();
                return;
            }
            m_time += deltaTime;
            if (m_time < m_delay)
                return;
            if (m_setter == null)
                m_setter = m_starter();
            float t = m_duration > 0f ? (m_time - m_delay) / m_duration : 1f;
            if (t < 1f)
            {
                m_setter(Evaluate(t));
                return;
            }
            m_setter(1f);
            Drop();
            if (m_onComplete != null)
                m_onComplete();
        }

        float Evaluate(float t)
        {
            // Only Linear, InOutQuad and OutBack get their own curves; every other Ease runs as
            // OutQuad here, unlike DOTween, which has a curve for each.
            switch (m_ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                default:
                    return t * (2f - t);
            }
        }
    }
}
