using UnityEngine;

/// <summary>
/// Layout node kinds; the lowercase none is the default.
/// </summary>
public enum ZoneLayoutNodeType 
{
	none,
	Transport_Up,
	Transport_Down,
	Transport_Lateral,
	Regular
}
