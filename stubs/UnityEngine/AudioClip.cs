// Stand-in for Unity's AudioClip (UnityEngine): plain engine for running the scripts without Unity. No sound data.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
