/*
 * Eleven races plus None, which is the default as member zero.
 */
using UnityEngine;

public enum GRace {
	None,
	Human,
	Eyego,
	Demon,
	Ztrulhus,
	Hybrathot,
	Nuryakrothep,
	Reptile,
	Mazamba,
	Undead,
	Vampire,
	Robot
}
