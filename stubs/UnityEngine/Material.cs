// Stand-in for Unity's Material (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture;
    }
}
