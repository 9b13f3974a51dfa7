// Stand-in for Unity's RequireComponent attribute (UnityEngine): plain engine for running the scripts without Unity.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
