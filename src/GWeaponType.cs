/*
 * Weapon families, from pistol and melee to bow and shotgun, plus None.
 */
using UnityEngine;

public enum GWeaponType {
	None,
	Pistol,
	Melee,
	AssaultRifle,
	Missile,
	SMG,
	SniperRifle,
	FlameThrower,
	Bow,
	Shotgun
}
