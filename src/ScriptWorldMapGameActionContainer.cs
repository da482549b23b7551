/*
 * Rebuilds the list of action rows for the tile the player stands on. RefreshRows destroys the old
 * rows, makes one row per option saved for the tile at the current map position, then adds a row
 * for water and one for food if the inventory holds any. All rows are numbered from 1 in the order
 * they are made. The constructor stores the instance in the static _inst.
 */
using UnityEngine;


public class ScriptWorldMapGameActionContainer : MonoBehaviour 
{
	public static ScriptWorldMapGameActionContainer _inst;

	public static int qtyOfDungeonsPut = 1;

	public GameObject prefabRow;

	public Transform transRootForRows;

	/// <summary>
	/// _inst is set as soon as the component is constructed, so if several exist the last one
	/// constructed is the one used.
	/// </summary>
	public ScriptWorldMapGameActionContainer()
	{
		_inst = this;
	}

	void Update()
	{
		
	}


	public void RefreshRows()
	{
		qtyOfDungeonsPut = 1;

		int qtyOfKids = this.transRootForRows.childCount;
		for (int i = 0; i < qtyOfKids; i++)
		{
			Transform tr = this.transRootForRows.GetChild(i);
			// Destroy takes effect at the end of the frame, so childCount stays fixed during this
			// loop and the new rows are added alongside the old ones until then.
			Destroy(tr.gameObject);
		}
		
		// The tile is looked up by the static position held in SceneControlWorldMap.
		PlayerData.VPos vPos = new PlayerData.VPos(SceneControlWorldMap.vPosSetX, SceneControlWorldMap.vPosSetY);
		PlayerData.WorldMapTileSerializableData tileData = DataManager.playerData.dicWorldMapTiles[vPos];

		ScriptWorldMapActionRow.optionsPutCounter = 1;

		int rowNumber = 1;
		foreach (PlayerData.WorldMapActionOption optionData in tileData.listOptionsToShow)
		{
			GameObject goRow = Instantiate
			(
				prefabRow,
				new Vector3(),
				new Quaternion(),
				this.transRootForRows
			);
			
			ScriptWorldMapActionRow actionRow = goRow.GetComponent<ScriptWorldMapActionRow>();
			actionRow.Init(rowNumber, optionData);
			
			rowNumber++;
		}

		int waterQty = PlayerScript.GetQuantityOfWater(DataManager.playerData.dicOfItems);
		// With three tile options and water but no food, the water row is numbered 4 and no food
		// row is added.
		if (waterQty > 0)
		{
			GameObject goRow = Instantiate
			(
				prefabRow,
				new Vector3(),
				new Quaternion(),
				this.transRootForRows
			);
			
			ScriptWorldMapActionRow actionRow = goRow.GetComponent<ScriptWorldMapActionRow>();
			actionRow.Init(rowNumber, new PlayerData.WorldMapActionOption() {rowType = ScriptWorldMapActionRow.RowType.YouHaveWaterInYourInventory});
			
			rowNumber++;
		}


		int foodQty = PlayerScript.GetQuantityOfFood(DataManager.playerData.dicOfItems);
		if (foodQty > 0)
		{
			GameObject goRow = Instantiate
			(
				prefabRow,
				new Vector3(),
				new Quaternion(),
				this.transRootForRows
			);
			
			ScriptWorldMapActionRow actionRow = goRow.GetComponent<ScriptWorldMapActionRow>();
			actionRow.Init(rowNumber, new PlayerData.WorldMapActionOption() {rowType = ScriptWorldMapActionRow.RowType.YouHaveFoodInYourInventory});
			
			rowNumber++;
		}
	}
}
