// Stand-in for Unity's ForceMode (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
}
