// Stand-in for Unity's SendMessageOptions (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
