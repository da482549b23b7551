// Stand-in for the Unity engine (UnityEngine.LayerMask): layer names from the host's layer table.
namespace UnityEngine
{
    public struct LayerMask
    {
        // -1 for a name the table does not hold, as in Unity.
        public static int NameToLayer(string layerName) { return EngineHost.LayerIndex(layerName); }
    }
}
