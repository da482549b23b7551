/*
 * A pooled thunder flash that stays on the camera for half a second, fading its sprite along an
 * animation curve scaled from a fixed starting opacity, and plays the thunder sound once on Init.
 * SpawnVFXStormThunder takes an instance from the pool and calls Init. Update recycles the object
 * when the timer ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Script_VFX_StormThunder : MonoBehaviour
{
	public AnimationCurve animCurve_Effect;
	public SpriteRenderer srEffect;

	private Timer timerEnd = new Timer();

    private float originalOpacityEffect = 0.72156862745098039215686274509804f; // 184/255

	// Use this for initialization
    public void Init()
	{
		transform.position = new Vector3( ( Camera.main.transform.position.x ), ( Camera.main.transform.position.y ), -6f );
		srEffect.color = new Color( srEffect.color.r, srEffect.color.g, srEffect.color.b, originalOpacityEffect );
		timerEnd.Reset( .5f );	
        SoundPlayerScript.Spawn_SoundPlayer_AsSFX( ScriptSFXManager._inst.thunder, Camera.main.transform.position, 1.3f );
    }

	// Update is called once per frame
	void Update ()
	{
        // Following the camera on every frame keeps the flash over the view while the camera
        // moves.
        transform.position = new Vector3( ( Camera.main.transform.position.x ), ( Camera.main.transform.position.y ), -6f );
        if ( timerEnd.Update() )
		{
			GamePoolableManager.Recycle( gameObject );
			return;
		}
        
		float animCurvePercVal = animCurve_Effect.Evaluate( timerEnd.ParcentComplete );
		srEffect.color = new Color( srEffect.color.r, srEffect.color.g, srEffect.color.b, originalOpacityEffect * animCurvePercVal);
	}

    public static Script_VFX_StormThunder SpawnVFXStormThunder()
    {
        GameObject go = GamePoolableManager.GetPrefabInst( GamePoolableObjects.VFX_StormThunder );
        Script_VFX_StormThunder vfxStormThunder = go.GetComponent<Script_VFX_StormThunder>();
        vfxStormThunder.Init();
        return vfxStormThunder;
    }
}
