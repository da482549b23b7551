/*
 * Tells whether an item stays (None) or is destroyed after use.
 */
using UnityEngine;

public enum GItemBehaviourAfterUse {
	None,
	Destroy
}
