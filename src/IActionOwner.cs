/*
 * Exposes the owning player and takes notice when a turn action starts.
 */
using UnityEngine;

public interface IActionOwner {
	PlayerScript GetOwner();
	void NotifyTurnStart(TurnAction turnAction);
}
