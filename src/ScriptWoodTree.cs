/*
 * Places a pooled tree or stone on a tile, blocks that tile, and lets the player chop it once.
 * After a chop it shows remains and the tile becomes walkable again. Init positions the object and
 * wires the interaction callbacks. OnTouch checks the player's distance and hands the chop to the
 * player. Chop records the key in the player's named variables, so a later Init on the same key
 * brings the object back already chopped.
 */
using UnityEngine;

public class ScriptWoodTree : MonoBehaviour 
{
  public GameObject goVFX;

  public GameObject goSprTreeFull;
  public GameObject goSprTreeRemainings;

  public enum WoodTreeState
  {
    Full,
    Remainings
  }

  public enum Type
  {
    WoodTree = 0,
    Stone = 1
  }

  public WoodTreeState state;

  public PlayerInteractableScript interactable;

  /// <summary>
  /// The key is unique per type, world-map set and tile. For example, a Stone at tile 3,7 in set
  /// 1,2 gives WOODSTONETREE_Stone_1_2_3_7. Only the key's presence in dicNamedVariables matters,
  /// since its value is an empty string.
  /// </summary>
  string KeyForCache
  {
    get
    {
      return "WOODSTONETREE_" + type +
                 "_" + SceneControlWorldMap.vPosSetX + "_" + SceneControlWorldMap.vPosSetY +
                 "_" + vPosX + "_" + vPosY;
    }
  }

  BoxCollider2D mCollider;

  public Type type;

  int vPosX;
  int vPosY;

	// Use this for initialization
	void Start () 
  {
  }
	
	// Update is called once per frame
	void Update () 
  {
	}

  // Spawn WALL-SAFE, as original barriers are implemented on tilemap so same GO is reused.
  public void Init(int vPosX, int vPosY)
  {
    this.vPosX = vPosX;
    this.vPosY = vPosY;

    // Components are fetched only on the first Init of a pooled instance and reused on later
    // spawns.
    if (mCollider == null)
    {
      mCollider = GetComponent<BoxCollider2D>();
      interactable = GetComponent<PlayerInteractableScript>();
    }

    state = WoodTreeState.Full;

    goSprTreeFull.SetActive(true);
    goSprTreeRemainings.SetActive(false);

    TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);

    Vector2 posToPlace = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);

    transform.position = new Vector3(posToPlace.x, posToPlace.y, -4);
    interactable.VPosX = vPosX;
    interactable.VPosY = vPosY;

    interactable.attackOnTouch = false;
    interactable.SetPlayerInteractableScript(OnHit, OnTouch, OnDropItem);
    mCollider.enabled = true;
    goVFX.SetActive(false);

    // A key saved by an earlier Chop brings the object up as remains without the VFX, undoing the
    // non-walkable mark set above.
    if (DataManager.playerData.dicNamedVariables.ContainsKey(KeyForCache))
      MakeChopped(false);
  }

  public void OnDropItem(GItemInfo itemInfo)
  {

  }

  // Player Hit us. Player hit the root tile which we are, hit us.
  public void OnHit()
  {

  }

  public void Chop()
  {
    // Only a Full object reacts, so calls on the remains do nothing and the key is added at most
    // once.
    if (state == WoodTreeState.Full)
    {
      MakeChopped(true);

      if (!DataManager.playerData.dicNamedVariables.ContainsKey(KeyForCache))
        DataManager.playerData.dicNamedVariables.Add(KeyForCache, string.Empty);
    }
  }

  void MakeChopped(bool withEffect)
  {
    // Turning goVFX off first means it ends up on only when withEffect is true.
    goVFX.SetActive(false);

    if (withEffect)
    {
      goVFX.SetActive(true);
    }

    goSprTreeFull.SetActive(false);
    goSprTreeRemainings.SetActive(true);

    state = WoodTreeState.Remainings;
    mCollider.enabled = false;

    Vector2 posToPlace = TileManagerScript.ConvertGameObjectToVirtualPos(gameObject);

    TileManagerScript.SetVPOSAsWalkable((int)posToPlace.x, (int)posToPlace.y);
  }

  // Player wants to chop us....
  public void OnTouch()
  {
    switch (state)
    {
      case WoodTreeState.Full:
        {
          // If the player's highest per-axis tile distance exceeds 1, a red too-far toast is shown
          // instead of scheduling the woodcut.
          if (GameManagerScript._inst._MainPlayer.GetHighestTileDistInAxesToPlayer(interactable) > 1)
            GameManagerScript._inst.SpawnMiniGameToast(GameManagerScript._inst._MainPlayer.gameObject, 
                                                       LanguageHelper.GetText(LanguageTag.TooFarAway), Color.red);
          else
            GameManagerScript._inst._MainPlayer.ScheduleWoodcut(this);
          break;
        }
      case WoodTreeState.Remainings:
        break;
    }
  }

  /// <summary>
  /// Both spawners differ only in the pooled prefab they take, and Init resets the instance for its
  /// new tile.
  /// </summary>
  public static ScriptWoodTree SpawnWoodTree(int vPosX, int vPosY)
  {
    GameObject go = GamePoolableManager.GetPrefabInst(GamePoolableObjects.WoodTree);
    ScriptWoodTree tree = go.GetComponent<ScriptWoodTree>();

    tree.Init(vPosX, vPosY);

    return tree;
  }

  public static ScriptWoodTree SpawnStonePick(int vPosX, int vPosY)
  {
    GameObject go = GamePoolableManager.GetPrefabInst(GamePoolableObjects.StonePick);
    ScriptWoodTree tree = go.GetComponent<ScriptWoodTree>();

    tree.Init(vPosX, vPosY);

    return tree;
  }
}
