/*
 * Node kinds: action, selector or selector with parameter; ACTION is the default.
 */
using UnityEngine;

public enum NodeType {
	ACTION,
	SELECTOR,
	SELECTOR_PARAMETER
}
