// Stand-in for Unity's Texture2D (UnityEngine): plain engine for running the scripts without Unity. No pixels.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
