// Stand-in for Unity's RaycastHit (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
