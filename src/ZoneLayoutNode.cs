/*
 * A cell in a zone layout that holds its assigned Zone and derives tile positions from zonePos.
 */
using UnityEngine;

public class ZoneLayoutNode
{
    public const int ZONE_TILES_RATIO_X = 5;
    public const int ZONE_TILES_RATIO_Y = 5;
	public bool connectedAlready = false;
	public int CustomZoneID { get; set; }
    public ZoneLayoutNodeType type { get; set; }
	public Vector2 zonePos { get; set; }
	public Zone assigned_zone { get; set; }
    /// <summary>
    /// Each layout step spans 11 tiles, shifted by 1000. For example, zonePos (2, 3) gives x 22 + 5
    /// + 1000 = 1027 and y 33 − 5 + 1000 = 1028, and the int cast drops any fraction.
    /// </summary>
    public Vector2 vPosCenter
    {
        get
        {
            return new Vector2((int)(zonePos.x * 11f + 5f + 1000f), (int)(zonePos.y * 11f - 5f + 1000f));
        }
    }
    public Vector2 playerSpawnLocalZoneOffset { get; set; }
    /// <summary>
    /// The spawn point is one tile left of center, and each VPos point sits five tiles out on its
    /// side.
    /// </summary>
    public Vector2 SpawnPoint { get { return new Vector2(this.vPosCenter.x - 1f, this.vPosCenter.y); } }
    public Vector2 VPos_Left { get { return new Vector2(this.vPosCenter.x - 5f, this.vPosCenter.y); } }
    public Vector2 VPos_Right { get { return new Vector2(this.vPosCenter.x + 5f, this.vPosCenter.y); } }
    public Vector2 VPos_Up { get { return new Vector2(this.vPosCenter.x, this.vPosCenter.y + 5f); } }
    public Vector2 VPos_Down { get { return new Vector2(this.vPosCenter.x, this.vPosCenter.y - 5f); } }
}
