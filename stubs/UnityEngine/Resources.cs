// Stand-in for Unity's Resources (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class Resources
    {
        // No art ships with the scripts: nothing is found.
        public static Object Load(string path) { return null; }
    }
}
