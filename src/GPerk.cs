/*
 * Lists twenty-nine perks after None; as member zero, None is the default for any perk field that
 * is never set.
 */
using UnityEngine;

public enum GPerk {
	None,
	Necromancer,
	Teleporter,
	Marathoner,
	Berserker,
	Sniper,
	Scroll_Master,
	Ghost,
	Herbalist,
	Bear_Hunter,
	Neo,
	Priest,
	Deity,
	Tribalist,
	Loyalist,
	Cannibal,
	Titan,
	Armadillo,
	Radiationist,
	Vampire,
	Cowboy,
	Bomberman,
	Ripley_Hunter,
	Pyromaniac,
	Time_Shifter,
	Skywalker,
	Master_Mind,
	Alchemist,
	Quantum_Shifter,
	Fire_Mage
}
