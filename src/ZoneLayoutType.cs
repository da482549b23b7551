using UnityEngine;

/// <summary>
/// Zone layout source; Procedural is the default value.
/// </summary>
public enum ZoneLayoutType {
	Procedural,
	Custom,
	WorldMap
}
