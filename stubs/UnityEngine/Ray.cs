// Stand-in for Unity's Ray (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_direction;
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_direction = direction.normalized; }
    }
}
