// Stand-in for NGUI's EventDelegate: a callback kept in the lists of buttons, toggles and tweens.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    public void Execute()
    {
        if (m_callback != null)
            m_callback();
    }

    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
            list[i].Execute();
    }
}
