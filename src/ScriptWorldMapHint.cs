/*
 * Shows a fading hint a limited number of times across play. Each time it is enabled it reads a
 * counter from the player's named variables under a key built from the hint type, turns itself off
 * once the hint has been shown three times, and otherwise increments the counter, restarts the
 * timer and restores full colour. Update then fades the text and arrows linearly towards
 * transparent and disables the object when the timer fires.
 */
using UnityEngine;
using System;

public class ScriptWorldMapHint : MonoBehaviour 
{
	public enum Type
	{
		SwipeForActionRows
	}

	public Type type = Type.SwipeForActionRows;

	public int secsToLast;

	public UnityEngine.UI.Text txtDesc;

	Color colorTxtDescOriginal;

	Color colorArrowOriginal;

	public SpriteRenderer[] arrSrArrows;

	Timer timer = new Timer();

	int timesToShowUntilItsGone = 3;

	void Awake()
	{
		this.colorTxtDescOriginal = this.txtDesc.color;

		// All arrows are reset to the first arrow's colour, so the array needs at least one
		// element.
		this.colorArrowOriginal = this.arrSrArrows[0].color;
	}
	
	string KeyForStorage
	{
		get 
		{
			return string.Format("WM_HINT_{0}", this.type.ToString());
		}
	}

	void OnEnable()
	{
		if (!DataManager.playerData.dicNamedVariables.ContainsKey(this.KeyForStorage))
		{
			DataManager.playerData.dicNamedVariables.Add (this.KeyForStorage, "0");
		}

		// The third enable raises the stored count from 2 to 3; on the fourth, 3 >= 3 and the
		// object hides.
		int qty = int.Parse(DataManager.playerData.dicNamedVariables[this.KeyForStorage]);
		if (qty >= this.timesToShowUntilItsGone)
		{
			// turn this off

			this.gameObject.SetActive(false);

			return;
		}

		// update storage
		DataManager.playerData.dicNamedVariables[this.KeyForStorage] = (qty + 1).ToString();

		this.timer.Reset(this.secsToLast);

		// set opacity at full opacity
		this.txtDesc.color = this.colorTxtDescOriginal;

		foreach (SpriteRenderer tempSr in this.arrSrArrows)
		{
			tempSr.color = this.colorArrowOriginal;
		}
	}

	void Update()
	{
		if (this.timer.Update())
		{
			this.gameObject.SetActive(false);
		}

		this.txtDesc.color = new Color(this.colorTxtDescOriginal.r, this.colorTxtDescOriginal.g, this.colorTxtDescOriginal.b, this.colorTxtDescOriginal.a - (this.colorTxtDescOriginal.a * this.timer.ParcentComplete));

		foreach (SpriteRenderer tempSr in this.arrSrArrows)
		{
			tempSr.color = new Color(this.colorArrowOriginal.r, this.colorArrowOriginal.g, this.colorArrowOriginal.b, this.colorArrowOriginal.a - (this.colorArrowOriginal.a * this.timer.ParcentComplete));
		}
	}
}
