/*
 * Drives a pooled pickup orb. Spawn takes it from the pool and Init places it, gives it a random
 * drift direction and shows the particle object for its type. Update moves it a small step each
 * frame, but only while a point further ahead is a walkable tile. When the main player touches it,
 * it flashes a coloured thunder effect, adds 60 HP, plays a sound and returns to the pool.
 */
using System;
using UnityEngine;

/// <summary>
/// (MUST BE ON ROOT OBJECT WITH COLLIDER
/// </summary>
public class ScriptGameplayOrb : MonoBehaviour
{
    public GameObject goPsRed;
    public GameObject goPsYellow;
    public GameObject goPsGreen;

    [HideInInspector]
    public Type orbType;

    float dirMoveX;
    float dirMoveY;

    /// <summary>
    /// A fixed distance per frame, not scaled by deltaTime.
    /// </summary>
    const float orbMoveSpeed = 0.001f;

    void Awake()
    {

    }

    void Update()
    {
        Vector3 currLoc = this.transform.position;
        Vector3 expectedLoc = new Vector3(currLoc.x + (dirMoveX * orbMoveSpeed),
            currLoc.y + (dirMoveY * orbMoveSpeed),
            currLoc.z);
        // The walkability check looks ten steps ahead, so the orb stops short of blocked tiles.
        Vector3 checkLoc = new Vector3(currLoc.x + (dirMoveX * orbMoveSpeed * 10),
            currLoc.y + (dirMoveY * orbMoveSpeed * 10),
            currLoc.z);
        int vx;
        int vy;

        TileManagerScript.ConvertWorldSpaceToVirtualPos(checkLoc.x, checkLoc.y, out vx, out vy);

        bool isWalkable = TileManagerScript.IsWalkableIgnoringPlayerOccupation(vx, vy);
        // When the tile ahead is blocked, the orb simply stays put, because its direction is only
        // chosen in Init.
        if (isWalkable)
        {
            this.transform.position = expectedLoc;
        }
    }
    void EnableDisableAllPsGos(bool red, bool yellow, bool green)
    {
        goPsRed.SetActive(red);
        goPsYellow.SetActive(yellow);
        goPsGreen.SetActive(green);
    }

    static public ScriptGameplayOrb Spawn()
    {
        return GamePoolableManager.Spawn<ScriptGameplayOrb>(GamePoolableObjects.GameplayOrb);
    }

    public void Init(float startPosX, float startPosY, Type orbType)
    {
        // z is fixed at -4.
        this.transform.position = new Vector3(startPosX, startPosY, -4);
        this.orbType = orbType;

        // The -100 to 100 range divided by 100 gives a component between -1 and 1. For example, 50
        // gives 0.5.
        dirMoveX = RandomHelper.GetRandomizedValueFromMinToMax(-100f, 100f) / 100f;
        dirMoveY = RandomHelper.GetRandomizedValueFromMinToMax(-100f, 100f) / 100f;

        // Every particle object is hidden first. HP then shows red and Stamina shows green, while
        // None shows nothing.
        EnableDisableAllPsGos(false, false, false);
        switch (orbType)
        {
            case Type.HP:
                {
                    EnableDisableAllPsGos(true, false, false);
                }
                break;
            case Type.Stamina:
                {
                    EnableDisableAllPsGos(false, false, true);
                }
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the main player collects the orb; any other collider is ignored.
        PlayerScript ps = collision.gameObject.GetComponent<PlayerScript>();
        if (ps == null || !ps.isMainPlayer)
        {
            return;
        }

        // For the None type the default colour stays all zeros.
        Color color = new Color();

        switch (orbType)
        {
            case Type.HP:
                {
                    color = new Color(1f, 0f, 0f, 0.6f);
                }
                break;
            case Type.Stamina:
                {
                    color = new Color(0, 1f, 0, 0.6f);
                }
                break;
        }

        Script_VFX_DynamicStormThunder thunder = Script_VFX_DynamicStormThunder.Spawn();
        thunder.Init(0.2f, color);

        GameManagerScript._inst._MainPlayer.AddHP(60);

        SoundPlayerScript.Spawn_SoundPlayer_AsSFX(SoundHelper.GetAudioClip("take_orb"), this.transform.position, 1f);

        // Recycling returns the orb to the pool, so it must be initialised again before reuse.
        GamePoolableManager.Recycle(this.gameObject);
    }

    public enum Type
    {
        None,
        HP,
        Stamina
    }
}
