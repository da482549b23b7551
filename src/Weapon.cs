using UnityEngine;

/// <summary>
/// Weapon kinds; None is the default value.
/// </summary>
public enum Weapon {
	None,
	Gun
}
