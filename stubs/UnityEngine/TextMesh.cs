// Stand-in for Unity's TextMesh (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = "";
    }
}
