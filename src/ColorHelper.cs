/*
 * Converts between Color32 and six-digit RRGGBB hex strings, and caches each parsed string so a
 * repeated lookup skips the parsing.
 */
using System.Collections.Generic;
using UnityEngine;


public static class ColorHelper  {
	static Dictionary<string, Color32> dicHexBytes = new Dictionary<string, Color32>();
	
	public static string ColorToHex(Color32 color){
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}
	
	public static Color HexToColor(string hex){
		// Only the first six characters are read, and alpha is always 255; a shorter string throws
		// from Substring and non-hex text throws from byte.Parse, in both cases before anything is
		// cached.
		if(!dicHexBytes.ContainsKey(hex)){
			byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
			dicHexBytes.Add(hex,new Color32(r,g,b,255));
		}
		return dicHexBytes[hex];
	}
}
