// Stand-in for Unity's Component (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        internal override Object NameHolder { get { return (object)m_gameObject != null ? m_gameObject : (Object)this; } }
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return (object)m_gameObject != null ? m_gameObject.transform : null; } }

        // Called when AddComponent has attached the component (stand-in's own hook).
        internal virtual void OnAdded() { }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName) { m_gameObject.BroadcastMessage(methodName); }
    }
}
