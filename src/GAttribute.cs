/*
 * Six character attributes such as STR and DEX, plus None as the default.
 */
using UnityEngine;

public enum GAttribute {
	None,
	STR,
	DEX,
	INT,
	RAD,
	LCK,
	AGI
}
