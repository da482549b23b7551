/*
 * Three kinds of dialogue node; FIRST, as member zero, is the default value.
 */
using UnityEngine;

public enum DialogueNodeType {
	FIRST,
	BEYOND,
	CHAINED
}
