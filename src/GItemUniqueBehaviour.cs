/*
 * Special item effects: health potion, key, frag grenade or opening a door.
 */
using UnityEngine;

public enum GItemUniqueBehaviour {
	None,
	HealthPotion,
	Key,
	FragGrenade,
	OpenDoor
}
