// Stand-in for Unity's Collider (UnityEngine): plain engine for running the scripts without Unity.
using System;

namespace UnityEngine
{
    // A sphere: radius (scaled by the largest of the object's scale) about center (in the object's own space).
    public class Collider : Component
    {
        public float radius = 0.5f;
        public Vector3 center;
        public bool isTrigger;
        public bool enabled = true;

        // The Rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
        internal float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }
}
