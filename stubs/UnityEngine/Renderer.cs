// Stand-in for Unity's Renderer (UnityEngine): plain engine for running the scripts without Unity. Nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        // One material shared with whoever else uses it (Unity would copy it on first read of material).
        public Material material;
    }
}
