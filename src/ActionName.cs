/*
 * Enumerates named actions, from movement and weapon attacks to fishing, wood cutting, transforms
 * and spells, with None as the empty value.
 */
using UnityEngine;

public enum ActionName {
	None,
	PlayerMove,
	FireOneShot,
	DoMeleeHit,
	FireBurst,
	FireMissile,
	TriggerFlameThrower,
	FireArrow,
	ThrowExplosiveObject,
	SlayTarget,
	DoFishing,
	DoWoodCutting,
	DemonOneTransform,
	DoSpellSystem,
	JumpToNearbyWall,
	JumpToNearbyWalkableTile,
	AssaultAttack,
	DoMeleeHit2,
}
