using UnityEngine;

/// <summary>
/// Turn loop state; Idle is the default value.
/// </summary>
public enum TurnsExecutionPhase {
	Idle,
	Paused,
	OnGoing,
	WaitingToStart
}
