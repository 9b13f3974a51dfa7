// Stand-in for Unity's Object (UnityEngine): plain engine for running the scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        // A component's name is its GameObject's name.
        internal virtual Object NameHolder { get { return this; } }
        public string name { get { return NameHolder.m_name; } set { NameHolder.m_name = value; } }

        static bool Alive(Object o) { return (object)o != null && !o.m_destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool aLive = Alive(a), bLive = Alive(b);
            if (!aLive || !bLive) return !aLive && !bLive;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original, false, default(Vector3), default(Quaternion)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Copy(original, true, position, rotation); }

        // Destroyed at the end of the frame (or t seconds later); a GameObject takes its children and components with it.
        public static void Destroy(Object obj, float t = 0f) { if ((object)obj != null) Host.QueueDestroy(obj, t); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.scene)
                if (!go.m_destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }

        // ---- copying (Instantiate) ----
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static Object Copy(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcRoot == null)
            {
                Object plain = (Object)memberwiseClone.Invoke(original, null);
                plain.m_destroyed = false;
                plain.name = original.name + "(Clone)";
                return plain;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var sources = new List<GameObject>();
            Collect(srcRoot.transform, sources);
            foreach (GameObject go in sources)
            {
                map[go] = memberwiseClone.Invoke(go, null);
                foreach (Component c in go.components) map[c] = memberwiseClone.Invoke(c, null);
            }
            foreach (object copy in new List<object>(map.Values)) RemapFields(copy, map);
            var copies = new List<GameObject>();
            foreach (GameObject go in sources)
            {
                var g = (GameObject)map[go];
                g.m_destroyed = false;
                foreach (Component c in g.components)
                {
                    c.m_destroyed = false;
                    if (c is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                }
                copies.Add(g);
            }
            var root = (GameObject)map[srcRoot];
            Transform rt = root.transform;
            rt.m_parent = null;
            rt.m_localPosition = placed ? position : srcRoot.transform.position;
            rt.m_localRotation = placed ? rotation : srcRoot.transform.rotation;
            root.name = srcRoot.name + "(Clone)";
            foreach (GameObject g in copies)
            {
                Host.scene.Add(g);
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
            }
            root.Wake(true);
            return (Object)map[original];
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            foreach (Transform c in t.m_children) Collect(c, into);
        }

        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fs;
            if (fieldCache.TryGetValue(type, out fs)) return fs;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            fs = list.ToArray();
            fieldCache[type] = fs;
            return fs;
        }

        static void RemapFields(object copy, Dictionary<object, object> map)
        {
            // Every instance field is carried over, private ones included. Unity copies only
            // serialized fields, so in a Unity clone a private field without SerializeField starts
            // at its initial value, and a Dictionary is not copied at all. Here both keep the
            // original's contents.
            foreach (FieldInfo f in Fields(copy.GetType()))
            {
                if (f.FieldType.IsPrimitive || f.FieldType.IsEnum) continue;
                object v = f.GetValue(copy);
                object nv = CopyValue(v, map);
                if (!ReferenceEquals(v, nv)) f.SetValue(copy, nv);
            }
        }

        // References into the copied hierarchy point to the copies; arrays, lists, dictionaries and
        // serializable plain objects are copied; other references (assets, scene objects outside) are kept.
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Type || v is Delegate || v is MemberInfo) return v;
            object c;
            if (map.TryGetValue(v, out c)) return c;
            if (v is Object) return v;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                if (a.Rank == 1 && !t.GetElementType().IsPrimitive)
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in list) nl.Add(CopyValue(e, map));
                return nl;
            }
            if (v is IDictionary dict && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in dict) nd[e.Key] = CopyValue(e.Value, map);
                return nd;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace == "UnityEngine" && !(v is YieldInstruction)))
            {
                object n = memberwiseClone.Invoke(v, null);
                map[v] = n;
                RemapFields(n, map);
                return n;
            }
            return v;
        }
    }
}
