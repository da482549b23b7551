/*
 * Tracks, in static collections shared by every pointer, which objects the pointer's trigger
 * currently overlaps and which objects have had a touch acknowledged. Other code queries
 * IsTouching or IsTouchingWhenNonHasAknowled and marks objects through
 * AknowledgeTouchUntilPressUp.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ScriptTouchPointer : MonoBehaviour {

	public static List<GameObject> listGOColliding = new List<GameObject>();
	public static Dictionary<GameObject, bool> listAknowledgedTouches = new Dictionary<GameObject, bool>();
	
	private void Start () {
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!this.gameObject.activeSelf) { return; }
		// The Contains check keeps each object in the list at most once.
		if (!ScriptTouchPointer.listGOColliding.Contains(other.gameObject))
		{
			ScriptTouchPointer.listGOColliding.Add(other.gameObject);
		}
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Also runs when the pointer has just been deactivated, so the overlap is dropped then too.
        if (ScriptTouchPointer.listGOColliding.Contains(other.gameObject))
        {
            ScriptTouchPointer.listGOColliding.Remove(other.gameObject);
        }
    }

	private void OnEnable() {
	}

	private void OnDisable() {
	}

	public static bool IsTouchingWhenNonHasAknowled(GameObject go)
	{
		// Becomes false as soon as any object has been acknowledged, not only go itself.
		return ScriptTouchPointer.listGOColliding.Contains(go) && !ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching();
	}

	public static bool IsTouching(GameObject go)
	{
		return ScriptTouchPointer.listGOColliding.Contains(go);
	}

	public static bool WasATouchAknowledgedSinceUserIsTouching()
	{
		return ScriptTouchPointer.listAknowledgedTouches.Count > 0;
	}

	public static bool IsAknowledged(GameObject go)
	{
		return ScriptTouchPointer.listAknowledgedTouches.ContainsKey(go);
	}

	public static void AknowledgeTouchUntilPressUp(GameObject go)
	{
		// Acknowledging the same object again is a no-op, since the dictionary would throw on a
		// duplicate key.
		if (!ScriptTouchPointer.listAknowledgedTouches.ContainsKey(go))
		{
			ScriptTouchPointer.listAknowledgedTouches.Add(go, true);
		}
	}
}
