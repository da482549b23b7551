/*
 * Data record for a whole zone layout: its type, ids, difficulty and terrain levels, size, theme,
 * a custom spawn node position and the list of layout nodes that make it up.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZoneLayout {

    public int customLayoutNodeSpawnX { get; set; }
    public int customLayoutNodeSpawnY { get; set; }
    public ZoneLayoutType type { get; set; }
    public int playerSpawnZoneID { get; set; }
    public int unique_id { get; set; }
    public int difficulty_level { get; set; }
    public int terrain_level { get; set; }
    public int size { get; set; }
    public TileScript.Theme themeNumber { get; set; }
    public List<ZoneLayoutNode> listZoneLayoutNodes { get; set; }
}
