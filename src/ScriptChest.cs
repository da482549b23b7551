/*
 * A pooled chest on the tile grid that a player opens by touching it from a neighbouring tile,
 * sliding its lid halves apart and dropping loot once. Init places it, marks its tile non-walkable
 * and, if the saved named variables already hold this chest's key, shows it opened. onTouch turns
 * a closed chest to Opening and saves the key; Update then animates the lid along
 * curveOpenTopChest until timerOpening fires, spawns the loot, makes the tile walkable and stays
 * Opened. A chest restored as opened by Init keeps its tile non-walkable, since only the end of
 * opening frees it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScriptChest : MonoBehaviour {

    public const GamePoolableObjects THIS_OBJ_POOL_TYPE = GamePoolableObjects.Chest;

    /// <summary>
    /// Local x offset each lid half reaches when fully open; the right half moves to +value, the
    /// left to -value.
    /// </summary>
    const float MAX_OPEN_CHEST_TOP = .109f;

    public GameObject goChestSRTopLeft;
    public GameObject goChestSRTopRight;
    public GameObject goParticleSystem_Open;
    public AudioClip audioOpenChest;
    ChestState state = ChestState.Closed;
    Vector2 vPos;
    public AnimationCurve curveOpenTopChest;
    public GameObject goLootSpawnPoint;
    public float secondsToOpen = 2;
    Timer timerOpening = new Timer();

    /// <summary>
    /// Mixes the world map set position with this chest's tile position, so chests in different
    /// sets get different keys: set (2,3) with a chest at (5,7) gives CHEST_2_3_5_7.
    /// </summary>
    string KeyForCache {
        get {
            return "CHEST_" + SceneControlWorldMap.vPosSetX + "_" + SceneControlWorldMap.vPosSetY + "_" + vPos.x + "_" + vPos.y;
        }
    }
   
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


        switch (state) {
            case ChestState.Closed:
                return;

            case ChestState.Opening:
                // On the frame the timer fires the lids snap fully open, loot spawns and the state
                // becomes Opened, so this branch runs once per opening.
                if (timerOpening.Update()) {
                    goChestSRTopRight.transform.localPosition = new Vector3(MAX_OPEN_CHEST_TOP, goChestSRTopRight.transform.localPosition.y, goChestSRTopRight.transform.localPosition.z);
                    goChestSRTopLeft.transform.localPosition = new Vector3(-MAX_OPEN_CHEST_TOP, goChestSRTopLeft.transform.localPosition.y, goChestSRTopLeft.transform.localPosition.z);
                    goParticleSystem_Open.SetActive(false);
                    string itemKeytoSpawn = string.Empty;
                    // Gold comes from one RandResult(20) outcome, otherwise a random item key from
                    // GClassLibrary; the count is Random.Range(1, 6), an int from 1 to 5 since the
                    // int upper bound is exclusive.
                    if (RandomHelper.RandResult(20)) {
                        itemKeytoSpawn = "Gold";
                    }
                    else {
                        itemKeytoSpawn = GClassLibrary.GetRandomItem();
                    }
                    // Loot lands on the tile under goLootSpawnPoint, which can differ from the
                    // chest's own tile.
                    Vector2 vPosLoot = TileManagerScript.ConvertGameObjectToVirtualPos(goLootSpawnPoint);
                    GameManagerScript._inst.SpawnPickableFloorWeapon((int)vPosLoot.x, (int)vPosLoot.y, itemKeytoSpawn, UnityEngine.Random.Range(1,5+1));
                    TileManagerScript.SetVPOSAsWalkable((int)vPos.x, (int)vPos.y);
                    state = ChestState.Opened;
                    
                }
                else {

                    // The curve's output scales MAX_OPEN_CHEST_TOP, so a curve value of 0.5 puts
                    // the halves at plus and minus 0.0545.
                    float val = curveOpenTopChest.Evaluate(timerOpening.ParcentComplete) * MAX_OPEN_CHEST_TOP;
                    goChestSRTopRight.transform.localPosition = new Vector3(val, goChestSRTopRight.transform.localPosition.y, goChestSRTopRight.transform.localPosition.z);
                    goChestSRTopLeft.transform.localPosition = new Vector3(-val, goChestSRTopLeft.transform.localPosition.y, goChestSRTopLeft.transform.localPosition.z);
                }
                break;

            case ChestState.Opened:
                return;
            default:
                break;
        }
    }
    public void Init(int vPosX, int vPosY) {
        Vector2 worldPos = TileManagerScript.ConvertVirtualPosToWorldSpaceV2(vPosX, vPosY);
        gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, 6);
        vPos = new Vector2(vPosX,vPosY);
        // Lids start closed here because a pooled instance may still carry an open lid.
        goChestSRTopLeft.transform.localPosition = new Vector3();
        goChestSRTopRight.transform.localPosition = new Vector3();
        state = ChestState.Closed;
        // Only the key's presence is checked; its stored value plays no part.
        if (DataManager.playerData.dicNamedVariables.ContainsKey(KeyForCache)) {
            state = ChestState.Opened;
            goChestSRTopRight.transform.localPosition = new Vector3(MAX_OPEN_CHEST_TOP, goChestSRTopRight.transform.localPosition.y, goChestSRTopRight.transform.localPosition.z);
            goChestSRTopLeft.transform.localPosition = new Vector3(-MAX_OPEN_CHEST_TOP, goChestSRTopLeft.transform.localPosition.y, goChestSRTopLeft.transform.localPosition.z);
        }
        TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);
    }

    public static ScriptChest SpawnChest(int vPosX,int vPosY) {
        GameObject newChestGo = GamePoolableManager.GetPrefabInst(GamePoolableObjects.Chest);
        ScriptChest c = newChestGo.GetComponent<ScriptChest>();
        c.Init(vPosX,vPosY);
        return c;

    }

    /// <summary>
    /// stopTouchLogic is true for a closed chest even when the player is too far away, and while
    /// opening; an opened chest lets touch logic go on. The range check accepts the eight
    /// neighbours and the chest's own tile: a player at (4,6) can open a chest at (5,7), one at
    /// (3,7) cannot.
    /// </summary>
    public void onTouch(out bool stopTouchLogic) {
        stopTouchLogic = false;
        switch (state) {
            case ChestState.Closed:
                stopTouchLogic = true;
                ScriptTouchPointer.AknowledgeTouchUntilPressUp(gameObject);
                int mainPlayerX = GameManagerScript._inst._MainPlayer.VPosX;
                int mainPlayerY = GameManagerScript._inst._MainPlayer.VPosY;
                if (Mathf.Abs((int)vPos.x - mainPlayerX) > 1 || Mathf.Abs((int)vPos.y - mainPlayerY) > 1) {
                    return;
                }
                state = ChestState.Opening;
                timerOpening.Reset(secondsToOpen);
                goParticleSystem_Open.SetActive(true);
                SoundPlayerScript.Spawn_SoundPlayer_AsSFX(audioOpenChest, gameObject.transform.position);
                stopTouchLogic = true;
                // The key is saved as opening starts, before loot spawns; the ContainsKey check
                // keeps Dictionary.Add from throwing on a duplicate key.
                if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForCache)) {
                    DataManager.playerData.dicNamedVariables.Add(KeyForCache, string.Empty);
                }

                break;
            case ChestState.Opening:
                ScriptTouchPointer.AknowledgeTouchUntilPressUp(gameObject);
                stopTouchLogic = true;
                break;
            case ChestState.Opened:
                break;
            default:
                break;
        }

    }
    public enum ChestState {
        Closed,
        Opening,
        Opened
    }
}
