/*
 * Shows one world-map condition as a text label, with Init choosing which text object is visible
 * and writing the condition's name into it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScriptWorldMapConditionRow : MonoBehaviour 
{
	public enum ConditionType
	{
		Cripple_Eye,
		Cripple_Hand,
		Cripple_Foot,
		Sick,
		Blisters,
		Hidden
	}
	
	public Text txtCondition_Green;

	public Text txtCondition_Red;

	[HideInInspector]
	public ConditionType conditionType = ConditionType.Cripple_Eye;

	void Update()
	{
		
	}


	public void Init(ConditionType conditionType)
	{
		Text txtShown = null;
		// Only Hidden uses the green text; every other type shows the red one and hides the green.
		if (conditionType == ConditionType.Hidden)
		{
			txtCondition_Green.gameObject.SetActive(true);
			txtCondition_Red.gameObject.SetActive(false);
			txtShown = txtCondition_Green;
		}
		else
		{
			txtCondition_Green.gameObject.SetActive(false);
			txtCondition_Red.gameObject.SetActive(true);
			txtShown = txtCondition_Red;
		}

		this.conditionType = conditionType;
		// Cripple_Hand, for example, is shown as "CRIPPLE HAND".
		txtShown.text = conditionType.ToString().ToUpper().Replace("_", " ");
	}


}
