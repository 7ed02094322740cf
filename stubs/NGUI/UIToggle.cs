// Stand-in for NGUI's UIToggle: an on/off switch; turning one of a group on turns the others of that
// group off, and each toggle that changes runs its onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> s_list = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool m_value;

    static UIToggle()
    {
        Engine.OnReset += delegate
        {
            s_list.Clear();
        };
    }

    public bool value
    {
        get { return m_value; }
        set
        {
            if (m_value == value)
                return;
            if (value && group != 0)
            {
                foreach (UIToggle other in s_list.ToArray())
                {
                    if (other != this && other.group == group)
                        other.value = false;
                }
            }
            m_value = value;
            EventDelegate.Execute(onChange);
        }
    }

    void Awake()
    {
        m_value = startsActive;
    }

    void OnEnable()
    {
        s_list.Add(this);
    }

    void OnDisable()
    {
        s_list.Remove(this);
    }

    void OnClick()
    {
        if (group != 0)
            value = true;
        else
            value = !value;
    }
}
