// The start (host): stands in for Unity's prefab file Resources/Prefabs/WorldMapTile - the pooled world-map tile
// (tagged WorldMapTile, its GamePoolableObjects name, since the pool recycles by tag): the themed floor sprite,
// the addorn groups (one child of the first group is shown by the tile's seed) and the dungeon floor.
using UnityEngine;

namespace Host.Prefabs
{
    public static class WorldMapTile
    {
        [PrefabBuilder("WorldMapTile")]
        public static void Build(GameObject root)
        {
            root.tag = "WorldMapTile";
            var tile = root.AddComponent<ScriptWorldMapTile>();
            tile.srSprite = Host.Build.Go("Floor", root).AddComponent<SpriteRenderer>();

            tile.goRootAddorns = Host.Build.Go("Addorns", root);
            tile.goRootAddorns_Prob_1 = Host.Build.Go("Addorns_Prob_1", tile.goRootAddorns);
            for (int i = 1; i <= 3; i++)
            {
                Host.Build.Go("Addorn_" + i, tile.goRootAddorns_Prob_1);
            }
            tile.goRootAddorns_Prob_2 = Host.Build.Go("Addorns_Prob_2", tile.goRootAddorns);

            tile.goRootFloorDungeon = Host.Build.Go("FloorDungeon", root);
        }
    }
}
