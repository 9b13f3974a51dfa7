// Stand-in for Unity's Physics (UnityEngine): plain engine for running the scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Plain physics: bodies move by their velocity; colliders are spheres (a TerrainCollider is flat ground).
    // After each movement step every pair that has begun to overlap (at least one with a Rigidbody) gets
    // OnTriggerEnter(Collider) if either is a trigger, else OnCollisionEnter(Collision) with one contact.
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;

        static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) return;
            if (ignore) { ignoredPairs.Add((collider1, collider2)); ignoredPairs.Add((collider2, collider1)); }
            else { ignoredPairs.Remove((collider1, collider2)); ignoredPairs.Remove((collider2, collider1)); }
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var found = new List<Collider>();
            foreach (Collider c in LiveColliders(layerMask))
            {
                var ground = c as TerrainCollider;
                if (ground != null ? position.y - radius <= ground.surfaceY : (c.worldCenter - position).magnitude <= radius + c.worldRadius)
                    found.Add(c);
            }
            return found.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        // The nearest sphere (not one the ray starts inside) or the terrain seen from above.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0f) return false;
            float best = maxDistance;
            bool any = false;
            foreach (Collider c in LiveColliders(layerMask))
            {
                float t;
                var ground = c as TerrainCollider;
                if (ground != null)
                {
                    if (d.y >= 0f || origin.y < ground.surfaceY) continue;
                    t = (ground.surfaceY - origin.y) / d.y;
                }
                else
                {
                    Vector3 oc = origin - c.worldCenter;
                    float r = c.worldRadius, b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
                    if (cc <= 0f || disc < 0f) continue;
                    t = -b - (float)Math.Sqrt(disc);
                    if (t < 0f) continue;
                }
                if (t > best) continue;
                best = t;
                any = true;
                // Only collider is set here. Unity's RaycastHit also gives point, normal and
                // distance, and here these stay at their zero defaults.
                hitInfo = new RaycastHit { collider = c };
            }
            return any;
        }

        static List<Collider> LiveColliders(int layerMask)
        {
            var list = new List<Collider>();
            foreach (GameObject go in Host.scene)
            {
                if (go.m_destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (Component comp in go.components)
                    if (comp is Collider c && c.enabled && !c.m_destroyed) list.Add(c);
            }
            return list;
        }

        static bool Ignored(Collider a, Collider b)
        {
            return ignoredPairs.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));
        }

        // Whether a and b touch; normal points from b towards a.
        static bool Touch(Collider a, Collider b, out Vector3 point, out Vector3 normal)
        {
            point = normal = Vector3.zero;
            if (a is TerrainCollider)
            {
                if (b is TerrainCollider || !Touch(b, a, out point, out normal)) return false;
                normal = -normal;
                return true;
            }
            Vector3 ca = a.worldCenter;
            float ra = a.worldRadius;
            if (b is TerrainCollider ground)
            {
                if (ca.y - ra > ground.surfaceY) return false;
                point = new Vector3(ca.x, ground.surfaceY, ca.z);
                normal = Vector3.up;
                return true;
            }
            Vector3 cb = b.worldCenter, diff = ca - cb;
            float rb = b.worldRadius, dist = diff.magnitude;
            if (dist > ra + rb) return false;
            normal = dist > 1e-6f ? diff / dist : Vector3.up;
            point = ((ca - normal * ra) + (cb + normal * rb)) * 0.5f;
            return true;
        }

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            ignoredPairs.Clear();
            ignoredLayers.Clear();
            touching.Clear();
        }

        // One physics step: move the bodies (a solid body is kept on top of the terrain), then report new contacts.
        internal static void Simulate(float h)
        {
            List<Collider> cols = LiveColliders(AllLayers);
            var bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++) bodies[i] = cols[i].attachedRigidbody;
            foreach (GameObject go in Host.scene.ToArray())
                if (!go.m_destroyed && go.activeInHierarchy)
                    foreach (Component comp in go.components)
                        if (comp is Rigidbody rb && !rb.m_destroyed) rb.Integrate(h);

            for (int i = 0; i < cols.Count; i++)
            {
                Rigidbody rb = bodies[i];
                if (rb == null || rb.isKinematic || cols[i].isTrigger || cols[i] is TerrainCollider) continue;
                foreach (Collider g in cols)
                {
                    var ground = g as TerrainCollider;
                    if (ground == null || Ignored(cols[i], ground)) continue;
                    float sink = ground.surfaceY - (cols[i].worldCenter.y - cols[i].worldRadius);
                    if (sink <= 0f) continue;
                    rb.transform.position += new Vector3(0f, sink, 0f);
                    if (rb.velocity.y < 0f) rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
                }
            }

            var now = new HashSet<(Collider, Collider)>();
            var events = new List<(Collider a, Collider b, Vector3 point, Vector3 normal)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j]) || Ignored(a, b)) continue;
                    Vector3 point, normal;
                    if (!Touch(a, b, out point, out normal)) continue;
                    now.Add((a, b));
                    now.Add((b, a));
                    if (!touching.Contains((a, b))) events.Add((a, b, point, normal));
                }
            touching = now;

            // Only the Enter messages are sent. Unity also sends OnCollisionStay, OnCollisionExit,
            // OnTriggerStay and OnTriggerExit, and no pair gets those here.
            foreach (var e in events)
            {
                if (e.a.isTrigger || e.b.isTrigger)
                {
                    Send(e.a, "OnTriggerEnter", e.b);
                    Send(e.b, "OnTriggerEnter", e.a);
                }
                else
                {
                    Send(e.a, "OnCollisionEnter", Hit(e.point, e.normal));
                    Send(e.b, "OnCollisionEnter", Hit(e.point, -e.normal));
                }
            }
        }

        static Collision Hit(Vector3 point, Vector3 normal)
        {
            // Only contacts is filled in. In Unity a Collision also names the other collider and
            // body and carries the relative velocity.
            return new Collision
            {
                contacts = new[] { new ContactPoint { point = point, normal = normal } },
            };
        }

        // To the collider's object and, when the body is on a parent, to the body's object too.
        static void Send(Collider to, string message, object arg)
        {
            to.gameObject.Deliver(message, arg);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) rb.gameObject.Deliver(message, arg);
        }
    }
}
