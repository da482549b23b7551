/*
 * Holds Time.timeScale at 0.2 every frame while this component is enabled.
 */
using UnityEngine;

public class ScriptSlowMotionWhileActive : MonoBehaviour {

	private void Update () {
		Time.timeScale = 0.2f;
	}
}
