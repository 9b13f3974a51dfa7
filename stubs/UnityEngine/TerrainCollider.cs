// Stand-in for Unity's TerrainCollider (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // The flat ground of a Terrain: everything at or below the terrain's height touches it. Terrain adds it.
    public class TerrainCollider : Collider
    {
        internal float surfaceY { get { return transform.position.y; } }
    }
}
