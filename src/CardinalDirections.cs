/*
 * Lists the eight compass directions clockwise from North, plus a None value.
 */
using UnityEngine;

public enum CardinalDirections {
	None,
	North,
	NorthEast,
	East,
	SouthEast,
	South,
	SouthWest,
	West,
	NorthWest
}
