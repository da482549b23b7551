/*
 * Data record for one zone: identifiers, connector settings, camera and shadow values, pick
 * probability, type, difficulty, radiation_parcent, its zone nodes keyed by Vector2, and the
 * layout node it is assigned to.
 */
using UnityEngine;
using System.Collections.Generic;

public class Zone {
    public const int ZONE_TILES_RATIO_X = 5;
    public const int ZONE_TILES_RATIO_Y = 5;
    
    public int unique_id { get; set; }
    public int connector_size { get; set; }
    public string connector_type { get; set; }
    public int camera_zoom_range { get; set; }
    public float shadow_overlay_opacity { get; set; }
    public float pick_prob { get; set; }
    public ZoneType zone_type { get; set; }
    public Dictionary<Vector2, List<ZoneNode>> dicListZoneNodes { get; set; }
    public float enemy_difficulty { get; set; }
    public float radiation_parcent { get; set; }
    /// <summary>
    /// Counterpart of ZoneLayoutNode.assigned_zone, linking the two in both directions.
    /// </summary>
    public ZoneLayoutNode layoutNodeAssigned { get; set; }
}
