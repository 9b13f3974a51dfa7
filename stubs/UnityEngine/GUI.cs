// Stand-in for Unity's GUI (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class GUI
    {
        // Nothing is drawn; no one can click. The stand-in's own lastLabel keeps the text last labelled, for the host.
        public static string lastLabel;
        public static void Label(Rect position, string text) { lastLabel = text; }
        public static bool Button(Rect position, string text) { return false; }
    }
}
