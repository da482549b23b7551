using UnityEngine;

public class GameUtils
{
	public GameUtils()
	{
	}
	
	/// <summary>
	/// Converts the object's world position to integer tile coordinates and returns them as floats,
	/// so callers cast back to int.
	/// </summary>
	public static Vector2 GetVirtualPos(GameObject go)
	{
		int a;
		int b;
		TileManagerScript.ConvertWorldSpaceToVirtualPos(go.transform.position.x, go.transform.position.y, out a, out b);
		return new Vector2((float)a, (float)b);
	}
}
