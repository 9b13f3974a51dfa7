// Stand-in for Unity's Collision (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // What OnCollisionEnter receives: the other collider, its body and one contact point.
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }
}
