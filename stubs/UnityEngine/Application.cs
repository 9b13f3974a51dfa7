// Stand-in for Unity's Application (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class Application
    {
        // The scene the host built (set by the host).
        public static string loadedLevelName = "";
        public static int targetFrameRate = -1;
    }
}
