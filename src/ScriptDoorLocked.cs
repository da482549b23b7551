/*
 * Places a door on one grid tile, blocks that tile and shows the closed sprite. The two spawn
 * helpers take a pooled instance and call Init with a sprite set and whether a key may open the
 * door. Start registers OnDropItem with the interactable, and dropping an OpenDoor item on a
 * closed, key-enabled door from within one tile opens it and uses up the item. Open swaps the
 * sprites, plays a sound and makes the tile walkable again.
 */
using UnityEngine;

public class ScriptDoorLocked : MonoBehaviour 
{
    public enum State {Closed, Opened}
    public enum SpriteType{WoodenDoor, JailDoor}
    public GameObject goSprClosed;
    public GameObject goSprOpened;
    public PlayerInteractableScript interactable;
    public int vPosX;
    public int vPosY;
    /// <summary>
    /// False for jail doors, which makes OnDropItem ignore every item; Open can still be called
    /// directly.
    /// </summary>
    bool enabledOpenWithKey;
    public State state;

	// Use this for initialization
	void Start () 
    {
        interactable.SetPlayerInteractableScript(OnHit, OnTouch, OnDropItem);
        interactable.attackOnTouch = false;
	}

    public void OnDropItem(GItemInfo itemInfo)
    {
        if (enabledOpenWithKey == false)
        {
            return;
        }

        if (state == State.Closed)
        {
            if (itemInfo.itemUniqueBehaviour == GItemUniqueBehaviour.OpenDoor)
            {
                // The player must be at most one tile away by this measure; from farther away only
                // a red toast appears and the item is kept.
                if (GameManagerScript._inst._MainPlayer.GetHighestTileDistInAxesToVPos(vPosX, vPosY) > 1)
                {
                    GameManagerScript._inst.SpawnMiniGameToast(GameManagerScript._inst._MainPlayer.gameObject, LanguageHelper.GetText(LanguageTag.TooFarAway), Color.red);
                }
                else
                {
                    Open();
                    // One item of that name is taken from the player for each opening.
                    GameManagerScript._inst._MainPlayer.RemoveSingleItem(itemInfo.name);
                }
            }
        }
    }

    public void OnHit()
    {
    }

    public void OnTouch()
    {
    }

	// Update is called once per frame
	void Update () 
    {
	}

    public void Init(int vPosX, int vPosY, bool enabledOpenWithKey, SpriteType spriteType)
    {
        this.vPosX = vPosX;
        this.vPosY = vPosY;
        // Blocking the tile here is paired with SetVPOSAsWalkable in Open.
        TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);

        Vector2 pos = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
        this.transform.position = new Vector3(pos.x, pos.y, -4.0f);
        goSprClosed.SetActive(( true));
        goSprOpened.SetActive(( false));

        this.enabledOpenWithKey = enabledOpenWithKey;
        // Any other sprite type leaves the prefab's existing sprites in place.
        switch (spriteType)
        {
            case SpriteType.WoodenDoor:
                goSprOpened.GetComponent<SpriteRenderer>().sprite = TextureHelper.GetSprite("texture_main_1", "spr_door_opened");
                goSprClosed.GetComponent<SpriteRenderer>().sprite = TextureHelper.GetSprite("texture_main_1", "spr_door_closed");
                break;

            case SpriteType.JailDoor:
                goSprOpened.GetComponent<SpriteRenderer>().sprite = TextureHelper.GetSprite("tex_tiles_1", "spr_custom_jailbar_1_open");
                goSprClosed.GetComponent<SpriteRenderer>().sprite = TextureHelper.GetSprite("tex_tiles_1", "spr_custom_jailbar_1");
                break;

            default:
                break;
        }

        state = State.Closed;
    }

    public static ScriptDoorLocked SpawnWoodenDoorLocked(int vPosX, int vPosY)
    {
        GameObject goDoor = GamePoolableManager.GetPrefabInst(GamePoolableObjects.DoorLocked);
        ScriptDoorLocked door = goDoor.GetComponent<ScriptDoorLocked>();
        door.Init(vPosX, vPosY, true, SpriteType.WoodenDoor);
        return door;
    }

    public static ScriptDoorLocked SpawnJailDoorLocked(int vPosX, int vPosY)
    {
        GameObject goDoor = GamePoolableManager.GetPrefabInst(GamePoolableObjects.DoorLocked);
        ScriptDoorLocked door = goDoor.GetComponent<ScriptDoorLocked>();
        door.Init(vPosX, vPosY, false, SpriteType.JailDoor);
        return door;
    }

    public void Open()
    {
        state = State.Opened;
        goSprClosed.SetActive(( false));
        goSprOpened.SetActive(( true));

        SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundOpenDoor, this.gameObject.transform.position, 3.0f);

        // The tile is recomputed from the door's world position rather than read from vPosX and
        // vPosY; the two match as long as the door has not moved since Init.
        Vector2 vpos = TileManagerScript.ConvertGameObjectToVirtualPos(this.gameObject);
        TileManagerScript.SetVPOSAsWalkable((int) vpos.x, (int) vpos.y);
    }
}
