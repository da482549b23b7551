/*
 * Makes a light sprite pulse by scaling its starting alpha with an animation curve sampled along a
 * repeating timer. For example, an original alpha of 0.8 and a curve value of 0.5 give an alpha of
 * 0.4.
 */
using UnityEngine;

public class ScriptLight : MonoBehaviour
{
    public SpriteRenderer srLight;
    public AnimationCurve curveLight;
    private float torchLightOriginalAlpha;
    public float intervalSecsForTimerEvaluate;
    private Timer timerLight = new Timer();

	// Use this for initialization
	void Start ()
    {
        timerLight.Reset(intervalSecsForTimerEvaluate);
        // Stored once, so each frame scales the authored alpha rather than the previous frame's
        // value.
        torchLightOriginalAlpha = srLight.color.a;
	}
	
	// Update is called once per frame
	void Update ()
    {
        timerLight.Update();
        srLight.color = new Color(srLight.color.r, srLight.color.g, srLight.color.b, torchLightOriginalAlpha * curveLight.Evaluate(timerLight.ParcentComplete));
    }
}
