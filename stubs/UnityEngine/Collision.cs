// Stand-in for Unity's Collision (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // What OnCollisionEnter receives: one contact point.
    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; }
    }
}
