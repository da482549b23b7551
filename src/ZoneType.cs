using UnityEngine;

/// <summary>
/// Zone kinds; the lowercase none is the default.
/// </summary>
public enum ZoneType 
{
	none,
	Regular,
	Transport_Up,
	Transport_Down,
	Transport_Lateral,
	Custom
}
