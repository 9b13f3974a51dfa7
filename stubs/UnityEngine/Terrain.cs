// Stand-in for Unity's Terrain (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // Flat ground at the height of its transform; it brings its TerrainCollider along.
    public class Terrain : Behaviour
    {
        // Height of the ground relative to the terrain's position, as Unity gives it: flat, so 0 everywhere.
        public float SampleHeight(Vector3 worldPosition) { return 0f; }
        public Vector3 GetPosition() { return transform.position; }

        internal override void OnAdded()
        {
            if (GetComponent<TerrainCollider>() == null) gameObject.AddComponent<TerrainCollider>();
        }
    }
}
