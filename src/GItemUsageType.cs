/*
 * How an item is used: on oneself at once, or by selecting a kind of target.
 */
using UnityEngine;

public enum GItemUsageType {
	None,
	InstantSelf,
	SelectAllyOrEnemy,
	SelectAllyOrSelf,
	SelectEnemy,
	SelectOpenDoor,
	SelectWalkableTile,
	SelectCover,
	SelectNonWalkable,
	SelectWall,
	SelectAnywhere
}
