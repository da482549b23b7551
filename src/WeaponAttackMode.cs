using UnityEngine;

/// <summary>
/// Fire modes; None is the default value.
/// </summary>
public enum WeaponAttackMode {
	None,
	Single,
	Burst,
	FATS,
	Punch
}
