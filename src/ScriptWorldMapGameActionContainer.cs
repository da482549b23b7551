using UnityEngine;


public class ScriptWorldMapGameActionContainer : MonoBehaviour 
{
	public static ScriptWorldMapGameActionContainer _inst;

	public static int qtyOfDungeonsPut = 1;

	public GameObject prefabRow;

	public Transform transRootForRows;

	/// <summary>
	/// The instance is registered from the constructor rather than Awake, so the last constructed
	/// component wins.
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

		int qtyOfKids = this.transRootForRows.transform.childCount;
		for (int i = 0; i < qtyOfKids; i++)
		{
			Transform tr = this.transRootForRows.GetChild(i);
			// Destroy is deferred to frame end, so old rows still exist while new ones are added
			// below.
			Destroy(tr.gameObject);
		}
		
		PlayerData.VPos vPos = new PlayerData.VPos(SceneControlWorldMap.vPosSetX, SceneControlWorldMap.vPosSetY);
		// Throws if the current map position has no saved tile entry.
		PlayerData.WorldMapTileSerializableData tileData = DataManager.playerData.dicWorldMapTiles[vPos];

		ScriptWorldMapActionRow.optionsPutCounter = 1;

		// Running row number, starting at 1, shared by tile options and the extra water and food
		// rows so numbering stays continuous.
		int wtf1 = 1;
		foreach (PlayerData.WorldMapActionOption optionData in tileData.listOptionsToShow)
		{
			GameObject goRow = Instantiate
			(
				prefabRow,
				new Vector3(),
				new Quaternion(),
				this.transRootForRows
			) as GameObject;
			
			ScriptWorldMapActionRow myComp = goRow.GetComponent<ScriptWorldMapActionRow>();
			myComp.Init(wtf1, optionData);
			
			wtf1++;
		}

		// Extra rows appear only when the inventory holds water or food, after all tile options.
		int demQty = PlayerScript.GetQuantityOfWater(DataManager.playerData.dicOfItems);
		if (demQty > 0)
		{
			GameObject goRow = Instantiate
			(
				prefabRow,
				new Vector3(),
				new Quaternion(),
				this.transRootForRows
			) as GameObject;
			
			ScriptWorldMapActionRow myComp = goRow.GetComponent<ScriptWorldMapActionRow>();
			myComp.Init(wtf1, new PlayerData.WorldMapActionOption() {rowType = ScriptWorldMapActionRow.RowType.YouHaveWaterInYourInventory});
			
			wtf1++;
		}


		int demQty2 = PlayerScript.GetQuantityOfFood(DataManager.playerData.dicOfItems);
		if (demQty2 > 0)
		{
			GameObject goRow = Instantiate
			(
				prefabRow,
				new Vector3(),
				new Quaternion(),
				this.transRootForRows
			) as GameObject;
			
			ScriptWorldMapActionRow myComp = goRow.GetComponent<ScriptWorldMapActionRow>();
			myComp.Init(wtf1, new PlayerData.WorldMapActionOption() {rowType = ScriptWorldMapActionRow.RowType.YouHaveFoodInYourInventory});
			
			wtf1++;
		}
	}
}
