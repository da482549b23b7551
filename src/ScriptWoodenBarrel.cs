/*
 * A pooled destructible barrel that blocks its tile and breaks in two stages under counted hits,
 * or at once under a melee hit. Init resets it for a new tile. Hit counts damage and moves it from
 * Full to Mid to Destroyed. DestroyBarrel frees the tile, plays particles and may drop a weapon.
 */
using UnityEngine;

public class ScriptWoodenBarrel : MonoBehaviour
{
  public SpriteRenderer sr_Barrel_Full;
  public SpriteRenderer sr_Barrel_Mid;
  public SpriteRenderer sr_Barrel_Destroyed;

  public ParticleSystem ps_Destroy;

  public enum WoodenBarrelState
  {
    Full,
    Mid,
    Destroyed
  }

  Collider2D theCollider;

  PlayerInteractableScript interactable;

  WoodenBarrelState state;

  int currentHits;

  [Range(1, 5)]
  public int hitsToMid;

  [Range(1, 5)]
  public int hitsToDestroy;

  public void Init(int vPosX, int vPosY)
  {
    if (theCollider == null)
    {
      theCollider = GetComponent<BoxCollider2D>();
      interactable = GetComponent<PlayerInteractableScript>();
    }

    interactable.VPosX = vPosX;
    interactable.VPosY = vPosY;

    state = WoodenBarrelState.Full;

    sr_Barrel_Destroyed.enabled = false;
    sr_Barrel_Mid.enabled = false;
    sr_Barrel_Full.enabled = true;

    currentHits = 0;

    ps_Destroy.Clear();

    Vector2 posToPlace = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
    transform.position = new Vector3(posToPlace.x, posToPlace.y, -1);

    TileManagerScript.SetVPOSAsNonWalkable(vPosX, vPosY);

    // The layer is Destroyable while intact and is set back to Default in DestroyBarrel.
    gameObject.layer = LayerMask.NameToLayer("Destroyable");

    theCollider.enabled = true;

    interactable.attackOnTouch = true;
  }

  // Use this for initialization
  void Start () 
  {
    // Callbacks are registered once per component in Start, not on each Init. A melee hit always
    // takes the destroy bypass.
    GetComponent<PlayerInteractableScript>().SetPlayerInteractableScript(onInteractionHitForMelee, OnTouch, OnDropItem);
  }

  public void OnDropItem(GItemInfo itemInfo)
  {

  }

  void OnTouch()
  {

  }

  // Update is called once per frame
  void Update () 
  {
  
  }

  /// <summary>
  /// currentHits counts toward the next stage and restarts at 0 on each stage change. For example,
  /// with hitsToMid 2 and hitsToDestroy 3, two hits reach Mid and three more destroy the barrel.
  /// shouldStopBullet is true while the barrel stands and false once it is Destroyed, so shots pass
  /// through the wreck.
  /// </summary>
  public void Hit(out bool shouldStopBullet, int hitAmmount, bool bypassToDestroy)
  {
    currentHits += hitAmmount;

    shouldStopBullet = false;
    if (bypassToDestroy)
    {
      DestroyBarrel();
      shouldStopBullet = true;
    }
    else
    {
      switch (state)
      {
        case WoodenBarrelState.Full:
          if (currentHits >= hitsToMid)
          {
            state = WoodenBarrelState.Mid;
            sr_Barrel_Full.enabled = false;
            sr_Barrel_Mid.enabled = true;
            currentHits = 0;
          }
          shouldStopBullet = true;
          break;
        case WoodenBarrelState.Mid:
          if (currentHits >= hitsToDestroy)
            DestroyBarrel();
          shouldStopBullet = true;
          break;
        case WoodenBarrelState.Destroyed:
          shouldStopBullet = false;
          break;
      }
    }
  }

  void DestroyBarrel()
  {
    sr_Barrel_Full.enabled = false;
    sr_Barrel_Mid.enabled = false;
    sr_Barrel_Destroyed.enabled = true;
    currentHits = 0;

    Vector2 vPos = TileManagerScript.ConvertGameObjectToVirtualPos(gameObject);

    TileManagerScript.SetVPOSAsWalkable((int)vPos.x, (int)vPos.y);

    gameObject.layer = LayerMask.NameToLayer("Default");

    // Clearing a system that is still playing before Play restarts the burst from empty.
    if (ps_Destroy.isPlaying)
      ps_Destroy.Clear();

    ps_Destroy.Play();

    // RandResult(10) decides whether a weapon drops. The amount comes from Random.Range(1, 6),
    // which for ints gives 1 to 5.
    if (RandomHelper.RandResult(10))
    {
      string weaponName = GClassLibrary.GetRandomItem();

      GameManagerScript._inst.SpawnPickableFloorWeapon((int)vPos.x, (int)vPos.y, weaponName, Random.Range(1, 6));
    }

    state = WoodenBarrelState.Destroyed;

    theCollider.enabled = false;
  }

  public static ScriptWoodenBarrel SpawnWoodenBarrel(int vPosX, int vPosY)
  {
    GameObject go = GamePoolableManager.GetPrefabInst(GamePoolableObjects.WoodenBarrel);
    ScriptWoodenBarrel barrel = go.GetComponent<ScriptWoodenBarrel>();

    barrel.Init(vPosX, vPosY);

    return barrel;
  }

  public void onInteractionHitForMelee()
  {
    bool shouldStopBullet;
    Hit(out shouldStopBullet, 1, true);
  }
}
