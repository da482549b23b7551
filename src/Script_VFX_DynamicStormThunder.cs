/*
 * A pooled full-screen flash that follows the camera, fades its sprite along an animation curve
 * for a set duration, and then returns itself to the pool. Spawn only takes an instance from the
 * pool. Init must then set the duration and the tint, whose alpha becomes the peak opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Script_VFX_DynamicStormThunder : MonoBehaviour
{
	public AnimationCurve animCurve_Effect;
	public SpriteRenderer srEffect;

	private Timer timerEnd = new Timer();

    private float maxOpacity;

    private float originalOpacityEffect
    {
        get
        {
            // Multiplying and then dividing by 255 gives back maxOpacity, up to float rounding.
            float v = maxOpacity * 255f;
            return v / 255f;
        }
    }

	public void Init(float durationSecs, Color colorMod)
	{
		transform.position = new Vector3( ( Camera.main.transform.position.x ), ( Camera.main.transform.position.y ), -6f );
        maxOpacity = colorMod.a;
        srEffect.color = new Color( colorMod.r, colorMod.g, colorMod.b, originalOpacityEffect );
		timerEnd.Reset( durationSecs );	
    }

	// Update is called once per frame
	void Update ()
	{
        transform.position = new Vector3( ( Camera.main.transform.position.x ), ( Camera.main.transform.position.y ), -6f );
        if ( timerEnd.Update() )
		{
			GamePoolableManager.Recycle( gameObject );
			return;
		}
        
		// The curve value at the timer's completion fraction scales the peak alpha, so a curve
		// value of 0.5 gives half of maxOpacity.
		float animCurvePercVal = animCurve_Effect.Evaluate( timerEnd.ParcentComplete );
        srEffect.color = new Color( srEffect.color.r, srEffect.color.g, srEffect.color.b, originalOpacityEffect * animCurvePercVal);

	}

    public static Script_VFX_DynamicStormThunder Spawn()
    {
        return GamePoolableManager.Spawn<Script_VFX_DynamicStormThunder>( GamePoolableObjects.VFX_DynamicStormThunder );
    }
}
