/*
 * Ten class values plus None, which is the default as member zero.
 */
using UnityEngine;

public enum GClass {
	None,
	Metalichts,
	Metaphobos,
	Herbaks,
	Evonakes,
	Erios,
	Belsuns,
	Bluings,
	LightCrawlers,
	Cyradox,
	WeakMonster
}
