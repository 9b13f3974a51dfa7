// Stand-in for Unity's GUITexture (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture;
        // Pixel rectangle, origin bottom left, placed from the transform's viewport position (0..1).
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return r.Contains(screenPosition);
        }
    }
}
