/*
 * Keeps the condition rows on screen in step with conditions stored as keys in the player's named
 * variables. AddCondition, RemoveCondition and HasCondition only read or change that saved
 * dictionary and never touch rows. When the refresh timer set in Start fires, Update compares
 * every condition type against the store and the static row dictionary, adding or removing one row
 * per mismatch. Start first clears the static dictionary and destroys leftover children, since the
 * dictionary outlives any one instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScriptWorldMapConditionsContainer : MonoBehaviour 
{
	public GameObject prefabRow;

	public Transform transRootForRows;

	public static Dictionary<ScriptWorldMapConditionRow.ConditionType, ScriptWorldMapConditionRow> dicConditionRows = new Dictionary<ScriptWorldMapConditionRow.ConditionType, ScriptWorldMapConditionRow>();

	Timer timerRefreshConditions = new Timer();

	List<ScriptWorldMapConditionRow.ConditionType> listConditionTypes = new List<ScriptWorldMapConditionRow.ConditionType>();

	void Start()
	{
		this.ClearRows();

		this.timerRefreshConditions.Reset(0.2f);

		this.listConditionTypes.Clear();
		// Every enum value is copied, Hidden included, so Update checks each one.
		var arrValues = Enum.GetValues(typeof(ScriptWorldMapConditionRow.ConditionType));
		foreach (ScriptWorldMapConditionRow.ConditionType type in arrValues)
		{
			this.listConditionTypes.Add(type);
		}
	}



	
	public static void AddCondition(ScriptWorldMapConditionRow.ConditionType type)
	{
		string key = GetKeyOfConditionForSaveStorage(type);

		if (!DataManager.playerData.dicNamedVariables.ContainsKey(key))
		{
			// The key's presence is the condition; the stored value is empty and never read, and a
			// second add changes nothing.
			DataManager.playerData.dicNamedVariables.Add(key, "");
		}
	}

	public static void RemoveCondition(ScriptWorldMapConditionRow.ConditionType type)
	{
		string key = GetKeyOfConditionForSaveStorage(type);

		if (DataManager.playerData.dicNamedVariables.ContainsKey(key))
		{
			DataManager.playerData.dicNamedVariables.Remove(key);
		}
	}

	public static bool HasCondition(ScriptWorldMapConditionRow.ConditionType type)
	{
		string key = GetKeyOfConditionForSaveStorage(type);

		return DataManager.playerData.dicNamedVariables.ContainsKey(key);
	}
	

	void Update()
	{
		if (this.timerRefreshConditions.Update())
		{
			foreach (ScriptWorldMapConditionRow.ConditionType type in this.listConditionTypes)
			{
				// A condition that is stored but has no row gets a row; a row whose condition was
				// removed is destroyed.
				if (HasCondition(type) && !dicConditionRows.ContainsKey(type))
				{
					this.AddRow(type);
				}
				else if (!HasCondition(type) && dicConditionRows.ContainsKey(type))
				{
					this.RemoveRow(type);
				}
			}
		}
	}


	void ClearRows()
	{
		dicConditionRows.Clear();

		// Destroys immediately, from the last child down so the indexes left stay valid, and no
		// old row lingers for a frame.
		for (int i = this.transRootForRows.childCount - 1; i >= 0; i--)
		{
			Transform tr = this.transRootForRows.GetChild(i);
			DestroyImmediate(tr.gameObject);
		}
	}

	public static string GetKeyOfConditionForSaveStorage(ScriptWorldMapConditionRow.ConditionType conditionType)
	{
		// Cripple_Eye, for example, maps to the key WM_CT_Cripple_Eye.
		return string.Format("WM_CT_{0}", conditionType);
	}


	public void AddRow(ScriptWorldMapConditionRow.ConditionType conditionType)
	{
		GameObject goRow = Instantiate
				(	
					prefabRow,
					new Vector3(),
					new Quaternion(),
					this.transRootForRows
				);
		goRow.transform.localPosition = new Vector3(goRow.transform.localPosition.x, goRow.transform.localPosition.y, 0);

		ScriptWorldMapConditionRow row = goRow.GetComponent<ScriptWorldMapConditionRow>();
		row.Init(conditionType);

		// Add throws on a duplicate type, which Update avoids by checking for the key first.
		dicConditionRows.Add(row.conditionType, row);
	}

	public void RemoveRow(ScriptWorldMapConditionRow.ConditionType conditionType)
	{	
		ScriptWorldMapConditionRow theRow = dicConditionRows[conditionType];

		DestroyImmediate(theRow.gameObject);

		dicConditionRows.Remove(conditionType);
	}
}
