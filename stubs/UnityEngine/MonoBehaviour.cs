// Stand-in for Unity's MonoBehaviour (UnityEngine): plain engine for running the scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Host.coroutines.Add(co);
            co.Advance();
            return co;
        }

        /// <summary>
        /// The call goes through CallMessage with no value, so when no parameterless method of that
        /// name exists, a one-parameter one runs with its type's default (0, false or null);
        /// Unity's Invoke calls only parameterless methods.
        /// </summary>
        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

        // ---- messages by name (reflection, any visibility) ----
        static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();

        // A one-parameter method taking the value if there is one, else a method without parameters.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            Type argType = value == null ? null : value.GetType();
            var key = (type, name, argType);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.ContainsGenericParameters) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    else if (ps.Length == 1 && one == null && Accepts(ps[0].ParameterType, value)) one = m;
                }
            found = value == null ? none ?? one : one ?? none;
            methodCache[key] = found;
            return found;
        }

        static bool Accepts(Type p, object value)
        {
            if (value == null || p.IsInstanceOfType(value)) return true;
            return p.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive;
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type p = ps[0].ParameterType;
                if (value == null) value = p.IsValueType ? Activator.CreateInstance(p) : null;
                else if (!p.IsInstanceOfType(value)) value = Convert.ChangeType(value, p);
                args = new[] { value };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                // As Unity does: the exception is reported and the game goes on.
                Console.Error.WriteLine("Exception in " + target.GetType().Name + "." + m.Name + ": " + e.InnerException);
                return null;
            }
        }

        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name, null);
            return m == null ? null : Invoke(target, m, null);
        }

        internal static bool CallMessage(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, value);
            if (m == null) return false;
            Invoke(target, m, value);
            return true;
        }
    }
}
