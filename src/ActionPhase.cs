/*
 * Marks the stage an action is in: none, starting, ongoing or ending.
 */
using UnityEngine;

public enum ActionPhase {
	None,
	Starting,
	OnGoing,
	Ending
}
