// The start (host): stands in for Unity's prefab file of the minimap dot that ScriptMap.goBaseMapDot references
// (loaded by the scene builder with EngineHost.LoadPrefab): one SpriteRenderer that ScriptMap colours per tile.
using UnityEngine;

namespace Host.Prefabs
{
    public static class MapDot
    {
        [PrefabBuilder("MapDot")]
        public static void BuildMapDot(GameObject root)
        {
            root.AddComponent<SpriteRenderer>().sprite = Build.Blank("spr_map_dot");
        }
    }
}
