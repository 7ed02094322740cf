// Stand-in for UnityEngine's Component and Behaviour: a part of a GameObject; Behaviour adds enabled.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        /// <summary>
        /// Read-only here; in Unity, setting a component's tag sets its GameObject's tag.
        /// </summary>
        public string tag
        {
            get { return m_gameObject.tag; }
        }

        public override string name
        {
            get { return (object)m_gameObject != null ? m_gameObject.name : base.name; }
            set
            {
                if ((object)m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_onEnabled;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                Engine.RefreshBehaviour(this);
            }
        }
    }
}
