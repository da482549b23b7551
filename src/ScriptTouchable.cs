/*
 * Holds the per-object touch state that ScriptTouchManager writes and the OnClic, OnDragging and
 * OnDrop callbacks it invokes. Update keeps secondsTouching current while touched, ClearFlags
 * resets it on release, and GetDraggingDeltaInParcToScreen turns the drag into fractions of the
 * screen size.
 */
using UnityEngine;
using System;

public class ScriptTouchable : MonoBehaviour {

	//Flags
	[HideInInspector] public bool isTouched = false;

	[HideInInspector] public Vector3 firstClicWorldPos;
	[HideInInspector] public Vector3 currentClicWorldPos;

	[HideInInspector] public DateTime dateFirstClic;
	[HideInInspector] public DateTime dateLastClic;
	[HideInInspector] public double secondsTouching; 

	/// <summary>
	/// 0 means the touchable works regardless of how many others are active.
	/// </summary>
	public int MaxQtyOfTouchablesActiveToWorkWith;

	[HideInInspector] public Action OnClic;
	[HideInInspector] public Action OnDragging;
	[HideInInspector] public Action OnDrop;

	/// <summary>
	/// Fractions of screen width and height a drag must reach before OnDragging fires.
	/// </summary>
	public float ParcOfScreenToConsiderSlideX = 0.1f;
	public float ParcOfScreenToConsiderSlideY = 0.1f;

	void Start () {
		ClearFlags();
	}

	void Update () {
		//Calc whole amount of seconds of touching
		if(isTouched) {
			secondsTouching = (DateTime.Now - dateFirstClic).TotalSeconds;
		}
	}

	#region public
	public void ClearFlags() 
	{
		isTouched = false;
		secondsTouching = 0;
		dateFirstClic = System.DateTime.Now;
	}

	public Vector2 GetDraggingDeltaInParcToScreen() 
	{
		// Example: a 192-pixel drag on a 1920-pixel-wide screen gives parcX 0.1.
		Vector3 vectorDist = currentClicWorldPos - firstClicWorldPos;
		float parcX = vectorDist.x / Screen.width;
		float parcY = vectorDist.y / Screen.height;

		return new Vector2(parcX, parcY);
	}


	#endregion
}
