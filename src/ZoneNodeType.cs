using UnityEngine;

/// <summary>
/// Zone node kinds; the lowercase none is the default.
/// </summary>
public enum ZoneNodeType 
{
	none,
	tile,
	special,
	transport_up,
	transport_down,
	transport_lateral
}
