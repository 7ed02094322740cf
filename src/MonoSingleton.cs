/*
 * Gives each subclass one shared instance: the last one to run Awake, or else the first found in
 * the scene on demand.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
            }
            return m_instance;
        }
    }

    protected void Awake()
    {
        m_instance = (T)this;
    }
}
