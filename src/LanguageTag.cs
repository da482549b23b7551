/*
 * Keys naming message texts such as Miss, Evade or NotEnoughActionPoints; ThatIsImpossible is the
 * default.
 */
using UnityEngine;

public enum LanguageTag 
{
	ThatIsImpossible,
	Equipped,
	Ahhhh,
	SelectATarget,
	Miss,
	TooFarAway,
	Evade,
	YouTriedToMeleeAttackButItIsTooFarAway,
	Obstacle,
	CriticalHit,
	SelectAnywhere,
	CryFace,
	NotEnoughActionPoints,
	Crippled,
	SLAYED,
	Exhausted,
	OnlyHumans
}
