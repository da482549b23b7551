/*
 * Places a sprite tile at a virtual grid cell, records whether that cell is walkable in
 * TileManagerScript, and keeps every placed tile in a static registry keyed by the cell's unique
 * ID. Several tiles may share a cell, so each key holds a list. Reset returns all registered tiles
 * to the pool and empties the lists while leaving the keys in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptDynamicTile : MonoBehaviour 
{

	/// <summary>
	/// Static, so the registry spans scene loads until Reset empties it.
	/// </summary>
	public static Dictionary<int, List<ScriptDynamicTile>> dicDynamicTiles = new Dictionary<int, List<ScriptDynamicTile>>();

	public SpriteRenderer srBase;

	public ScriptDynamicTile ()
	{
	
	}



	public static void Reset()
	{
		foreach (int pKey in dicDynamicTiles.Keys)
		{
			List<ScriptDynamicTile> tilesAtPos = dicDynamicTiles[pKey];

			foreach (ScriptDynamicTile pTile in tilesAtPos)
			{
				GamePoolableManager.Recycle(pTile.gameObject);
			}

			// The key stays, so a later Init at the same cell reuses this empty list.
			tilesAtPos.Clear();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Init(int vPosX, int vPosY, string spriteTextureName, string spriteName, string spriteSortingLayer, int spriteSortingOrder, bool isWalkable)
	{
		Vector2 tileWorldSpace = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
		base.transform.position = new Vector3(tileWorldSpace.x, tileWorldSpace.y, -4f);
		srBase.sprite = TextureHelper.GetSprite(spriteTextureName, spriteName);
		GameManagerScript.ChangeSpriteSortingLayer(srBase, spriteSortingLayer, spriteSortingOrder);
		if (isWalkable)
		{
			TileManagerScript.SetVPOSAsWalkable(vPosX, vPosY);
		}
		else
		{
			TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);
		}

		// Tiles at the same cell share one ID, so they collect in the same list.
		int posID = TileManagerScript.ConvertVPosToUniqueID(vPosX, vPosY);

		if (!dicDynamicTiles.ContainsKey(posID))
		{
			dicDynamicTiles.Add(posID, new List<ScriptDynamicTile>());
		}

		dicDynamicTiles[posID].Add(this);
	}

}
