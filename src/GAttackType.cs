/*
 * Kinds of attack, from a plain move to bullets, melee, skills and area weapons.
 */
using UnityEngine;

public enum GAttackType {
	None,
	Move,
	SingleBullet,
	Melee,
	Skill,
	MultipleBullet,
	AoE_Weapon
}
