// Stand-in for Unity's AudioListener (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause;
    }
}
