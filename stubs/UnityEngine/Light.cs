// Stand-in for Unity's Light (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
