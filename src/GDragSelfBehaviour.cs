/*
 * Chooses between None, Equip and Use as the result of a self-drag.
 */
using UnityEngine;

public enum GDragSelfBehaviour {
	None,
	Equip,
	Use
}
