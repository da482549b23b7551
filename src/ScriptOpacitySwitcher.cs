using UnityEngine;

/// <summary>
/// Drives sprite alpha from a curve sampled by the timer's completion fraction.
/// </summary>
public class ScriptOpacitySwitcher : MonoBehaviour {

	Timer timer = new Timer();
	public float timerSecs;
	public AnimationCurve acOpacity;
	public SpriteRenderer srToSwitchOpacity;

	// Use this for initialization
	void Start () {
		// The timer starts in Start, so timerSecs must be set before the first frame.
		timer.Reset(timerSecs);
	}
	
	// Update is called once per frame
	void Update () {
		timer.Update();
		float currentOpacity = acOpacity.Evaluate(timer.ParcentComplete);
		Color col = srToSwitchOpacity.color;
		srToSwitchOpacity.color = new Color(col.r, col.g, col.b, currentOpacity);
	}
}
