/*
 * A fishing tile: Init places it on the grid, blocks the tile and registers OnTouch with the
 * interactable. Update flips the water sprite every 0.75 s. A touch from within one tile while
 * Idle schedules fishing on the main player and shows a splash effect scaled by curveFishVFX for
 * 0.75 s. It then blocks further touches for a 1.25 s cooldown before returning to Idle.
 */
using UnityEngine;

public class ScriptFishingSpot : MonoBehaviour 
{
    public enum FishingSpotState {Idle, Cooldown}
    public SpriteRenderer sr_water;
    public GameObject root_vfx;
    public PlayerInteractableScript interactable;
    public AnimationCurve curveFishVFX;
    public FishingSpotState state;
    Timer timerFishVFX = new Timer();
    Timer timerCoolDown = new Timer();
    Timer timerWaterSprFlip = new Timer();
    /// <summary>
    /// Captured in Start and restored when a cooldown ends, so each splash starts from the prefab's
    /// size.
    /// </summary>
    float fishVFXOriginalScale;

    // Use this for initialization
	void Start () 
    {
        fishVFXOriginalScale = root_vfx.transform.localScale.x;
	}

    public void Init(int vPosX, int vPosY)
    {
        // Falls back to the component on the same object when the field is not wired.
        if (interactable == null)
        {
            interactable = this.GetComponent<PlayerInteractableScript>();
        }

        interactable.VPosX = vPosX;
        interactable.VPosY = vPosY;
        interactable.SetPlayerInteractableScript(OnHit, OnTouch, OnDropItem);
        interactable.attackOnTouch = false;

        timerWaterSprFlip.Reset(0.75f);
        root_vfx.SetActive(( false));
        state = FishingSpotState.Idle;

        Vector2 pos = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
        this.transform.position = new Vector3(pos.x, pos.y, -1.0f);

        TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);
    }

    public void OnDropItem(GItemInfo itemInfo)
    {
    }

	// Update is called once per frame
	void Update () 
    {
        if (timerWaterSprFlip.Update() == true)
        {
            sr_water.flipY = !sr_water.flipY;
        }

        if (state == FishingSpotState.Cooldown)
        {
            if (timerCoolDown.Update() == true)
            {
                state = FishingSpotState.Idle;
                root_vfx.SetActive(( false));
                root_vfx.transform.localScale = new Vector3(this.fishVFXOriginalScale, this.fishVFXOriginalScale, root_vfx.transform.localScale.z);
            }
            else
            {
                // The splash timer (0.75 s) is shorter than the cooldown (1.25 s), so for the last
                // 0.5 s of the cooldown the effect is already hidden.
                timerFishVFX.Update();
                if (timerFishVFX.hasTickedOnce == false)
                {
                    float vfxScale = curveFishVFX.Evaluate(timerFishVFX.ParcentComplete * this.fishVFXOriginalScale);
                    root_vfx.transform.localScale = new Vector3(vfxScale, vfxScale, root_vfx.transform.localScale.z);
                }
                else
                {
                    root_vfx.SetActive(( false));
                }
            }
        }
	}

    public void OnHit()
    {
    }

    public void OnTouch()
    {
        // A touch from too far away only shows a red toast and leaves the state unchanged.
        if (GameManagerScript._inst._MainPlayer.GetHighestTileDistInAxesToPlayer(interactable) > 1)
        {
            GameManagerScript._inst.SpawnMiniGameToast(GameManagerScript._inst._MainPlayer.gameObject, LanguageHelper.GetText(LanguageTag.TooFarAway), Color.red);

            return;
        }

        switch (state)
        {
            case FishingSpotState.Idle:
                timerFishVFX.Reset(0.75f);
                state = FishingSpotState.Cooldown;
                root_vfx.SetActive(( true));
                timerCoolDown.Reset(1.25f);

                GameManagerScript._inst._MainPlayer.ScheduleFishing(this);
                break;
            // Touches during the cooldown do nothing, so fishing is scheduled at most once per
            // cooldown.
            case FishingSpotState.Cooldown:
                break;
        }
    }

    public static ScriptFishingSpot SpawnFishingSpot(int vPosX, int vPosY)
    {
        // Takes a pooled instance and runs Init on it, which sets the state back to Idle and hides
        // the effect, so a reused instance starts fresh.
        GameObject prefRonda = GamePoolableManager.GetPrefabInst(GamePoolableObjects.FishingSpot);
        ScriptFishingSpot fsRonda = prefRonda.GetComponent<ScriptFishingSpot>();
        fsRonda.Init(vPosX, vPosY);
        return fsRonda;
    }
}
