/*
 * Links two zone layouts by id and keeps the Zone assigned on each side.
 */
using UnityEngine;

public struct ZoneLayoutNetworkConnection
{
	public int from_ZoneLayoutID { get; set; }
	public int to_ZoneLayoutID { get; set; }
	public Zone from_ZoneLayoutNode_AssignedZone { get; set; }
	public Zone to_ZoneLayoutNode_AssignedZone { get; set; }
}
