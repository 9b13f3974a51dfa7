// Stand-in for Unity's Application (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class Application
    {
        // The scene the host built (set by the host).
        public static string loadedLevelName = "";
        public static int targetFrameRate = -1;
        // The stand-in's own: the last level LoadLevel asked for (the host loads it, or not).
        public static string requestedLevel;

        public static void LoadLevel(string name) { requestedLevel = name; }
    }
}
