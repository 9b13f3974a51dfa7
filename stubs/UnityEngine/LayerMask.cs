// Stand-in for Unity's LayerMask (UnityEngine): plain engine for running the scripts without Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers and the project's own; another name gets the next free number (kept for the run).
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "sharkBoatLayer", 8 }, { "sharkShipLayer", 9 },
        };
        static int nextFree = 10;

        public static int NameToLayer(string layerName)
        {
            int n;
            if (layers.TryGetValue(layerName, out n)) return n;
            if (nextFree > 31) return -1;
            layers[layerName] = nextFree;
            return nextFree++;
        }
    }
}
