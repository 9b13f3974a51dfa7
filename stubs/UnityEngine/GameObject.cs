// Stand-in for Unity's GameObject (UnityEngine): plain engine for running the scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        Transform m_transform;
        bool m_active = true;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            components.Add(m_transform);
            Host.scene.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// SetActive here never calls OnEnable or OnDisable, though Unity calls them each time an
        /// object is switched on or off. Only Awake runs, and only for behaviours that have not yet
        /// had it.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            if (value) Wake(true);
        }

        // Awake for behaviours not yet awoken, when the object is active in the hierarchy (not while the host loads).
        internal void Wake(bool withChildren)
        {
            if (Host.loading || m_destroyed || !activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.awoken || mb.m_destroyed) continue;
                mb.awoken = true;
                MonoBehaviour.Call(mb, "Awake");
            }
            if (withChildren)
                foreach (Transform t in m_transform.m_children.ToArray()) t.gameObject.Wake(true);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in Host.scene)
            {
                if (go.m_destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_transform.m_parent;
                int i = parts.Length - 2;
                for (; i >= 0 && t != null && t.gameObject.name == parts[i]; i--) t = t.m_parent;
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) return c;
            return null;
        }
        // Depth first over this object and its children; only active objects count unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_transform.m_children)
            {
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Host.behaviours.Add(mb);
                Wake(false);
            }
            c.OnAdded();
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!DeliverTree(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // Calls the method (any visibility, 0 or 1 parameter) on each MonoBehaviour of an active object.
        internal bool Deliver(string methodName, object value)
        {
            if (m_destroyed || !activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed) continue;
                if (MonoBehaviour.CallMessage(mb, methodName, value)) any = true;
            }
            return any;
        }

        bool DeliverTree(string methodName, object value)
        {
            bool any = Deliver(methodName, value);
            foreach (Transform t in m_transform.m_children.ToArray())
                if (t.gameObject.DeliverTree(methodName, value)) any = true;
            return any;
        }
    }
}
