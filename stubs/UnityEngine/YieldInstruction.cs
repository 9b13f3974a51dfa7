// Stand-in for Unity's YieldInstruction (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class YieldInstruction { }
}
