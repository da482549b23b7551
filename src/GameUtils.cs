/*
 * Converts a GameObject's world position into integer virtual-grid coordinates through
 * TileManagerScript, returned as a Vector2.
 */
using UnityEngine;

public class GameUtils
{
	public GameUtils()
	{
	}
	
	public static Vector2 GetVirtualPos(GameObject go)
	{
		int vPosX;
		int vPosY;
		TileManagerScript.ConvertWorldSpaceToVirtualPos(go.transform.position.x, go.transform.position.y, out vPosX, out vPosY);
		return new Vector2(vPosX, vPosY);
	}
}
