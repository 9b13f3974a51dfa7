// Stand-in for Unity's ContactPoint (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // normal points from the other collider towards this one.
    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }
}
