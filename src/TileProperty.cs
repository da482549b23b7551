using UnityEngine;

/// <summary>
/// Tile flags; BlocksMovement is the default value.
/// </summary>
public enum TileProperty 
{
	BlocksMovement,
	NoSprite,
	IsCover
}
