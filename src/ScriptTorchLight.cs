/*
 * Animates a torch glow and places torch or door-portal objects on the grid. Start records the
 * glow's starting alpha and x scale and arms a one-second timer. Each Update scales the alpha, and
 * optionally the size, by an animation curve sampled at the timer's progress. It also hides the
 * glow in zones whose shadow overlay opacity is 0.2 or less. SpawnTorchLight and SpawnDoorPortal
 * take pooled instances and position them through Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptTorchLight : MonoBehaviour
{
    public bool isBegining = false;

    Timer timerTorch = new Timer();
    /// <summary>
    /// Captured once in Start, so the curve always scales from the starting values instead of
    /// compounding on the previous frame's result.
    /// </summary>
    float torchLightOriginalAlpha;
    float torchLightOriginalScale;

    public AnimationCurve animCurveLight;
    public SpriteRenderer sr_TorchLight;
    public SpriteRenderer sr_Base;

    public bool ChangeSizeOnCurveToo = false;
    public float ChangeSizeParcOnCurveTooValue;

    void Start()
    {
        timerTorch.Reset(1f);

        torchLightOriginalAlpha = sr_TorchLight.color.a;
        torchLightOriginalScale = this.sr_TorchLight.transform.localScale.x;
    }

    void Update()
    {
        timerTorch.Update();

        // For example, a starting alpha of 0.8 and a curve value of 0.5 give an alpha of 0.4; the
        // colour's RGB stays the same.
        float cv = animCurveLight.Evaluate(timerTorch.ParcentComplete);
        sr_TorchLight.color = new Color(
            sr_TorchLight.color.r,
            sr_TorchLight.color.g,
            sr_TorchLight.color.b,
            torchLightOriginalAlpha * cv);

        if (ChangeSizeOnCurveToo)
        {
            // Uses the starting x scale for all three axes; e.g. 1 plus 0.2 times 0.5 gives 1.1.
            float newscalevalue = torchLightOriginalScale + ChangeSizeParcOnCurveTooValue * cv;
            this.sr_TorchLight.transform.localScale = new Vector3(newscalevalue, newscalevalue, newscalevalue);
        }

        // hide the torch light in zones with little shadow overlay
        if (GameManagerScript.zoneCurrentlyIn != null)
        {
            // When there is no current zone, the glow's enabled state is left as it was.
            if (GameManagerScript.zoneCurrentlyIn.shadow_overlay_opacity <= 0.2f)
            {
                if (this.sr_TorchLight.enabled)
                {
                    this.sr_TorchLight.enabled = false;
                }
            }
            else if (GameManagerScript.zoneCurrentlyIn.shadow_overlay_opacity > 0.2f)
            {
                if (!this.sr_TorchLight.enabled)
                {
                    this.sr_TorchLight.enabled = true;
                }
            }
        }

    }

    public void Init(int vPosX, int vPosY, bool blocksTileMovement)
    {
        Vector2 position = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
        // A z of -5 sets the torch's depth relative to other objects at the same tile.
        this.gameObject.transform.position = new Vector3(position.x, position.y, -5f);

        // if this is part of a wall, set it as non walkable
        if (blocksTileMovement)
        {
            TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);
        }

        isBegining = false;
    }

    // CREATE DIFFERENT TORCHES
    public static ScriptTorchLight SpawnTorchLight(int vPosX, int vPosY, bool isBase)
    {
        #region HAS NO TORCHES THEME ==>> MAKE IT EMPTY AND RETURN

        // In themes without torches, no torch object is made and null is returned, so callers must
        // handle null. For a base torch, a shell tile is spawned at that position instead.
        if (TileScript.GetThemeConfiguration(TileScript.themeToLoad).disableTorches)
        {
            if (isBase)
            {
                TileName tempTileName = TileName.t_tile_theme1_shell_1;
                int tileidx = 0;
                List<TileProperty> listProps = null;

                TileManagerScript.GetTileProperties(tempTileName, out listProps, out tileidx);
                GameManagerScript._inst.SpawnTile(tempTileName, listProps, vPosX, vPosY, tileidx);
            }
            return null;
        }
        #endregion

        GameObject goInst = GamePoolableManager.GetPrefabInst(GamePoolableObjects.TorchLight);
        ScriptTorchLight script = goInst.GetComponent<ScriptTorchLight>();
        // isBase is also the blocking flag, so only base torches mark their tile non-walkable and
        // show the base sprite.
        script.Init(vPosX, vPosY, isBase);
        script.sr_Base.enabled = isBase;

        return script;
    }

    public static ScriptTorchLight SpawnDoorPortal(int vPosX, int vPosY)
    {
        GameObject goInst = GamePoolableManager.GetPrefabInst(GamePoolableObjects.DoorPortal);
        ScriptTorchLight script = goInst.GetComponent<ScriptTorchLight>();
        // Door portals reuse this component on a different prefab, never block movement, and leave
        // the base renderer as the prefab has it.
        script.Init(vPosX, vPosY, false);

        return script;
    }
}
