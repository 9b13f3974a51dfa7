// Stand-in for Unity's Cursor (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible = true;
    }
}
