/*
 * Plain data record for a big zone: the player's local spawn cell, a theme, an id, camera zoom
 * range, shadow opacity, enemy difficulty and lists of zone nodes grouped by Vector2 key.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigZone {
    public int player_spawn_local_x { get; set; }
    public int player_spawn_local_y { get; set; }
    public TileScript.Theme theme_to_use { get; set; }
    public string unique_id { get; set; }
    public int camera_zoom_range { get; set; }
    public float shadow_overlay_opacity { get; set; }
    public float enemy_difficulty { get; set; }
    public Dictionary<Vector2, List<ZoneNode>> dicListZoneNodes { get; set; }
}
