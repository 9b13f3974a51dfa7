// Stand-in for Unity's GUITexture (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture;
        // Screen rectangle in pixels, origin bottom left.
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
    }
}
