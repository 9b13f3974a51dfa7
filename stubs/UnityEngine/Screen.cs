// Stand-in for Unity's Screen (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class Screen
    {
        // Settable by the host (Unity's are read-only); pixels, origin bottom left.
        public static int width = 1024;
        public static int height = 768;
        public static bool lockCursor;
    }
}
