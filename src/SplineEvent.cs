/*
 * Run passes this event to its stored callback, which may read or set m_isPlayed.
 */
using System;

public class SplineEvent
{
    public bool m_isPlayed;
    Action<SplineEvent> m_action;

    public SplineEvent(Action<SplineEvent> action)
    {
        m_action = action;
    }

    public void Run()
    {
        m_action(this);
    }
}
