/*
 * A pooled hit effect made of two particle systems. SpawnVFXSlayerHit takes an instance from the
 * pool and calls Init, which places it at z -5 and restarts both systems. Update recycles the
 * object once neither system is playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Script_VFX_SlayerHit : MonoBehaviour
{
    public GameObject go_PS_Bg;
    public GameObject go_PS_Front;
    public ParticleSystem ps_Bg;
    public ParticleSystem ps_Front;

    // Use this for initialization
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (!ps_Bg.isPlaying && !ps_Front.isPlaying)
        {
            GamePoolableManager.Recycle( gameObject );
        }
	}

    public void Init(float worldPosX, float worldPosY)
    {
        gameObject.transform.position = new Vector3( worldPosX, worldPosY, -5f );
        // Turning both particle objects off and on again, then clearing leftover particles, resets
        // a reused instance before it plays.
        go_PS_Bg.SetActive( false );
        go_PS_Front.SetActive( false );

        go_PS_Bg.SetActive( true );
        go_PS_Front.SetActive( true );
        ps_Bg.Clear();
        ps_Front.Clear();
    }

    public static Script_VFX_SlayerHit SpawnVFXSlayerHit( float worldPosX, float worldPosY )
    {
        GameObject go = GamePoolableManager.GetPrefabInst( GamePoolableObjects.VFX_SlayerHit );
        Script_VFX_SlayerHit vfxSlayerHit = go.GetComponent<Script_VFX_SlayerHit>();
        vfxSlayerHit.Init( worldPosX, worldPosY );
        return vfxSlayerHit;
    }
}
