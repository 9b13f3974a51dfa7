// Stand-in for Unity's Touch (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }
}
