// Stand-in for Unity's Texture (UnityEngine): plain engine for running the scripts without Unity. No pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
