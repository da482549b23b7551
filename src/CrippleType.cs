/*
 * Names what can be crippled: eyes, body or legs, with None for no cripple.
 */
using UnityEngine;

public enum CrippleType {
	None,
	Eyes,
	Body,
	Legs
}
