// Stand-in for Unity's GUI (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class GUI
    {
        // Nothing is drawn; no one can click.
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }
}
