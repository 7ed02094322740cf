// Stand-in for NGUI's UITweener: the base of the tween components; advances in Update (unscaled time
// unless ignoreTimeScale is off), and a Once tween runs its finish callbacks once and disables itself.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Only Linear and EaseOut exist here; NGUI also has EaseIn, EaseInOut, BounceIn and BounceOut.
    /// </summary>
    public enum Method
    {
        Linear,
        EaseOut,
    }

    /// <summary>
    /// NGUI also has a Loop style, which this stub lacks.
    /// </summary>
    public enum Style
    {
        Once,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;

    List<EventDelegate> m_onFinished = new List<EventDelegate>();
    float m_time;

    public void SetOnFinished(EventDelegate del)
    {
        m_onFinished.Clear();
        m_onFinished.Add(del);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        SetOnFinished(new EventDelegate(del));
    }

    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.delay = delay;
        comp.style = Style.Once;
        comp.m_time = 0f;
        comp.m_onFinished.Clear();
        comp.enabled = true;
        return comp;
    }

    void Update()
    {
        m_time += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (m_time < delay)
            return;
        float t = duration > 0f ? (m_time - delay) / duration : 1f;
        if (style == Style.Once && t >= 1f)
        {
            OnUpdate(1f);
            enabled = false;
            List<EventDelegate> finished = m_onFinished;
            m_onFinished = new List<EventDelegate>();
            EventDelegate.Execute(finished);
            return;
        }
        if (style == Style.PingPong)
        {
            t -= 2 * Mathf.FloorToInt(t / 2f);
            if (t > 1f)
                t = 2f - t;
        }
        OnUpdate(method == Method.EaseOut ? Mathf.Sin(0.5f * Mathf.PI * t) : t);
    }
}
