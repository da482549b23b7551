/*
 * Sorts items into the CalcSys or Regular system, with None as default.
 */
using UnityEngine;

public enum GItemSystemType {
	None,
	CalcSys,
	Regular
}
