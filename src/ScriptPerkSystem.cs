using UnityEngine;

/// <summary>
/// Holds the player reference only.
/// </summary>
public class ScriptPerkSystem : MonoBehaviour {

		public PlayerScript player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
