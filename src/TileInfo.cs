/*
 * Holds the two derived flags of one grid cell: whether it blocks movement and whether it gives
 * cover.
 */
using UnityEngine;

public class TileInfo {

	public TileInfo () {
	}

	public TileInfo (bool IsNonWalkable, bool IsCover) {
		this.IsNonWalkable = IsNonWalkable;
		this.IsCover = IsCover;
	}

	public bool IsNonWalkable { get; set; }
	public bool IsCover { get; set; }
}
