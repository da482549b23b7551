/*
 * Data for one placed zone element: its type, an integer code, x/y offsets and an extra parameter
 * string.
 */
using UnityEngine;

public class ZoneNode {

    public ZoneNodeType zone_node_type { get; set; }
    public int code { get; set; }
    public int offsetX { get; set; }
    public int offsetY { get; set; }
    public string specialStrParams { get; set; }
}
