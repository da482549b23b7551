/*
 * Lists body slots, from hair and face to legs and weapon, plus None.
 */
using UnityEngine;

public enum CalcSysBodyType {
	None,
	Hair,
	Face,
	FaceAccesory,
	Body,
	Legs,
	Weapon
}
