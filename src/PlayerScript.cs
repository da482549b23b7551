/*
 * Drives one grid-based character, either the main player or an enemy, through a turn system.
 * Schedule methods store a target, take a TurnAction from TurnsManagerScript and keep it in
 * currentTurnAction; NotifyTurnStart puts it in its Starting phase. FixedUpdate then advances that
 * action through Starting, OnGoing and Ending each physics step until it calls FinishActionTurn
 * and clears it. Tile occupancy is tracked by VPosX and VPosY through TileManagerScript, and world
 * positions are derived from those tiles. Health, cooldown, experience, inventory and equipment
 * live on the instance, and SavePlayer and LoadPlayer copy the main player's state to and from
 * DataManager.playerData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// GetOwner returns this instance for IActionOwner. Init sets the role flags isMainPlayer and
/// isEnemyPlayer from the GameObject tag, and many branches below split on them, so most members
/// behave differently for the main player.
/// </summary>
public class PlayerScript : MonoBehaviour, IActionOwner {

    // Player Stats
    public Text txtUILevel;
    /// <summary>
    /// Read in the PlayerMove Ending branch: when it is 1 and more than one entry is now in
    /// ScreenManager.listEnemiesInScreen, the move's turns are removed rather than finished. It is
    /// public, and this class only reads it.
    /// </summary>
    public int qtyOfPlayersOnScreenWhenActionScheduled = 0;
    private int lastLevelCheckedForUIText = 0; // Cache

    #region Player Expression Data

    // Data To DataManager.PlayerData
    public GRace playerRace = GRace.Human;
    /// <summary>
    /// Selects the class attribute table in GetTotalOfAttTakingIntoAccountItemsAndBaseStats; for
    /// the main player Init and LoadPlayer overwrite it from DataManager.playerData.
    /// </summary>
    public GClass playerLinage = GClass.Erios;

    public GPerk gPerk1 = GPerk.Alchemist;
    /// <summary>
    /// Keyed by the int value of an item's CalcSysBodyType wear slot and holding the item name, so
    /// each slot holds one item. The attribute, ATK/DEF/range and crit sums iterate it, and
    /// SavePlayer and LoadPlayer copy it entry by entry.
    /// </summary>
    public SerializableDictionary<int, string> dicEquippedItems = new SerializableDictionary<int, string>();
    /// <summary>
    /// Keys are spell codes built in the DoSpellSystem Ending branch from the entered sequence;
    /// only ContainsKey is consulted there. Init clears it and DemonOneTransform adds code 15000 to
    /// the main player.
    /// </summary>
    public SerializableDictionary<int, bool> dicSpellsKnown = new SerializableDictionary<int, bool>();

    /// <summary>
    /// Current firing mode, read by GetTurnsToConsumeBasedOnWeaponAttackMode, the fire Schedule
    /// methods and the hit calculation. weaponAttackMode_Slot records which of the weapon's three
    /// mode slots (1 to 3) it came from, which ChangeToNextWeaponAttackMode needs to step to the
    /// next one.
    /// </summary>
    [HideInInspector]
    public WeaponAttackMode weaponAttackMode = WeaponAttackMode.Punch;
    [HideInInspector]
    public int weaponAttackMode_Slot = 1;

    /// <summary>
    /// Cache for the Level getter. Starting at -1 guarantees a mismatch with the experience of 0 or
    /// more that Init sets, so the first Level read computes; the two fields are always written
    /// together inside the getter.
    /// </summary>
    private int last_experience_check_cache = -1;
    private int last_level_check_cache = -1;

    // Player Stats
    private int hp;
    /// <summary>
    /// Saved and loaded for the main player; Init gives every other character 100.
    /// </summary>
    public int stamina;
    /// <summary>
    /// When true, the MaxHP getter returns customMaxHP and ignores _maxHP; UpdateMaxHPBasedInStats
    /// also copies customMaxHP into the setter in that case.
    /// </summary>
    public bool useCustomMaxHP = false;
    public int customMaxHP = 0;
    private int _maxHP;
    /// <summary>
    /// The setter always writes _maxHP, even while useCustomMaxHP is on, so turning the flag off
    /// exposes whatever the setter last stored until UpdateMaxHPBasedInStats runs again in the next
    /// FixedUpdate.
    /// </summary>
    public int MaxHP
    {
        get
        {
            if (useCustomMaxHP)
            {
                return customMaxHP;
            }

            return _maxHP;
        }

        set
        {
            _maxHP = value;
        }
    }

    // Stats
    public static int GetQuantityOfFood(SerializableDictionary<string, int> dicOfItems)
    {
        // Sums the counts of every entry whose key appears in GBalancingLibrary.LIST_OF_FOOD.
        // Example: {Raw Fish: 2, Stone: 5} gives 2 when only Raw Fish is in that list; an empty
        // dictionary gives 0.
        int total = 0;
        foreach (KeyValuePair<string, int> kvp in dicOfItems)
        {
            if (GBalancingLibrary.LIST_OF_FOOD.Contains(kvp.Key))
            {
                total += kvp.Value;
            }
        }
        return total;
    }

    /// <summary>
    /// Same sum as GetQuantityOfFood, checked against LIST_OF_WATER.
    /// </summary>
    public static int GetQuantityOfWater(SerializableDictionary<string, int> dicOfItems)
    {
        int total = 0;
        foreach (KeyValuePair<string, int> kvp in dicOfItems)
        {
            if (GBalancingLibrary.LIST_OF_WATER.Contains(kvp.Key))
            {
                total += kvp.Value;
            }
        }
        return total;
    }

    /// <summary>
    /// Uses one unit of the first food entry met while enumerating, which for a dictionary follows
    /// its internal order. A count of 3 is written back as 2; a count of 1 gives q = 0, so the
    /// entry is removed rather than left at zero.
    /// </summary>
    public static void RemoveFirstFoodEncounter(SerializableDictionary<string, int> dicOfItems)
    {
        string food = string.Empty;
        int q = 0;
        foreach (KeyValuePair<string, int> kvp in dicOfItems)
        {
            if (GBalancingLibrary.LIST_OF_FOOD.Contains(kvp.Key))
            {
                food = kvp.Key;
                q = kvp.Value - 1;
                break;
            }
        }

        // q is positive only when a matching entry with more than one unit was found; every other
        // outcome takes the Remove branch.
        if (q > 0)
        {
            dicOfItems[food] = q;
        }
        else
        {
            dicOfItems.Remove(food);
        }
    }

    /// <summary>
    /// Mirror of RemoveFirstFoodEncounter for entries in LIST_OF_WATER, with the same
    /// keep-or-remove rule.
    /// </summary>
    public static void RemoveFirstWaterEncounter(SerializableDictionary<string, int> dicOfItems)
    {
        string water = string.Empty;
        int q = 0;
        foreach (KeyValuePair<string, int> kvp in dicOfItems)
        {
            if (GBalancingLibrary.LIST_OF_WATER.Contains(kvp.Key))
            {
                water = kvp.Key;
                q = kvp.Value - 1;
                break;
            }
        }

        if (q > 0)
        {
            dicOfItems[water] = q;
        }
        else
        {
            dicOfItems.Remove(water);
        }
    }

    /// <summary>
    /// Remaining cooldown in seconds and the value it started from. SetCD writes both, ModifyCD
    /// keeps cd within 0..maxCd, FixedUpdate counts cd down, and IsCD is true while cd is above 0.
    /// </summary>
    private float cd;
    private float maxCd;

    // Player Occupied Position
    private int vPosX, vPosY;
    /// <summary>
    /// Tile coordinates the character occupies. Assigning VPosX or VPosY does not touch
    /// TileManagerScript's occupancy map; RegisterMoveToNewVirtualPos, InitPlayerOccupation and the
    /// PlayerMove branch call UpdatePlayerOccupation alongside the assignment.
    /// </summary>
    public int VPosX
    {
        get
        {
            return vPosX;
        }
        set
        {
            vPosX = value;
        }
    }

    public int VPosY
    {
        get
        {
            return vPosY;
        }
        set
        {
            vPosY = value;
        }
    }

    /// <summary>
    /// Level is derived from this through GBalancingLibrary.CalculateLevel; AddtoExp is the path
    /// that also plays the level-up effect.
    /// </summary>
    public int experience = 0;
    /// <summary>
    /// Incremented at the end of SlayTarget and AssaultAttack, reset by Init, and saved for the
    /// main player.
    /// </summary>
    public int slayedEnemies = 0;

    // Player Logic
    public bool isSpellSystemEnabled = false;
    /// <summary>
    /// Cripple flags are set by Hit, each at most once until Init clears them. For the main player
    /// SavePlayer mirrors them into world-map conditions and LoadPlayer reads them back.
    /// </summary>
    public bool is_cripple_eyes = false;
    public bool is_cripple_body = false;
    public bool is_cripple_legs = false;
    public bool isMainPlayer;
    public bool isEnemyPlayer;
    /// <summary>
    /// Set true when the legs are first crippled in Hit and cleared by Init; this class only writes
    /// it.
    /// </summary>
    public bool crippleTurnPassSwitch = false;
    /// <summary>
    /// Cripple type applied by shots: FireSingleBullet rolls Calculate_WillCripple only while this
    /// is not None. SetFirstAtkModeFromEquippedWeapon and Init reset it to None.
    /// </summary>
    public CrippleType has_cripple_shoot_activated = CrippleType.None;

    /// <summary>
    /// With spellPhase at 0 the handler for spell 15000 in DoSpellSystem takes its case 0, which
    /// sets finishSpell and closes the spell UI and the turn.
    /// </summary>
    public void CancelSpellSystem()
    {
        spellPhase = 0;
    }
    #endregion

    // Powers related
    public bool forceBePartOfEnemiesOnScreen = false;

    #region Level And Speed

    /// <summary>
    /// Empty virtual hook that subclasses can override.
    /// </summary>
    public virtual void OnTouch()
    {
    }

    /// <summary>
    /// Reads Level before and after adding, so a gain that crosses one or more thresholds plays the
    /// camera level-up effect once and refreshes the level label. A negative addExp can lower the
    /// level without any effect.
    /// </summary>
    public void AddtoExp(int addExp)
    {
        int oldLevel = Level;
        experience += addExp;
        int newLevel = Level;

        if (newLevel > oldLevel)
        {
            ScriptCamera.PlayLevelUpEffect();
            RefreshLevelUI();
        }
    }

    /// <summary>
    /// Rotates goRootSlay about Z by the angle from this character to target; SlayTarget and
    /// AssaultAttack call it just before sampling the world positions of arrGOSlayPoses.
    /// </summary>
    private void FaceSlayRootToTarget(Vector2 target)
    {
        float angle = VectorHelper.GetAngle((Vector2)transform.position, target);
        goRootSlay.transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    /// <summary>
    /// Recomputes only when experience differs from the cached value, otherwise returns the cached
    /// level. Direct writes to experience, as in Init and LoadPlayer, are still picked up because
    /// the comparison sees the new value.
    /// </summary>
    public int Level
    {
        get
        {
            if (experience == last_experience_check_cache)
            {
                return last_level_check_cache;
            }

            int level = GBalancingLibrary.CalculateLevel(experience);
            last_experience_check_cache = experience;
            last_level_check_cache = level;
            return level;
        }
    }

    /// <summary>
    /// Static variant that computes from the saved experience in DataManager.playerData without any
    /// cache, so it needs no live instance.
    /// </summary>
    public static int LevelByDataManager
    {
        get
        {
            return GBalancingLibrary.CalculateLevel(DataManager.playerData.experience);
        }
    }

    /// <summary>
    /// Recomputed on each read; movement code scales it with TimeHelper.ConvertToTimedValue before
    /// applying it to the transform.
    /// </summary>
    public float playerSpeedPerFrame
    {
        get
        {
            return GBalancingLibrary.GetPlayerSpeedPerFrame(this);
        }
    }

    public static float playerSpeedPerFrameByDataManager
    {
        get
        {
            return GBalancingLibrary.GetPlayerSpeedPerFrameByDataManager();
        }
    }

    /// <summary>
    /// Turn cost passed to FinishActionTurn by the weapon and melee actions. Punch costs 1; None or
    /// any other unlisted mode throws, so an attack action ending while the mode is None raises
    /// here.
    /// </summary>
    public int GetTurnsToConsumeBasedOnWeaponAttackMode()
    {
        switch (weaponAttackMode)
        {
            case WeaponAttackMode.Single:
                return GBalancingLibrary.REQUIRED_TURNS_FOR_ATKMODE_SINGLE;
            case WeaponAttackMode.Burst:
                return GBalancingLibrary.REQUIRED_TURNS_FOR_ATKMODE_BURST;
            case WeaponAttackMode.FATS:
                return GBalancingLibrary.REQUIRED_TURNS_FOR_ATKMODE_FATS;
            case WeaponAttackMode.Punch:
                return 1;
            default:
                throw new Exception("Weapon attack mode not configured...");
        }
    }

    /// <summary>
    /// Disabling the GameObject runs the same cleanup as Kill: the tile is freed, the character
    /// leaves the on-screen list and its pending turns are removed.
    /// </summary>
    private void OnDisable()
    {
        RemoveStuffForKill();
    }

    /// <summary>
    /// Called at the end of Init, after LoadPlayer may have refilled dicOfItems from a save without
    /// the 0None and zNone entries, so the sort also restores them.
    /// </summary>
    private void SetupPlayerForItems()
    {
        SortListItems();
    }

    #endregion

    #region Base Unity Methods

    /// <summary>
    /// Init sets this true on every spawn.
    /// </summary>
    public bool attackOnTouch;
    /// <summary>
    /// While true, ModifyHP lifts any HP below 70 back to 70, so Hit never reaches its newHp == 0
    /// kill branch.
    /// </summary>
    public bool unkillableEnabled = false;
    /// <summary>
    /// For non-main characters, FixedUpdate pulses the sprite colours through slayableCurve while
    /// this is true and resets them to white once it turns false.
    /// </summary>
    public bool isSlayable = false;
    public AnimationCurve slayableCurve;
    /// <summary>
    /// Drives the slayable pulse; its ParcentComplete is the input to slayableCurve, and it is
    /// rewound to 1 second whenever the colours are reset.
    /// </summary>
    private Timer timerSlayableOpacity = new Timer();
    /// <summary>
    /// Set on the target when SlayTarget or AssaultAttack starts. While true, the target's
    /// FixedUpdate stops after the weapon check and Hit ignores damage; Init clears it.
    /// </summary>
    public bool isBeingSlayed = false;

    public GameObject goRootFishingRod;

    public GameObject goRootWoodCutHitVFX;
    public GameObject goRootPickStoneHitVFX;
    /// <summary>
    /// Spawned in DemonOneTransform Starting; the OnGoing phase waits until this object
    /// deactivates.
    /// </summary>
    private GameObject goDemonTransformFireVFX;
    private Timer timerFinishWoodcut = new Timer();

    /// <summary>
    /// Hits landed in the current slay sequence, compared against
    /// GBalancingLibrary.HITS_TO_DO_IN_SLAY_TARGET.
    /// </summary>
    private int qtySlayedTimes = 0;

    public ScriptGameToast gameToast1;

    /// <summary>
    /// Init resets this to null on every spawn.
    /// </summary>
    public PlayerScript attackTarget;
    /// <summary>
    /// When true, every FixedUpdate calls ModifyHP(10000), which the clamp turns into a refill to
    /// MaxHP.
    /// </summary>
    public bool enableAutoRecoverHP = false;
    /// <summary>
    /// Makes Hit return at once. Spell 15000 sets it on both caster and target during the flight
    /// and clears it on the caster afterwards; Init clears it.
    /// </summary>
    public bool immuneToHits = false;
    public AnimationCurve curveWoodcutHit;

    /// <summary>
    /// When a melee target has this set, DoMeleeHit spawns its punch effect at the target's centre
    /// instead of at a cardinal contact point.
    /// </summary>
    public bool isInteraction;
    public GameObject goRootSlay;
    public GameObject[] arrGOSlayPoses;
    /// <summary>
    /// World positions of arrGOSlayPoses captured when a slay starts, so the pose points stay fixed
    /// while the slayer teleports among them.
    /// </summary>
    private List<Vector2> listSlayVecPoses = new List<Vector2>();

    /// <summary>
    /// Where the slayer stood before the sequence; the Ending branch puts it back there.
    /// </summary>
    public Vector2 slayOriginalPos;

    public ParticleSystem ps_Smoke;

    /// <summary>
    /// Counts consecutive move attempts blocked by an occupied first waypoint; InitPlayerOccupation
    /// resets it to 0.
    /// </summary>
    private int timesStuckFacingOccupiedTile = 0;

    /// <summary>
    /// StepBlood arms both: the first ends the footprint trail after 2 seconds, the second spaces
    /// footprints 0.25 seconds apart.
    /// </summary>
    private Timer timer_StepingBlood_ToDisable = new Timer();
    private Timer timer_StepingBlood_ForNextStep = new Timer();

    private Rigidbody2D rb;
    private SpriteRenderer spriteRenderer;

    // Current Turn
    public TurnAction currentTurnAction = null;

    // Weapon & Attack Related
    private AudioSource audioSource_Guns;
    public AudioSource audioSource_General;
    public AudioClip soundStep;
    public AudioClip soundGun;
    public AudioClip soundMeleeHit;
    public AudioClip soundCriticalHit;
    public AudioClip soundMissileLaunch;
    public AudioClip soundUzi;
    public AudioClip soundThrowGrenade;
    public AudioClip soundSniperShot;
    public AudioClip soundShotgun;
    public AudioClip soundAssaultRifle;
    private Vector2 vectorDeltaToMoveTo;
    /// <summary>
    /// When set by a subclass, Kill plays this clip instead of a random scream.
    /// </summary>
    protected AudioClip customSoundDie;
    public AudioClip soundArrowMiss;

    // Out screen optimization
    protected bool skipUpdateBecauseOutOfScreen = false;
    /// <summary>
    /// True while ApproachNextWaypoint is moving toward a tile; it enables the 2-second snap at the
    /// top of FixedUpdate and blood footprints.
    /// </summary>
    public bool isWalking;
    private bool isShooting = false;
    private GameObject rootBody;

    private bool isSteppingBlood = false;
    private bool steppingBloodSwitch = false;

    /// <summary>
    /// Set after JumpToNearbyWall lands and cleared when JumpToNearbyWalkableTile starts or Init
    /// runs.
    /// </summary>
    public bool isInWallState;
    /// <summary>
    /// Set as the last step of Init and cleared by Kill; FixedUpdate does nothing while it is
    /// false.
    /// </summary>
    public bool IsInited;

    #region JumpToNearbyWalkable
    public GameObject btnGUIClose;
    /// <summary>
    /// World position the jump actions move toward with ApproachPos.
    /// </summary>
    private Vector2 jumpTarget;
    #endregion

    #region Melee Hit
    /// <summary>
    /// Target position captured by ScheduleMeleeHit; DoMeleeHit lunges toward this stored point,
    /// not toward the target's live position.
    /// </summary>
    private Vector2 targetPlayerOriginalPos;
    private Vector2 originalPosBeforeAttackingStart;

    /// <summary>
    /// DoMeleeHit uses timerPunch as a short delay before switching off the walking bob;
    /// DoMeleeHit2 uses all three for its punch rhythm and finish delay.
    /// </summary>
    private Timer timerPunch = new Timer();
    private Timer timerCalcSysUpDownWhilePunching = new Timer();
    private Timer timerEndPunching = new Timer();
    #endregion

    #region Weapon Or Skill Shoot
    /// <summary>
    /// World point set by the fire Schedule methods and read when the action runs, possibly several
    /// steps later.
    /// </summary>
    private Vector2 fireBulletTarget;
    /// <summary>
    /// Target of the pending action. For fishing and woodcutting it is the spot's interactable
    /// rather than a fighter. Melee actions end at once, with their turn cost, when it is null or
    /// inactive.
    /// </summary>
    private PlayerScript targetPlayerScript;

    /// <summary>
    /// Punch effect spawned in DoMeleeHit OnGoing; damage is applied only after it deactivates.
    /// </summary>
    private GameObject effectOnGoing;
    #endregion

    /// <summary>
    /// Init takes the second BoxCollider2D for this and the first for bodyCollider. Melee lunges,
    /// slays and the spell flight make it a trigger so the character can overlap others, and set it
    /// back at the end.
    /// </summary>
    public BoxCollider2D colliderNonTrigger;
    public BoxCollider2D bodyCollider;

    // Weapon animations
    private int weapon_FiredTimes;
    /// <summary>
    /// Burst bookkeeping: ScheduleFireAssaultRifle and ScheduleFireSMG zero weapon_FiredTimes and
    /// set the shot limit and interval that FireBurst reads.
    /// </summary>
    private int weapon_FireTimesMax;
    private float weapon_FireIntervalInSeconds;
    private Timer timer_WeaponFireIntervals = new Timer();

    #region Waypoint related
    /// <summary>
    /// Waypoint currently being walked to. An index of 0, as left by EraseCurrentWaypoint, means
    /// none; ApproachNextWaypoint also treats X and Y both 0 as none.
    /// </summary>
    private Waypoint nextWayPointToMoveTo;
    /// <summary>
    /// Queue of tiles still to walk; the PlayerMove Starting branch takes from the front.
    /// </summary>
    public List<Waypoint> listDesiredWaypointsToMove = new List<Waypoint>();

    // Acquired Targeting
    public CardinalDirections directionHeading;

    /// <summary>
    /// Turned on by TriggerAggro and off when timerAggro ticks. It decides whether enemies pay a
    /// move cooldown and feeds SetCD's free-roam check for the main player.
    /// </summary>
    public bool hasAggro = false;
    /// <summary>
    /// TriggerAggro resets it to PLAYER_AGGRO_TIMER_SECS_OFF; when it ticks in FixedUpdate,
    /// hasAggro turns off.
    /// </summary>
    public Timer timerAggro = new Timer();

    #endregion

    /// <summary>
    /// Found under FlameThrowerSys/Collision in Init and deactivated there; TriggerFlameThrower
    /// positions and rotates its parent and waits for that parent to deactivate.
    /// </summary>
    private FlameThrowerScript flameThrowerScript;

    /// <summary>
    /// Missile, arrow or explosive the current action waits on; the action moves to Ending once it
    /// is null or inactive.
    /// </summary>
    private GameObject projectileOnGoing;
    /// <summary>
    /// Cooldown chosen at fire time and applied by SetCD in the Ending phase.
    /// </summary>
    private float projectileBaseCooldownSeconds;

    // Spell System
    public ScriptPlayerSpellSystem spellSystem;
    /// <summary>
    /// Set when spell 15000 asks for a target; its phase 2 waits until spellSystemPlayerTarget is
    /// filled in.
    /// </summary>
    public bool spellSystemWantsEnemyTarget;
    public PlayerScript spellSystemPlayerTarget;
    /// <summary>
    /// Set when a slay ends; the main player's FixedUpdate clears it when timerSlayerAggroCD ticks.
    /// </summary>
    public bool isSlayingInCD;
    /// <summary>
    /// spellNumDoing holds the recognised spell code; spellPhase is the step within that spell,
    /// kept between steps, with 0 meaning finish.
    /// </summary>
    private int spellNumDoing;
    private int spellPhase;

    // Cardinal Contacts
    public Transform transformCardinalContact_N;
    /// <summary>
    /// Eight child transforms under CardinalContacts, looked up in Start for main and enemy
    /// characters; punch effects use the target's contacts and grenades spawn from this character's
    /// own.
    /// </summary>
    public Transform transformCardinalContact_NE;
    public Transform transformCardinalContact_E;
    public Transform transformCardinalContact_SE;
    public Transform transformCardinalContact_S;
    public Transform transformCardinalContact_SW;
    public Transform transformCardinalContact_W;
    public Transform transformCardinalContact_NW;

    public SpriteRenderer sr_HPBackground;
    /// <summary>
    /// Set by Init and passed along with melee hits and thrown grenades.
    /// </summary>
    public AggroChannel aggroChannel;
    public CalacoAnimModuleScript calacoAnimModuleScript;
    public CalcSysScript calcSys;
    /// <summary>
    /// Tracks whether this character is in ScreenManager.listEnemiesInScreen, as maintained by
    /// CheckIfIsInsideCameraScreen.
    /// </summary>
    public bool isInCamera;

    /// <summary>
    /// Scratch strings shared by every instance for building log lines in Hit; each call overwrites
    /// them.
    /// </summary>
    private static string atker;
    private static string receiver;
    private static string typeAttack;
    private static string msg = string.Empty;

    private Timer timerSlayerAggroCD = new Timer();
    /// <summary>
    /// Restarts on every step of the Starting phase; in Ending it holds non-move actions back until
    /// it has ticked once.
    /// </summary>
    private Timer timerBeforeEndTurnAction = new Timer();
    /// <summary>
    /// One timer per character; PlayerMove resets it to 2 seconds per step, and when it ticks
    /// during walking the character snaps to its tile.
    /// </summary>
    private Timer timerTimeSpentInSameVirtualPos = new Timer();

    /// <summary>
    /// Muzzle transforms keyed wep_calcsys_1 upward, filled in Start;
    /// GetEquippedWeaponBulletStartPosition finds the equipped weapon's key here.
    /// </summary>
    public Dictionary<string, Transform> dicRootGunPoses = new Dictionary<string, Transform>();
    /// <summary>
    /// Inventory of item name to count. SortListItems keeps it in ordinal key order and brackets it
    /// with the 0None and zNone entries.
    /// </summary>
    public Utilities.FastList<int, string> dicOfItems = new Utilities.FastList<int, string>();

    /// <summary>
    /// Only main and enemy characters look up their contact points and gun poses. Start reads
    /// isMainPlayer and isEnemyPlayer as they stand when Unity calls it; Init assigns them from the
    /// tag.
    /// </summary>
    public void Start()
    {
        // If it is main player or enemy, then we do more calculations on init..for now
        if (!isMainPlayer && !isEnemyPlayer)
        {
            return;
        }

        // Components Setup Per Player
        transformCardinalContact_N = transform.Find("CardinalContacts").Find("Top");
        transformCardinalContact_NE = transform.Find("CardinalContacts").Find("TopRight");
        transformCardinalContact_E = transform.Find("CardinalContacts").Find("Right");
        transformCardinalContact_SE = transform.Find("CardinalContacts").Find("BottomRight");
        transformCardinalContact_S = transform.Find("CardinalContacts").Find("Bottom");
        transformCardinalContact_SW = transform.Find("CardinalContacts").Find("BottomLeft");
        transformCardinalContact_W = transform.Find("CardinalContacts").Find("Left");
        transformCardinalContact_NW = transform.Find("CardinalContacts").Find("TopLeft");

        // Cleared first so a repeated Start does not hit a duplicate key, which Dictionary.Add
        // would throw on.
        dicRootGunPoses.Clear();
        // Keys run from wep_calcsys_1 to wep_calcsys_N, N being the balancing constant; a missing
        // child under RootBody/RootGun is stored as a null transform.
        for (int i = 1; i <= GBalancingLibrary.QTY_OF_WEAPONS_ON_CALC_SYS_FOR_PLAYER_POS_GUN_START_CACHE_FOREACH; i++)
        {
            string nameOfGun = "wep_calcsys_" + i;
            Transform gunPos = transform.Find("RootBody").Find("RootGun").Find(nameOfGun);
            dicRootGunPoses.Add(nameOfGun, gunPos);
        }
    }

    public CalcSysScript CalcSys
    {
        get { return calcSys; }
    }
    #endregion

    #region Player Getters And Setters

    /// <summary>
    /// Clamps to 0..MaxHP. Example with MaxHP 120: 150 stores 120 and -5 stores 0.
    /// </summary>
    public void SetCurrentHP(int hp)
    {
        this.hp = Mathf.Clamp(hp, 0, GetMaxHP());
    }

    public int GetHP()
    {
        return hp;
    }

    /// <summary>
    /// Fraction of health left, e.g. 30 of 120 gives 0.25. A MaxHP of 0 makes the float division
    /// give NaN or infinity.
    /// </summary>
    public float GetParcHealthLeft()
    {
        return (float)hp / MaxHP;
    }

    /// <summary>
    /// Adds and clamps in one step; unlike ModifyHP it does not apply the unkillableEnabled floor.
    /// </summary>
    public void AddHP(int hp)
    {
        this.hp = Mathf.Clamp(this.hp + hp, 0, GetMaxHP());
    }

    public int GetMaxHP()
    {
        return this.MaxHP;
    }

    /// <summary>
    /// True while a cooldown is running. FixedUpdate's non-main branch rechecks screen range only
    /// when GetCD() is exactly 0.
    /// </summary>
    public bool IsCD
    {
        get
        {
            return GetCD() > 0;
        }
    }

    public float GetCD()
    {
        return cd;
    }

    public float GetMaxCD()
    {
        return maxCd;
    }
    #endregion

    #region Utils Player Perform Methods
    // Hp Modifications

    protected void ModifyHP(int hpMod)
    {
        // Clamps to 0..MaxHP, then with unkillableEnabled lifts anything below 70 to 70. Example:
        // HP 80 and hpMod -50 give 30, raised to 70. Hit, auto recover and AddAndWearDarianSet
        // change HP through here.
        hp += hpMod;
        if (hp < 0)
        {
            hp = 0;
        }
        else if (hp > MaxHP)
        {
            hp = MaxHP;
        }
        if(unkillableEnabled)
        {
            if(hp < 70)
            {
                hp = 70;
            }
        }
    }

    /// <summary>
    /// Example: cd 0.1 with maxCd 1 and cdMod -0.25 gives 0; cd 0.9 with +0.5 gives 1. FixedUpdate
    /// passes -Time.deltaTime.
    /// </summary>
    protected void ModifyCD(float cdMod)
    {
        cd += cdMod;
        if(cd < 0)
        {
            cd = 0;
        }
        else  if(cd > maxCd)
        {
            cd = maxCd;
        }
    }

    /// <summary>
    /// Normally sets cd and maxCd to the argument. The exception is the main player when the
    /// on-screen list holds one entry or no entry has aggro; Init adds the main player to that
    /// list, so a count of 1 means it is alone.
    /// </summary>
    public void SetCD(float cd)
    {
        // If there are 0 agressive enemies and player has scheduled a turn, lets optimize
        // that turn from moving to something else

        // Count enemies in screen that have aggro
        int qtyOfEnemiesWithAggroInScreen = 0;
        foreach(PlayerScript ps in ScreenManager.listEnemiesInScreen)
        {
            if(ps.hasAggro)
            {
                qtyOfEnemiesWithAggroInScreen++;
            }
        }

        if(isMainPlayer)
        {
            // Free-roam case: a move keeps the current cooldown, the listed attacks get the fixed
            // short cooldown, and any other action or no action returns with cd unchanged; the
            // argument is not applied here.
            if(ScreenManager.listEnemiesInScreen.Count == 1 || qtyOfEnemiesWithAggroInScreen == 0)
            {
                if(currentTurnAction != null )
                {
                    switch (currentTurnAction.actionName)
                    {
                        case ActionName.PlayerMove:
                            // Leave CD unchanged for this case
                            return;
                        case ActionName.FireOneShot:
                        case ActionName.DoMeleeHit:
                        case ActionName.FireBurst:
                        case ActionName.FireMissile:
                        case ActionName.TriggerFlameThrower:
                        case ActionName.FireArrow:
                        case ActionName.ThrowExplosiveObject:
                        case ActionName.DoMeleeHit2:
                            // maxCd is set with cd, so ModifyCD does not clamp it to an older maximum.
                            this.cd = GBalancingLibrary.SECS_CD_WHEN_ACTION_GUNS_NOBODY_AT_SCREEN;
                            this.maxCd = GBalancingLibrary.SECS_CD_WHEN_ACTION_GUNS_NOBODY_AT_SCREEN;
                            break;
                    }
                }

                return;
            }
        }

        // Normal case: the argument also becomes maxCd, which ModifyCD clamps against.
        this.cd = cd;
        this.maxCd = cd;
    }

    /// <summary>
    /// Frees the tile at the current VPosX and VPosY in the occupancy map.
    /// </summary>
    private void RemovePlayerOccupation()
    {
        TileManagerScript.RemovePlayerOccupation(VPosX, VPosY);
    }

    /// <summary>
    /// Derives the tile from the current transform position and moves occupancy from the old VPos
    /// to it. Init sets VPos to the spawn tile and places the transform there first, so old and new
    /// normally match.
    /// </summary>
    private void InitPlayerOccupation()
    {

        // Update private fields: X and Y directly without RegisterMove
        int x, y;

        TileManagerScript.ConvertWorldSpaceToVirtualPos(transform.position.x, transform.position.y, out x, out y);
        TileManagerScript.UpdatePlayerOccupation(this, VPosX, VPosY, x, y);
        VPosX = x;
        VPosY = y;

        timesStuckFacingOccupiedTile = 0;
    }

    /// <summary>
    /// Returns the target's contact point on the side facing the attacker: heading North means the
    /// attacker is below the target, so the target's South contact is used. An unlisted direction
    /// gives the zero vector.
    /// </summary>
    private Vector3 GetEnemyCardinalPointInverse(PlayerScript targetPlayerScript, CardinalDirections cardinalDir)
    {
        Vector3 cardinalPoint = new Vector3();

        switch (cardinalDir)
        {
            case CardinalDirections.North:
                cardinalPoint = targetPlayerScript.transformCardinalContact_S.position;
                break;
            case CardinalDirections.NorthEast:
                cardinalPoint = targetPlayerScript.transformCardinalContact_SW.position;
                break;
            case CardinalDirections.East:
                cardinalPoint = targetPlayerScript.transformCardinalContact_W.position;
                break;
            case CardinalDirections.SouthEast:
                cardinalPoint = targetPlayerScript.transformCardinalContact_NW.position;
                break;
            case CardinalDirections.South:
                cardinalPoint = targetPlayerScript.transformCardinalContact_N.position;
                break;
            case CardinalDirections.SouthWest:
                cardinalPoint = targetPlayerScript.transformCardinalContact_NE.position;
                break;
            case CardinalDirections.West:
                cardinalPoint = targetPlayerScript.transformCardinalContact_E.position;
                break;
            case CardinalDirections.NorthWest:
                cardinalPoint = targetPlayerScript.transformCardinalContact_SE.position;
                break;
        }

        return cardinalPoint;
    }

    /// <summary>
    /// Returns this character's own contact point in the given direction; ThrowGrenade uses it as
    /// the spawn point.
    /// </summary>
    private Vector3 GetCardinalPoint(CardinalDirections cardinalDir)
    {
        Vector3 cardinalPoint = new Vector3();

        switch(cardinalDir)
        {
        case CardinalDirections.North:
                cardinalPoint = transformCardinalContact_N.position;
        break;
        case CardinalDirections.NorthEast:
            cardinalPoint = transformCardinalContact_NE.position;
        break;
        case CardinalDirections.East:
            cardinalPoint = transformCardinalContact_E.position;
        break;
        case CardinalDirections.SouthEast:
            cardinalPoint = transformCardinalContact_SE.position;
        break;
        case CardinalDirections.South:
            cardinalPoint = transformCardinalContact_S.position;
        break;
        case CardinalDirections.SouthWest:
            cardinalPoint = transformCardinalContact_SW.position;
        break;
        case CardinalDirections.West:
            cardinalPoint = transformCardinalContact_W.position;
        break;
        case CardinalDirections.NorthWest:
            cardinalPoint = transformCardinalContact_NW.position;
        break;
        }

        return cardinalPoint;
    }

    /// <summary>
    /// Recomputes max HP from stats, or takes customMaxHP, and lowers current HP when it now
    /// exceeds the cap; it never raises HP. Example: HP 100 with a new max of 80 gives HP 80. It
    /// runs every FixedUpdate, so unequipping an HP item trims HP on the next step.
    /// </summary>
    private void UpdateMaxHPBasedInStats()
    {
        int val = 0;
        if(useCustomMaxHP)
        {
            val = customMaxHP;
        }
        else
        {
            val = GBalancingLibrary.CalculateMaxHP(this);
        }

        if(val < hp)
        {
            hp = val;
        }

        MaxHP = val;
    }

    /// <summary>
    /// Only non-main characters show a level label, coloured against the main player's level: red
    /// when higher, green when lower, yellow when equal. The text is assigned only when it changes.
    /// </summary>
    private void RefreshLevelUI()
    {
        int level = Level;

        if (!isMainPlayer)
        {
            string newText = string.Format(@"L: {0}", level);
            if (txtUILevel.text != newText)
            {
                txtUILevel.text = newText;
            }

            Color c = new Color();
            if(level > GameManagerScript._inst._MainPlayer.Level)
            {
                c = Color.red;
            }
            else if(level < GameManagerScript._inst._MainPlayer.Level)
            {
                c = Color.green;
            }
            else if(level == GameManagerScript._inst._MainPlayer.Level)
            {
                c = Color.yellow;
            }
            txtUILevel.color = c;
        }
    }


    /// <summary>
    /// Per-step driver. Order: walking snap, weapon check, slay freeze, aggro decay, walk bob
    /// speed, role updates, the current action's phase handler, cooldown countdown, blood steps,
    /// then max HP refresh. Several action branches return early, which skips everything after the
    /// switch, cooldown countdown included, for that step.
    /// </summary>
    public void FixedUpdate()
    {
        if(!IsInited)
        {
            return;
        }

        // The snap also ends the current action, so the PlayerMove Ending branch runs on a later
        // step.
        if(isWalking)
        {
            if(timerTimeSpentInSameVirtualPos.Update())
            {
                Vector2 v = TileManagerScript.ConvertVirtualPosToWorldSpaceV2(VPosX, vPosY);
                transform.position = new Vector3(v.x, v.y, transform.position.z);
                isWalking = false;

                currentTurnAction.SetEndPhase();
            }
        }

        // Validation

        string itemId = GetEquippedItem(CalcSysBodyType.Weapon);
        // Drops the weapon from its slot once its inventory count reaches 0, for example after the
        // last round is used through RemoveSingleItem.
        if(itemId != null)
        {
            int qtyWeapon = GetItemCount(itemId);
            if(qtyWeapon == 0)
            {
                UnequipItem(itemId);
            }
        }

        // End Validation

        if (isBeingSlayed)
        {
            // A character being slayed stops here each step, so its cooldown, aggro and action
            // freeze while the slayer's action drives the sequence to Kill.
            return;
        }

        if(hasAggro)
        {
            if(timerAggro.Update())
            {
                hasAggro = false;
            }
        }

        float pos2X;
        float pos2Y;
        TileManagerScript.ConvertVirtualPosToWorldSpace(nextWayPointToMoveTo.X, nextWayPointToMoveTo.Y, out pos2X, out pos2Y);

        skipUpdateBecauseOutOfScreen = false;

        // Update per frame player speed for animation settings

        float normalSpeed = 0.08f;
        // Scales the walk bob interval inversely with speed: multiplier = speed / (minimum speed ×
        // 10). Example: a speed 20 times the minimum gives multiplier 2 and SecondsToTick 0.08 / 2
        // = 0.04.
        float currentPlayerSpeed = GBalancingLibrary.GetPlayerSpeedPerFrame(this);
        float multiplier = currentPlayerSpeed / (GBalancingLibrary.GetMinimumPossibleSpeedPerFrame() * 10);

        calcSys.timerEffectStepUpDown.SecondsToTick = normalSpeed / multiplier;
        // End Update per frame player speed

        if (isMainPlayer)
        {
            if(isSlayingInCD)
            {
                if (timerSlayerAggroCD.Update())
                {
                    isSlayingInCD = false;
                }
            }

            spellSystem.ManualUpdate();

            // When the slot dictionary has no weapon but the weapon body part is still shown, the
            // sprite slot is emptied.
            if (IsEquipmentSlotOccupied(CalcSysBodyType.Weapon) == false && CalcSys.IsBodyPartEnabled(CalcSysBodyType.Weapon))
            {
                // UnEquip On Product Consumed
                CalcSys.SetBodyTypeEmptyAndRefresh(CalcSysBodyType.Weapon);
            }
        }
        else
        {
            // Non-main characters pulse while slayable. The reset branch only runs while the face
            // colour's green channel is not 1, so after isSlayable turns off it runs once and
            // rewinds the pulse timer.
            if(isSlayable)
            {
                timerSlayableOpacity.Update();
                float parc = slayableCurve.Evaluate(timerSlayableOpacity.ParcentComplete);
                CalcSys.SR_Face.color = new Color(parc, parc, parc, 1);
                CalcSys.SR_Accesory.color = new Color(parc, parc, parc, 1);
                CalcSys.SR_Body.color = new Color(parc, parc, parc, 1);
                CalcSys.SR_Helmet.color = new Color(parc, parc, parc, 1);
                CalcSys.SR_Legs.color = new Color(parc, parc, parc, 1);
                CalcSys.SR_Weapon.color = new Color(parc, parc, parc, 1);
            }
            else
            {
                if(CalcSys.SR_Face.color.g != 1)
                {
                    CalcSys.SR_Face.color = new Color(1f, 1f, 1f, 1);
                    CalcSys.SR_Accesory.color = new Color(1f, 1f, 1f, 1);
                    CalcSys.SR_Body.color = new Color(1f, 1f, 1f, 1);
                    CalcSys.SR_Helmet.color = new Color(1f, 1f, 1f, 1);
                    CalcSys.SR_Legs.color = new Color(1f, 1f, 1f, 1);
                    CalcSys.SR_Weapon.color = new Color(1f, 1f, 1f, 1);
                    timerSlayableOpacity.Reset(1f);
                }
            }

            // Screen range is rechecked only while the character has no cooldown.
            if(GetCD() == 0)
            {
                if(!isMainPlayer)
                {
                    CheckIfIsInsideCameraScreen();
                }
            }
        }

        // Common behaviours
        if (currentTurnAction != null)
        {
            // Because this restarts on every Starting step, the end delay counts from when the
            // action left Starting.
            if(currentTurnAction.actionPhase == ActionPhase.Starting)
            {
                timerBeforeEndTurnAction.Reset(GBalancingLibrary.PLAYER_ACTIONTURN_END_DELAY_SECONDS);
            }
            else if(currentTurnAction.actionPhase == ActionPhase.Ending)
            {
                // With other characters on screen, non-move actions hold in Ending until
                // timerBeforeEndTurnAction has ticked once, which delays the hand-off by
                // PLAYER_ACTIONTURN_END_DELAY_SECONDS; the return also skips the cooldown
                // countdown on those steps.
                if(ScreenManager.listEnemiesInScreen.Count > 1)
                {
                    if(currentTurnAction.actionName != ActionName.PlayerMove)
                    {
                        if (!timerBeforeEndTurnAction.hasTickedOnce && !timerBeforeEndTurnAction.Update())
                        {
                            return;
                        }
                    }
                }
            }

            // Any offensive action, including slays and the wall jump, gives this character aggro
            // if it had none; moves do not.
            if(!hasAggro)
            {
                switch (currentTurnAction.actionName)
                {
                    case ActionName.FireOneShot:
                    case ActionName.DoMeleeHit:
                    case ActionName.FireBurst:
                    case ActionName.FireMissile:
                    case ActionName.TriggerFlameThrower:
                    case ActionName.FireArrow:
                    case ActionName.ThrowExplosiveObject:
                    case ActionName.SlayTarget:
                    case ActionName.JumpToNearbyWall:
                    case ActionName.DoMeleeHit2:
                        TriggerAggro();
                        break;
                    case ActionName.PlayerMove:
                        break;
                }
            }

            // Each case runs one step of its action's phase; phases are advanced with
            // SetOnGoingPhase or SetEndPhase, or by assigning actionPhase directly.
            switch (currentTurnAction.actionName)
            {
                #region PlayerMove
                // One PlayerMove action can walk several tiles: each time the current waypoint is
                // reached and erased, this Starting branch runs again and claims the next.
                // ApproachNextWaypoint clears the rest of the queue when another character is on
                // screen, which limits the action to one tile.
                case ActionName.PlayerMove:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            // Nothing queued and no waypoint in progress: end the move.
                            if(listDesiredWaypointsToMove.Count == 0 && nextWayPointToMoveTo.index == 0)
                            {
                                currentTurnAction.SetEndPhase();
                                return;
                            }

                            // Index 0 means no waypoint is being walked, so the next tile is
                            // claimed before moving.
                            if(nextWayPointToMoveTo.index == 0)
                            {
                                // Blocked tile: the move ends. Four blocked attempts in a row
                                // raise the counter to 4, and the fifth finds it above 3 and
                                // clears the whole path.
                                if (TileManagerScript.IsVPosOccupiedByPlayer(listDesiredWaypointsToMove[0].X, listDesiredWaypointsToMove[0].Y))
                                {
                                    isWalking = false;
                                    currentTurnAction.SetEndPhase();

                                    if(timesStuckFacingOccupiedTile > 3)
                                    {
                                        timesStuckFacingOccupiedTile = 0;
                                        listDesiredWaypointsToMove.Clear();
                                    }
                                    else
                                    {
                                        timesStuckFacingOccupiedTile++;
                                    }
                                }
                                else
                                {
                                    // Occupancy moves to the next tile before the walk begins, so
                                    // others see that tile as taken for the whole step.
                                    TileManagerScript.UpdatePlayerOccupation(this, VPosX, VPosY,
                                    listDesiredWaypointsToMove[0].X, listDesiredWaypointsToMove[0].Y);

                                    VPosX = listDesiredWaypointsToMove[0].X;
                                    VPosY = listDesiredWaypointsToMove[0].Y;

                                    timerTimeSpentInSameVirtualPos.Reset(2f);

                                    nextWayPointToMoveTo = listDesiredWaypointsToMove[0];
                                    listDesiredWaypointsToMove.RemoveAt(0);

                                    float fromPosX = transform.position.x;
                                    float fromPosY = transform.position.y;

                                    float toPosX;
                                    float toPosY;
                                    TileManagerScript.ConvertVirtualPosToWorldSpace(nextWayPointToMoveTo.X, nextWayPointToMoveTo.Y, out toPosX, out toPosY);

                                    Vector2 fromPos = new Vector2(fromPosX, fromPosY);
                                    Vector2 toPos = new Vector2(toPosX, toPosY);

                                    vectorDeltaToMoveTo = (toPos - fromPos).normalized;
                                }
                            }
                            else
                            {
                                // Walks toward the claimed tile; the phase stays Starting
                                // throughout the walk.
                                ApproachNextWaypoint();
                            }

                            break;
                        case ActionPhase.OnGoing:

                            break;
                        case ActionPhase.Ending:
                            // Turn cost: the main player alone on screen takes no turn and no move
                            // cooldown, and with others present takes 1 turn and the move
                            // cooldown. Enemies take the move cooldown only while they have aggro.
                            int turnsTaken = 1;

                            if(isMainPlayer)
                            {
                                if (ScreenManager.listEnemiesInScreen.Count > 1)
                                {
                                    float cd = GBalancingLibrary.GetCooldown(this, GAttackType.Move);
                                    SetCD(cd);
                                }
                                else
                                {
                                    turnsTaken = 0;
                                }
                            }
                            else if(isEnemyPlayer)
                            {
                                if(hasAggro)
                                {
                                    float cd = GBalancingLibrary.GetCooldown(this, GAttackType.Move);
                                    SetCD(cd);
                                }
                            }

                            // If the action was scheduled while the character was alone but others
                            // are on screen now, its turns are removed rather than finished.
                            if(qtyOfPlayersOnScreenWhenActionScheduled == 1 &&  ScreenManager.listEnemiesInScreen.Count > 1)
                            {
                                TurnsManagerScript.RemoveTurnsIfAny(this);
                            }
                            else
                            {
                                TurnsManagerScript.FinishActionTurn(currentTurnAction, turnsTaken);
                            }

                            currentTurnAction = null;

                            isWalking = false;

                            // VPos is reset from the transform position without changing the
                            // occupancy map.
                            Vector2 virtualPos = TileManagerScript.ConvertGameObjectToVirtualPos(gameObject);
                            VPosX = (int)virtualPos.x; 
                            VPosY = (int)virtualPos.y;

                            break;
                    }
                    break;
                #endregion
                #region FireOneShot
                // Fires in the Starting step and assigns Ending directly, skipping OnGoing; the
                // next step applies the cooldown and finishes the turn with the mode's turn cost.
                case ActionName.FireOneShot:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            string itemWepId = GetEquippedItem(CalcSysBodyType.Weapon);
                            GItemInfo wepInfo = GClassLibrary.GetItemInfo(itemWepId);

                            // The muzzle flash plays even when the shot misses; the sound depends
                            // on the weapon type, and unlisted types play none.
                            Do_VFX_Pistol();

                            switch (wepInfo.weaponType)
                            {
                                case GWeaponType.Pistol:
                                    Do_SFX_Pistol();
                                    break;
                                case GWeaponType.SniperRifle:
                                    Do_SFX_SniperShot();
                                    break;
                                case GWeaponType.Shotgun:
                                    Do_SFX_Shotgun();
                                    break;
                                case GWeaponType.SMG:
                                    Do_SFX_Uzi();
                                    break;
                                case GWeaponType.AssaultRifle:
                                    Do_SFX_AssaultRifle();
                                    break;
                            }

                            // Cooldown is chosen now and applied in the Ending step.
                            projectileBaseCooldownSeconds = GBalancingLibrary.GetCooldown(this, GAttackType.SingleBullet);

                            FireSingleBullet(fireBulletTarget, targetPlayerScript);

                            currentTurnAction.actionPhase = ActionPhase.Ending;
                            isShooting = true;
                            break;
                        case ActionPhase.OnGoing:
                            break;
                        case ActionPhase.Ending:

                            SetCD(projectileBaseCooldownSeconds);
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;
                #endregion
                #region FireBurst
                // Fires one bullet on each tick of timer_WeaponFireIntervals until
                // weapon_FireTimesMax shots or an ammo count of 0. Example: a limit of 6 with 4
                // rounds left stops after the fourth hit, because misses return before the round
                // is removed.
                case ActionName.FireBurst:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            // ScheduleFireAssaultRifle or ScheduleFireSMG must already have set
                            // the interval and limit and zeroed weapon_FiredTimes.
                            timer_WeaponFireIntervals.ResetStartWithTick(weapon_FireIntervalInSeconds);

                            currentTurnAction.actionPhase = ActionPhase.OnGoing;
                            isShooting = true;

                            break;
                        case ActionPhase.OnGoing:

                            if (timer_WeaponFireIntervals.Update())
                            {
                                string itemWepId = GetEquippedItem(CalcSysBodyType.Weapon);
                                GItemInfo wepInfo = GClassLibrary.GetItemInfo(itemWepId);

                                Do_VFX_Pistol();

                                switch (wepInfo.weaponType)
                                {
                                    case GWeaponType.AssaultRifle:
                                        Do_SFX_AssaultRifle();
                                        break;
                                    case GWeaponType.SMG:
                                        Do_SFX_Uzi();
                                        break;
                                }

                                projectileBaseCooldownSeconds = GBalancingLibrary.GetCooldown(this, GAttackType.MultipleBullet);

                                FireSingleBullet(fireBulletTarget, targetPlayerScript);

                                // FireSingleBullet removes a round only on a hit, so the count can
                                // stay the same after a miss.
                                int qtyItem = GetItemCount(itemWepId);

                                bool finishBecauseOfWeaponDepletion = qtyItem == 0;
                                if (finishBecauseOfWeaponDepletion)
                                {
                                    currentTurnAction.actionPhase = ActionPhase.Ending;
                                    return;
                                }

                                weapon_FiredTimes++;

                                if (finishBecauseOfWeaponDepletion || weapon_FiredTimes >= weapon_FireTimesMax)
                                {
                                    currentTurnAction.actionPhase = ActionPhase.Ending;
                                }
                            }

                            break;
                        case ActionPhase.Ending:
                            SetCD(projectileBaseCooldownSeconds);
                            currentTurnAction.SetEndPhase();
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;
                #endregion
                #region DoMeleeHit
                // Enemy melee: lunge toward the target's stored position, punch, wait for the
                // punch effect, then apply damage. A missing or inactive target ends the action at
                // once with its turn cost.
                case ActionName.DoMeleeHit:
                    if (targetPlayerScript == null)
                    {
                        currentTurnAction.SetEndPhase();
                        TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                        currentTurnAction = null;
                        return;
                    }

                    if (!targetPlayerScript.gameObject.activeSelf)
                    {
                        currentTurnAction.SetEndPhase();
                        TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                        currentTurnAction = null;
                        return;
                    }

                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            // statusCode 0 marks the first Starting step: arm the short timer,
                            // make the collider a trigger so the attacker can overlap the target,
                            // and remember the start position.
                            if (currentTurnAction.statusCode == 0)
                            {
                                timerPunch.Reset(0.05f);
                                currentTurnAction.statusCode = 1;
                                colliderNonTrigger.isTrigger = true;
                                originalPosBeforeAttackingStart = transform.position;
                            }

                            if (timerPunch.Update())
                            {
                                CalcSys.SwitchUpDownWalkingEffect(false);
                            }

                            // Freezes body animation and, for the main player, camera following
                            // while lunging; Ending restores both.
                            CalcSys.disableUpdate = true;
                            
                            if (isMainPlayer)
                            {
                                ScriptCamera.updatePosToMainPlayer = false;
                            }

                            isShooting = true;

                            FaceToTarget(targetPlayerScript.transform.position);

                            // Check if is in punch range
                            // If yes, then punch action should start

                            float disTargetFactor = 0.1944f;
                            // The gap is the larger of the X and Y distances. The punch lands when
                            // it is at most 0.1944 or above 0.324, and the attacker snaps back to
                            // its own tile centre; between those it steps closer. Example: 0.15 or
                            // 0.4 punches, 0.25 keeps moving.
                            float playerX = transform.position.x;
                            float playerY = transform.position.y;

                            float playerTargetX = targetPlayerScript.transform.position.x;
                            float playerTargetY = targetPlayerScript.transform.position.y;

                            float distX = 0;
                            float distY = 0;

                            distX = Vector2.Distance(new Vector2(playerX, 0f), new Vector2(playerTargetX, 0f));
                            distY = Vector2.Distance(new Vector2(0f, playerY), new Vector2(0f, playerTargetY));

                            float distTile = distX > distY ? distX : distY;

                            float distTileAbs = Mathf.Abs(distTile);

                            if (distTileAbs <= disTargetFactor || distTileAbs > 0.324f)
                            {
                                PlayMeleeHitSound();

                                currentTurnAction.SetOnGoingPhase();

                                // Reseteamos posiciones
                                Vector2 posFixed = TileManagerScript.ConvertVirtualPosToWorldSpace(VPosX, VPosY);
                                transform.position = new Vector3(posFixed.x, posFixed.y, transform.position.z);
                            }
                            else
                            {
                                // Move towards target
                                Vector2 to = targetPlayerOriginalPos;
                                Vector2 from = transform.position;

                                Vector2 moveDir = to - from;
                                moveDir.Normalize();

                                // Step length is the timed speed times
                                // MELEE_ATTACK_SPEED_MULTIPLIER.
                                moveDir = moveDir * TimeHelper.ConvertToTimedValue(playerSpeedPerFrame) * GBalancingLibrary.MELEE_ATTACK_SPEED_MULTIPLIER;

                                CardinalDirections distCardinal = VectorHelper.CalculateDirection(from, to);

                                directionHeading = distCardinal;

                                transform.position += new Vector3(moveDir.x, moveDir.y, 0);
                            }

                            break;
                        case ActionPhase.OnGoing:

                            // Lasts one step: spawns the punch effect at the contact point facing
                            // the attacker, then moves to Ending.
                            CalcSys.SetMoveGroupUp();

                            Vector3 cardinalPoint = new Vector3();
                            if(targetPlayerScript.isInteraction)
                            {
                                cardinalPoint = targetPlayerScript.transform.position;
                            }
                            else
                            {
                                cardinalPoint = GetEnemyCardinalPointInverse(targetPlayerScript, directionHeading);
                            }
                            
                            effectOnGoing = GameManagerScript._inst.SpawnEffectsPunchHit(cardinalPoint.x, cardinalPoint.y);

                            currentTurnAction.SetEndPhase();
                            isShooting = false;
                            break;
                        case ActionPhase.Ending:

                            // Ending restores animation and camera on every step, then waits for
                            // the punch effect to deactivate before dealing damage and finishing.
                            CalcSys.disableUpdate = false;
                            if (isMainPlayer)
                            {
                                ScriptCamera.updatePosToMainPlayer = true;
                            }

                            if (!effectOnGoing.gameObject.activeSelf)
                            {
                                // Meele hit when hitting a target

                                float cd = GBalancingLibrary.GetCooldown(this, GAttackType.Melee);
                                SetCD(cd);


                                bool isCriticalHit;
                                // The critical flag from the calculation is replaced with false
                                // before Hit, so this path always passes a non-critical hit.
                                int finalAttack = GBalancingLibrary.CalculateMeleeFinalAttack(this, targetPlayerScript, true, out isCriticalHit);
                                isCriticalHit = false;

                                targetPlayerScript.Hit(finalAttack, GAttackType.Melee, isMainPlayer, this.aggroChannel,
                                    base.gameObject.transform.position,
                                    isCriticalHit, weaponAttackMode, false, CrippleType.None, Color.red, Color.white, true);

                                TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                                currentTurnAction = null;
                                effectOnGoing = null;
                                targetPlayerScript = null;


                                colliderNonTrigger.isTrigger = false;
                            }

                            break;
                    }
                    break;
                #endregion

                #region DoMeleeHit2
                // Main-player melee with no lunge. Starting drops into OnGoing in the same step;
                // each tick of timerPunch spawns a hitting effect from attacker to target, and
                // once it has ticked more than three times, timerEndPunching must tick before
                // Ending applies damage in that same step.
                case ActionName.DoMeleeHit2:
                    if (targetPlayerScript == null)
                    {
                        currentTurnAction.SetEndPhase();
                        TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                        currentTurnAction = null;
                        return;
                    }

                    if (!targetPlayerScript.gameObject.activeSelf)
                    {
                        currentTurnAction.SetEndPhase();
                        TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                        currentTurnAction = null;
                        return;
                    }

                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            CalcSys.disableUpdate = true;

                            CalcSys.SetMoveGroupDown(false);

                            isShooting = true;

                            FaceToTarget(targetPlayerScript.transform.position);

                            timerPunch.Reset(0.2f);
                            timerEndPunching.Reset(0.25f);
                            timerCalcSysUpDownWhilePunching.Reset(0.1f);
                            currentTurnAction.SetOnGoingPhase();
                            goto case ActionPhase.OnGoing;
                        case ActionPhase.OnGoing:

                            if (timerPunch.TimesTicked > 3)
                            {
                                if (timerEndPunching.Update())
                                {
                                    isShooting = false;
                                    currentTurnAction.SetEndPhase();
                                    goto case ActionPhase.Ending;
                                }
                            }
                            else if (timerPunch.Update())
                            {
                                ScriptHittingEffect he = ScriptHittingEffect.Spawn();
                                Vector3 fromPos = transform.position;
                                Vector3 targetPos = targetPlayerScript.transform.position;

                                he.Init(fromPos.x, fromPos.y, targetPos.x, targetPos.y, 0.02f);
                            }

                            break;

                        case ActionPhase.Ending:
                            CalcSys.disableUpdate = false;

                            float cd = GBalancingLibrary.GetCooldown(this, GAttackType.Melee);
                            SetCD(cd);


                            bool isCriticalHit;
                            int finalAttack = GBalancingLibrary.CalculateMeleeFinalAttack(this, targetPlayerScript, true, out isCriticalHit);
                            isCriticalHit = false;

                            targetPlayerScript.Hit(finalAttack, GAttackType.Melee, isMainPlayer, this.aggroChannel,
                                base.gameObject.transform.position,
                                isCriticalHit, weaponAttackMode, false, CrippleType.None, Color.red, Color.white, true);

                            
                            CalcSys.SetMoveGroupUp();

                            TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                            currentTurnAction = null;
                            targetPlayerScript = null;

                            break;
                    }
                    break;
                #endregion

                // Fires at Starting, then waits in OnGoing until the missile is gone or inactive;
                // Ending applies the MultipleBullet cooldown chosen at fire time.
                case ActionName.FireMissile:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            projectileBaseCooldownSeconds = GBalancingLibrary.GetCooldown(this, GAttackType.MultipleBullet);
                            
                            FireSingleMissile(fireBulletTarget, targetPlayerScript);

                            currentTurnAction.actionPhase = ActionPhase.OnGoing;
                            isShooting = true;
                            break;
                        case ActionPhase.OnGoing:

                            if (projectileOnGoing != null)
                            {
                                if (projectileOnGoing.activeSelf != false)
                                {
                                    break;
                                }
                            }

                            projectileOnGoing = null;
                            currentTurnAction.actionPhase = ActionPhase.Ending;
                            break;
                        case ActionPhase.Ending:
                            SetCD(projectileBaseCooldownSeconds);
                            currentTurnAction.SetEndPhase();
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;

                // Aims and starts the flame, uses one unit of the weapon item, then waits for the
                // flame root to deactivate.
                case ActionName.TriggerFlameThrower:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            FaceToTarget(fireBulletTarget);

                            Vector2 fireStartPos = GetEquippedWeaponBulletStartPosition();
                            Vector2 startPosDirection = (fireBulletTarget - fireStartPos).normalized * 0.216f;
                            Vector2 target = fireStartPos + startPosDirection;

                            // A miss returns with the phase still Starting, so the accuracy roll
                            // repeats on the next step until it hits, and nothing is consumed
                            // while missing.
                            bool willHit = GBalancingLibrary.CalculateBulletAccuracyHit_ResultIsWillHit(this);
                            if(!willHit)
                            {
                                GameManagerScript._inst.SpawnMiniGameToast(this.gameObject, LanguageHelper.GetText(LanguageTag.Miss), Color.red);
                                return;
                            }

                            bool isCriticalHit;
                            int finalAttack = GBalancingLibrary.CalculateFinalAttack(this, targetPlayerScript, true, out isCriticalHit);

                            string itemWepId = GetEquippedItem(CalcSysBodyType.Weapon);
                            GItemInfo wepInfo = GClassLibrary.GetItemInfo(itemWepId);

                            float flameDurationSeconds = GBalancingLibrary.FLAMETHROWER_INTERVAL_BASE_DURATION;

                            // Longer flames for stronger weapons: effectiveness 3 gives a duration
                            // of 1 + 1.5 = 2.5 seconds. Effectiveness of 1 or less keeps 1.
                            if (wepInfo.itemEffectiveness > 1)
                            {
                                flameDurationSeconds += wepInfo.itemEffectiveness * GBalancingLibrary.FLAMETHROWER_INTERVAL_BASE_DURATION_INCREASE_PER_EFFECTIVENESS;
                            }

                            projectileBaseCooldownSeconds = GBalancingLibrary.GetCooldown(this, GAttackType.AoE_Weapon);

                            flameThrowerScript.Init(flameDurationSeconds, finalAttack, GBalancingLibrary.FLAMETHROWER_INTERVAL_BASE_INTERVAL_ATTACK_SECONDS, isCriticalHit);

                            // Rotates the flame root about Z toward the target while keeping its X
                            // and Y angles.
                            float angle = VectorHelper.GetAngle(transform.position, fireBulletTarget);
                            flameThrowerScript.transform.parent.localEulerAngles = new Vector3(flameThrowerScript.transform.parent.localEulerAngles.x, 
                                flameThrowerScript.transform.parent.localEulerAngles.y, angle);

                            // Fix finalXY
                            Vector2 muzzleOffset = GetEquippedWeaponBulletStartPositionAsOffset();
                            // The local muzzle offset is mirrored on X while the sprite is
                            // flipped, matching the west-facing body.
                            if(spriteRenderer.flipX)
                            {
                                muzzleOffset = new Vector2(muzzleOffset.x * -1, muzzleOffset.y);
                            }
                            flameThrowerScript.transform.parent.localPosition = muzzleOffset;
                            
                            // End Fix final xy

                            currentTurnAction.actionPhase = ActionPhase.OnGoing;

                            RemoveSingleItem(itemWepId);
                            isShooting = true;
                            break;
                        case ActionPhase.OnGoing:

                            if (!flameThrowerScript.transform.parent.gameObject.activeSelf)
                            {
                                currentTurnAction.actionPhase = ActionPhase.Ending;
                            }

                            break;
                        case ActionPhase.Ending:
                            SetCD(projectileBaseCooldownSeconds);
                            currentTurnAction.SetEndPhase();
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;

                #region FireArrow
                // Same wait-on-projectile flow as FireMissile, using the AoE_Weapon cooldown.
                case ActionName.FireArrow:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            projectileBaseCooldownSeconds = GBalancingLibrary.GetCooldown(this, GAttackType.AoE_Weapon);

                            FireSingleArrow(fireBulletTarget, targetPlayerScript);

                            currentTurnAction.actionPhase = ActionPhase.OnGoing;
                            isShooting = true;
                            break;
                        case ActionPhase.OnGoing:

                            if (projectileOnGoing != null)
                            {
                                if (projectileOnGoing.activeSelf != false)
                                {
                                    break;
                                }
                            }

                            projectileOnGoing = null;
                            currentTurnAction.actionPhase = ActionPhase.Ending;
                            break;
                        case ActionPhase.Ending:
                            SetCD(projectileBaseCooldownSeconds);
                            currentTurnAction.SetEndPhase();
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, GetTurnsToConsumeBasedOnWeaponAttackMode());
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;
                #endregion

                // Scheduled by ScheduleWaitUntilObjectExplodes after the throw has already
                // happened: Starting waits for the explosive to deactivate, then Ending applies
                // the stored cooldown and costs 1 turn.
                case ActionName.ThrowExplosiveObject:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            if (projectileOnGoing != null)
                            {
                                if (projectileOnGoing.activeSelf != false)
                                {
                                    break;
                                }
                            }

                            projectileOnGoing = null;
                            currentTurnAction.actionPhase = ActionPhase.Ending;
                            break;
                        case ActionPhase.OnGoing:

                            break;
                        case ActionPhase.Ending:
                            SetCD(projectileBaseCooldownSeconds);
                            currentTurnAction.SetEndPhase();
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;

                #region SlayTarget
                // Main-player finisher: freezes the target, points the camera at it with zoom and
                // shake, then dashes from random slay poses into the target
                // HITS_TO_DO_IN_SLAY_TARGET times before killing it.
                case ActionName.SlayTarget:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            FaceSlayRootToTarget(targetPlayerScript.gameObject.transform.position);
                            FaceToTarget(targetPlayerScript.gameObject.transform.position);
                            targetPlayerScript.isBeingSlayed = true;

                            // statusCode 1 means pick a new pose and 2 means dash toward the
                            // target.
                            qtySlayedTimes = 0;
                            currentTurnAction.statusCode = 1; // Attack Phase
                            currentTurnAction.SetOnGoingPhase();

                            ScriptCamera.updatePosToMainPlayer = false;
                            slayOriginalPos = gameObject.transform.position;

                            listSlayVecPoses.Clear();
                            foreach (GameObject go in arrGOSlayPoses)
                            {
                                listSlayVecPoses.Add(go.transform.position);
                            }

                            colliderNonTrigger.isTrigger = true;

                            // Hit camera effect

                            ScriptCamera.updatePostoTarget = true;
                            ScriptCamera.updatePostoTarget_Target = targetPlayerScript;
                            GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = false;
                            ScreenManager.doHardSmoothZoom = true;
                            ScriptCamera.Shake(100, 0.025f, 0.0108f);

                            break;
                        case ActionPhase.OnGoing:

                            // Runs at most one dash step per FixedUpdate: teleport to a random
                            // pose when statusCode is 1, then on coming within 0.054 of the target
                            // count a hit and either end or loop back to a new pose in the same
                            // step. The final break leaves after one move.
                            while (true)
                            {
                                ScreenManager.SetOrthoCameraInTilesRangeSmooth(4);

                                float satisfyHitDistance = 0.054f;

                                if (currentTurnAction.statusCode == 1) // Attack Phase
                                {
                                    Vector2 pos = listSlayVecPoses[UnityEngine.Random.Range(0, listSlayVecPoses.Count)];
                                    base.gameObject.transform.position = new Vector3(pos.x, pos.y, base.gameObject.transform.position.z);
                                    currentTurnAction.statusCode = 2;
                                }

                                if (currentTurnAction.statusCode == 2) // Move Towards Target Phase
                                {
                                    float dist = Vector2.Distance(transform.position, targetPlayerScript.transform.position);

                                    if (Mathf.Abs(dist) <= satisfyHitDistance)
                                    {
                                        Script_VFX_SlayerHit.SpawnVFXSlayerHit(targetPlayerScript.transform.position.x, targetPlayerScript.transform.position.y);
                                        PlayMeleeHitSound();

                                        qtySlayedTimes++;
                                        if (qtySlayedTimes >= GBalancingLibrary.HITS_TO_DO_IN_SLAY_TARGET)
                                        {
                                            currentTurnAction.SetEndPhase();
                                            break;
                                        }
                                        else
                                        {
                                            currentTurnAction.statusCode = 1;
                                            continue;
                                        }
                                    }

                                    Vector2 to = targetPlayerScript.transform.position;
                                    Vector2 from = transform.position;

                                    Vector2 moveDir = to - from;
                                    moveDir.Normalize();

                                    moveDir = moveDir * TimeHelper.ConvertToTimedValue(playerSpeedPerFrame) * GBalancingLibrary.SLAYER_MELEE_ATTACK_SPEED_MULTIPLIER;

                                    CardinalDirections distCardinal = VectorHelper.CalculateDirection(from, to);

                                    directionHeading = distCardinal;
                                    transform.position += new Vector3(moveDir.x, moveDir.y, 0);
                                }

                                break;
                            }

                            break;
                        case ActionPhase.Ending:
                            // Restores position, camera and zoom state, starts the slay reuse
                            // cooldown, then kills the target as a critical kill and plays blood,
                            // toast, shake and sound at its position.
                            base.gameObject.transform.position = new Vector3(slayOriginalPos.x, slayOriginalPos.y, base.gameObject.transform.position.z);

                            ScreenManager.doHardSmoothZoom = false;
                            ScriptCamera.updatePostoTarget = false;
                            ScriptCamera.updatePostoTarget_Target = null;
                            ScriptCamera.StopShake();

                            timerSlayerAggroCD.Reset(GBalancingLibrary.SECS_TO_COOLDOWN_TO_USE_AGAIN_SLAYER);
                            isSlayingInCD = true;
                            GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = true;

                            ScriptCamera.updatePosToMainPlayer = true;

                            SetCD(GBalancingLibrary.SLAYER_CD_SECS);
                            colliderNonTrigger.isTrigger = false;

                            targetPlayerScript.Kill(true);

                            GameManagerScript._inst.SpawnBloodCriticalHit(targetPlayerScript.transform.position.x, targetPlayerScript.transform.position.y);
                            GameManagerScript._inst.SpawnMiniGameToast(new Vector3(targetPlayerScript.gameObject.transform.position.x, targetPlayerScript.gameObject.transform.position.y + 0.108f,
                                targetPlayerScript.gameObject.transform.position.z), LanguageHelper.GetText(LanguageTag.SLAYED), Color.red);

                            ScriptCamera.Shake(0.25f, 0.025f, 0.0216f);
                            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundSlayed, gameObject.transform.position, 5);
                            slayedEnemies++;
                            currentTurnAction.SetEndPhase();

                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;
                #endregion

                // Same dash sequence as SlayTarget without the camera focus, zoom and shake at the
                // start; its Ending still resets those camera settings and starts the slay reuse
                // cooldown.
                case ActionName.AssaultAttack:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            FaceSlayRootToTarget(targetPlayerScript.gameObject.transform.position);
                            FaceToTarget(targetPlayerScript.gameObject.transform.position);
                            targetPlayerScript.isBeingSlayed = true;

                            qtySlayedTimes = 0;
                            currentTurnAction.statusCode = 1; // Attack Phase
                            currentTurnAction.SetOnGoingPhase();

                            slayOriginalPos = gameObject.transform.position;

                            listSlayVecPoses.Clear();
                            foreach (GameObject go in arrGOSlayPoses)
                            {
                                listSlayVecPoses.Add(go.transform.position);
                            }

                            colliderNonTrigger.isTrigger = true;

                            break;
                        case ActionPhase.OnGoing:

                            while (true)
                            {

                                float satisfyHitDistance = 0.054f;

                                if (currentTurnAction.statusCode == 1) // Attack Phase
                                {
                                    Vector2 pos = listSlayVecPoses[UnityEngine.Random.Range(0, listSlayVecPoses.Count)];
                                    base.gameObject.transform.position = new Vector3(pos.x, pos.y, base.gameObject.transform.position.z);
                                    currentTurnAction.statusCode = 2;
                                }

                                if (currentTurnAction.statusCode == 2) // Move Towards Target Phase
                                {
                                    float dist = Vector2.Distance(transform.position, targetPlayerScript.transform.position);

                                    if (Mathf.Abs(dist) <= satisfyHitDistance)
                                    {
                                        Script_VFX_SlayerHit.SpawnVFXSlayerHit(targetPlayerScript.transform.position.x, targetPlayerScript.transform.position.y);
                                        PlayMeleeHitSound();

                                        qtySlayedTimes++;
                                        if (qtySlayedTimes >= GBalancingLibrary.HITS_TO_DO_IN_SLAY_TARGET)
                                        {
                                            currentTurnAction.SetEndPhase();
                                            break;
                                        }
                                        else
                                        {
                                            currentTurnAction.statusCode = 1;
                                            continue;
                                        }
                                    }

                                    Vector2 to = targetPlayerScript.transform.position;
                                    Vector2 from = transform.position;

                                    Vector2 moveDir = to - from;
                                    moveDir.Normalize();

                                    moveDir = moveDir * TimeHelper.ConvertToTimedValue(playerSpeedPerFrame) * GBalancingLibrary.SLAYER_MELEE_ATTACK_SPEED_MULTIPLIER;

                                    CardinalDirections distCardinal = VectorHelper.CalculateDirection(from, to);

                                    directionHeading = distCardinal;
                                    transform.position += new Vector3(moveDir.x, moveDir.y, 0);
                                }

                                break;
                            }

                            break;
                        case ActionPhase.Ending:
                            base.gameObject.transform.position = new Vector3(slayOriginalPos.x, slayOriginalPos.y, base.gameObject.transform.position.z);

                            ScreenManager.doHardSmoothZoom = false;
                            ScriptCamera.updatePostoTarget = false;
                            ScriptCamera.updatePostoTarget_Target = null;
                            ScriptCamera.StopShake();

                            timerSlayerAggroCD.Reset(GBalancingLibrary.SECS_TO_COOLDOWN_TO_USE_AGAIN_SLAYER);
                            isSlayingInCD = true;
                            GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = true;

                            ScriptCamera.updatePosToMainPlayer = true;

                            SetCD(GBalancingLibrary.SLAYER_CD_SECS);
                            colliderNonTrigger.isTrigger = false;

                            targetPlayerScript.Kill(true);

                            GameManagerScript._inst.SpawnBloodCriticalHit(targetPlayerScript.transform.position.x, targetPlayerScript.transform.position.y);
                            GameManagerScript._inst.SpawnMiniGameToast(new Vector3(targetPlayerScript.gameObject.transform.position.x, targetPlayerScript.gameObject.transform.position.y + 0.108f,
                                targetPlayerScript.gameObject.transform.position.z), LanguageHelper.GetText(LanguageTag.SLAYED), Color.red);

                            ScriptCamera.Shake(0.25f, 0.025f, 0.0216f);
                            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundSlayed, gameObject.transform.position, 5);
                            slayedEnemies++;
                            currentTurnAction.SetEndPhase();

                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;
                            isShooting = false;
                            break;
                    }
                    break;

                #region Fishing
                // Shows the rod aimed at the spot and hides the weapon sprite, then waits for the
                // spot to enter Cooldown.
                case ActionName.DoFishing:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            FaceToTarget(targetPlayerScript.transform.position);
                            goRootFishingRod.SetActive(true);
                            if (IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
                            {
                                calcSys.SR_Weapon.enabled = false;
                            }
                            currentTurnAction.SetOnGoingPhase();

                            float angle = VectorHelper.GetAngle(this.transform.position, targetPlayerScript.transform.position);
                            // The rod takes the body's Y rotation so it mirrors with the facing
                            // direction.
                            goRootFishingRod.transform.localEulerAngles = new Vector3(goRootFishingRod.transform.localEulerAngles.x, this.rootBody.transform.localEulerAngles.y, angle);
                            break;
                        case ActionPhase.OnGoing:

                            // The spot reports Cooldown once this cast is over; Ending then runs in
                            // the same frame.
                            if(targetPlayerScript.GetComponent<ScriptFishingSpot>().state == ScriptFishingSpot.FishingSpotState.Cooldown)
                            {
                                currentTurnAction.SetEndPhase();
                                goto case ActionPhase.Ending;
                            }

                            break;
                        case ActionPhase.Ending:
                            SetCD(GBalancingLibrary.FISHING_CD_SECS);
                            goRootFishingRod.SetActive(false);
                            if (IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
                            {
                                calcSys.SR_Weapon.enabled = true;
                            }

                            // Rolls PROB_FISH_SUCCESS with RandomHelper.RandResult, then adds one raw fish and
                            // redraws the equipment sprites.
                            if (RandomHelper.RandResult(GBalancingLibrary.PROB_FISH_SUCCESS))
                            {
                                SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundWin, this.transform.position, 1f);
                                AddItemAndRecount("Raw Fish", 1);
                                RefreshSpritesBasedInEquippedItems();
                            }

                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;

                            break;
                    }

                    break;

                // The target's ScriptWoodTree type picks the swing effect root: the woodcut effect
                // for trees, the pick effect for stone.
                case ActionName.DoWoodCutting:

                    GameObject gorootVFX = null;
                    switch (targetPlayerScript.GetComponent<ScriptWoodTree>().type)
                    {
                        case ScriptWoodTree.Type.WoodTree:
                            gorootVFX = goRootWoodCutHitVFX;
                            break;
                        case ScriptWoodTree.Type.Stone:
                            gorootVFX = goRootPickStoneHitVFX;
                            break;
                    }

                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            gorootVFX.SetActive(true);
                            gorootVFX.transform.localEulerAngles = new Vector3(0, this.rootBody.transform.localEulerAngles.y, 0);
                            // The swing lasts 0.4 seconds; OnGoing rotates the effect from 0 to
                            // -165 degrees with the timer's progress, e.g. -82.5 at halfway.
                            timerFinishWoodcut.Reset(0.4f);
                            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundWoodChopping, this.transform.position, 0.3f);

                            if (IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
                            {
                                calcSys.SR_Weapon.enabled = false;
                            }

                            FaceToTarget(targetPlayerScript.transform.position);
                            currentTurnAction.SetOnGoingPhase();
                            break;
                        case ActionPhase.OnGoing:

                            if(timerFinishWoodcut.Update())
                            {
                                currentTurnAction.SetEndPhase();
                                goto case ActionPhase.Ending;
                            }
                            else
                            {
                                gorootVFX.transform.localEulerAngles = new Vector3(0, 0, -165 * timerFinishWoodcut.ParcentComplete);
                            }

                            break;
                        case ActionPhase.Ending:

                            if (IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
                            {
                                calcSys.SR_Weapon.enabled = true;
                            }

                            // Yields one Wood Logs or one Stone by type, then calls Chop on the
                            // target and applies WOODCUT_CD_SECS.
                            switch (targetPlayerScript.GetComponent<ScriptWoodTree>().type)
                            {
                                case ScriptWoodTree.Type.WoodTree:
                                    AddItemAndRecount("Wood Logs", 1);
                                    break;
                                case ScriptWoodTree.Type.Stone:
                                    AddItemAndRecount("Stone", 1);
                                    break;
                            }
                            
                            RefreshSpritesBasedInEquippedItems();

                            gorootVFX.SetActive(false);
                            targetPlayerScript.GetComponent<ScriptWoodTree>().Chop();
                            SetCD(GBalancingLibrary.WOODCUT_CD_SECS);

                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;
                            break;
                    }

                    break;
                #endregion

                #region JumpToNearbyWall
                // Ends on a non-walkable tile within two tiles, leaving the occupancy map during
                // and after the jump.
                case ActionName.JumpToNearbyWall:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            int v1 = 0, v2 = 0;
                            bool found = false;
                            bool anyCandidate = true;

                            // Keeps scanning the 5x5 square around the character, skipping each
                            // non-walkable tile with RandResult(70), until one is kept. If no tile
                            // in the square is non-walkable, the turn ends without a jump.
                            while (!found && anyCandidate)
                            {
                                anyCandidate = false;
                                for (int x = -2; x <= 2 && !found; x++)
                                {
                                    for (int y = -2; y <= 2 && !found; y++)
                                    {
                                        if (x == 0 && y == 0)
                                        {
                                            continue;
                                        }

                                        bool isWalkable = TileManagerScript.IsWalkable(VPosX + x, VPosY + y);

                                        if (!isWalkable)
                                        {
                                            anyCandidate = true;
                                            if (RandomHelper.RandResult(70))
                                            {
                                                continue;
                                            }

                                            v1 = VPosX + x;
                                            v2 = VPosY + y;
                                            found = true;
                                        }
                                    }
                                }
                            }
                            if (!found)
                            {
                                TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                                currentTurnAction = null;
                                break;
                            }

                            jumpTarget = TileManagerScript.ConvertVirtualPosToWorldSpaceV2(v1, v2);
                            FaceToTarget(jumpTarget);
                            // The old tile is freed and no tile is claimed while the character
                            // stands on the wall.
                            TileManagerScript.RemovePlayerOccupation(VPosX, VPosY);
                            currentTurnAction.SetOnGoingPhase();
                            break;

                        case ActionPhase.OnGoing:

                            bool isArrive = ApproachPos(jumpTarget.x, jumpTarget.y, 0.04f);
                            if (isArrive)
                            {
                                transform.position = new Vector3(jumpTarget.x, jumpTarget.y, transform.position.z);
                                currentTurnAction.SetEndPhase();
                            }

                            break;
                        case ActionPhase.Ending:

                            // On landing, faces the main player when it is within 5 tiles on both
                            // axes.
                            int highestTileDist = GetHighestTileDistInAxesToPlayer(GameManagerScript._inst._MainPlayer);
                            if (highestTileDist <= 5)
                            {
                                FaceToTarget(GameManagerScript._inst._MainPlayer.transform.position);
                            }

                            isInWallState = true;
                            SetCD(GBalancingLibrary.JUMP_TO_WALL_CD_SECS);
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;
                            break;
                    }
                    break;
                #endregion

                #region JumpToNearbyWalkableTile
                case ActionName.JumpToNearbyWalkableTile:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            int v1 = 0, v2 = 0;
                            bool found = false;
                            bool anyCandidate = true;

                            // Same random scan, looking for walkable tiles; if none exist in the
                            // 5x5 square the turn ends without a jump.
                            while (!found && anyCandidate)
                            {
                                anyCandidate = false;
                                for (int x = -2; x <= 2 && !found; x++)
                                {
                                    for (int y = -2; y <= 2 && !found; y++)
                                    {
                                        if (x == 0 && y == 0)
                                        {
                                            continue;
                                        }

                                        bool isWalkable = TileManagerScript.IsWalkable(VPosX + x, VPosY + y);

                                        if (isWalkable)
                                        {
                                            anyCandidate = true;
                                            if (RandomHelper.RandResult(70))
                                            {
                                                continue;
                                            }

                                            v1 = VPosX + x;
                                            v2 = VPosY + y;
                                            found = true;
                                        }
                                    }
                                }
                            }
                            if (!found)
                            {
                                TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                                currentTurnAction = null;
                                break;
                            }

                            jumpTarget = TileManagerScript.ConvertVirtualPosToWorldSpaceV2(v1, v2);
                            FaceToTarget(jumpTarget);

                            // VPos changes first; UpdatePlayerOccupation gets 0,0 as the old tile
                            // because the wall jump already freed the previous one.
                            this.VPosX = v1;
                            this.VPosY = v2;

                            TileManagerScript.UpdatePlayerOccupation(this, 0, 0, v1, v2);

                            isInWallState = false;
                            currentTurnAction.SetOnGoingPhase();
                            break;

                        case ActionPhase.OnGoing:

                            bool isArrive = ApproachPos(jumpTarget.x, jumpTarget.y, 0.04f);
                            if (isArrive)
                            {
                                transform.position = new Vector3(jumpTarget.x, jumpTarget.y, transform.position.z);
                                currentTurnAction.SetEndPhase();
                            }

                            break;
                        case ActionPhase.Ending:

                            int highestTileDist = GetHighestTileDistInAxesToPlayer(GameManagerScript._inst._MainPlayer);
                            if (highestTileDist <= 5)
                            {
                                FaceToTarget(GameManagerScript._inst._MainPlayer.transform.position);
                            }

                            // Fixed 0.25-second cooldown after landing.
                            SetCD(0.25f);
                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;
                            break;
                    }
                    break;
                #endregion

                // Opens the spell UI, waits while ScriptTouchPointer reports this gameObject
                // acknowledged, then in Ending runs a state machine on statusCode: 0 reads the
                // entered sequence, 1 runs a recognised spell over several steps, 2 closes up and
                // finishes the turn.
                case ActionName.DoSpellSystem:
                    switch(currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:
                            spellSystem.gameObject.SetActive(true);
                            spellSystem.Reset();

                            // This shake bug is for hiding ortographic camera has one set
                            ScriptCamera.Shake(100000f, 0.025f, 0.0027f);
                            currentTurnAction.SetOnGoingPhase();
                            break;
                        case ActionPhase.OnGoing:

                            if(!ScriptTouchPointer.IsAknowledged(this.gameObject))
                            {
                                currentTurnAction.SetEndPhase();
                            }

                            break;

                        case ActionPhase.Ending:

                            switch(currentTurnAction.statusCode)
                            {
                                // Do spell
                                case 0:
                                    {
                                        // Each entry of listCurrentSpell is weighted by a power of
                                        // ten from 1000 upward by position, so the sequence
                                        // becomes one integer. Example: entries 2 and 3 give 2 ×
                                        // 1000 + 3 × 10000 = 32000. Positions beyond the sixth get
                                        // a factor of 0.
                                        spellPhase = 1;
                                        int spellVal = 0;

                                        for(int i = 0; i < ScriptSpellSystemBtn.listCurrentSpell.Count; i++)
                                        {
                                            int baseFactor = 0;

                                            switch(i)
                                            {
                                                case 0:
                                                    baseFactor = 1000;
                                                    break;
                                                case 1:
                                                    baseFactor = 10000;
                                                    break;

                                                case 2:
                                                    baseFactor = 100000;
                                                    break;

                                                case 3:
                                                    baseFactor = 1000000;
                                                    break;

                                                case 4:
                                                    baseFactor = 10000000;
                                                    break;

                                                case 5:
                                                    baseFactor = 100000000;
                                                    break;
                                            }

                                            baseFactor *= (int)ScriptSpellSystemBtn.listCurrentSpell[i];
                                            spellVal += baseFactor;
                                        }

                                        // Unknown codes show a ?? toast and go to status 2; known
                                        // ones are kept in spellNumDoing for status 1 on the next
                                        // step.
                                        if (!dicSpellsKnown.ContainsKey(spellVal))
                                        {
                                            GameManagerScript._inst.SpawnMiniGameToast(this.gameObject.transform.position, "??", Color.red, Color.black);
                                            currentTurnAction.statusCode = 2;
                                        }
                                        else
                                        {
                                            spellNumDoing = spellVal;
                                            currentTurnAction.statusCode = 1;
                                        }

                                        Debug.Log("Spell: " + spellVal);
                                    }
                                    break;

                                // Manage Phases Of Spell System
                                case 1:
                                    bool finishSpell = false;

                                    // Only code 15000 has a handler; any other known code goes to
                                    // status 2 and ends the turn without effect.
                                    switch (spellNumDoing)
                                    {
                                        case 15000:

                                            switch (spellPhase)
                                            {
                                                case 0:
                                                    finishSpell = true;
                                                    break;
                                                // Phase 1: show the target prompt and close button,
                                                // hide the spell UI and start waiting for a target.
                                                case 1:

                                                    gameToast1 = GameManagerScript._inst.SpawnGameToast(@"SELECT TARGET", Color.yellow, true, 0f);

                                                    btnGUIClose.gameObject.SetActive(true);

                                                    spellSystem.gameObject.SetActive(false);
                                                    spellPhase = 2;

                                                    // Waits for target

                                                    this.spellSystemWantsEnemyTarget = true;
                                                    this.spellSystemPlayerTarget = null;

                                                    break;

                                                case 2:

                                                    // Phase 2 waits until spellSystemPlayerTarget is
                                                    // set, then makes caster and target immune, lets the
                                                    // caster pass through others, and starts the flight
                                                    // in the same step.
                                                    if(spellSystemPlayerTarget != null)
                                                    {
                                                        spellSystemPlayerTarget.immuneToHits = true;
                                                        this.immuneToHits = true;
                                                        spellPhase = 3;
                                                        colliderNonTrigger.isTrigger = true;
                                                        goto case 3;
                                                    }

                                                    break;

                                                case 3:

                                                    // Phase 3: raise rootBody toward a local height of
                                                    // 1.2 while flying to the target at 0.02 per timed
                                                    // step.
                                                    FaceToTarget(spellSystemPlayerTarget.transform.position);

                                                    if (rootBody.transform.localPosition.y < 1.2f)
                                                    {
                                                        rootBody.transform.localPosition = new Vector3(rootBody.transform.localPosition.x, rootBody.transform.localPosition.y + TimeHelper.ConvertToTimedValue(0.08f), rootBody.transform.localPosition.z);
                                                    }

                                                    bool hasArrived = ApproachPos(spellSystemPlayerTarget.transform.position.x, spellSystemPlayerTarget.transform.position.y, 0.02f);
                                                    if(hasArrived)
                                                    {
                                                        spellPhase = 4;
                                                        goto case 4;
                                                    }

                                                    break;

                                                // Phase 4: lower rootBody back to 0, clamped so it
                                                // never goes below, then kill the target, take over
                                                // its tile, snap there and spend one spell point.
                                                case 4:

                                                    // End Last Phase
                                                    if (rootBody.transform.localPosition.y > 0)
                                                    {
                                                        float endPosY = rootBody.transform.localPosition.y - TimeHelper.ConvertToTimedValue(0.08f);
                                                        
                                                        if(endPosY < 0)
                                                        {
                                                            endPosY = 0;
                                                        }

                                                        rootBody.transform.localPosition = new Vector3(rootBody.transform.localPosition.x, endPosY, rootBody.transform.localPosition.z);
                                                    }
                                                    else
                                                    {
                                                        // The target's tile is read before Kill, since Kill
                                                        // releases that tile through RemoveStuffForKill.
                                                        int targetVPosX = this.spellSystemPlayerTarget.VPosX;
                                                        int targetVPosY = this.spellSystemPlayerTarget.VPosY;

                                                        this.spellSystemPlayerTarget.Kill(true);
                                                        GameManagerScript._inst.SpawnBloodCriticalHit(spellSystemPlayerTarget.transform.position.x, spellSystemPlayerTarget.transform.position.y);

                                                        RegisterMoveToNewVirtualPos(targetVPosX, targetVPosY);
                                                        Vector2 newPos = TileManagerScript.ConvertVirtualPosToWorldSpace(targetVPosX, targetVPosY);
                                                        base.transform.position = new Vector3(newPos.x, newPos.y, base.transform.position.z);

                                                        colliderNonTrigger.isTrigger = false;

                                                        spellSystemPlayerTarget = null;
                                                        this.immuneToHits = false;

                                                        SetCD(0.5f);
                                                        spellSystem.currentSpellPoints--;
                                                        // Preparing to be used from scratch again
                                                        spellPhase = 0;

                                                        finishSpell = true;
                                                    }

                                                    break;
                                            }
                                            break;

                                        default:
                                            currentTurnAction.statusCode = 2;
                                            break;
                                    }

                                    // Closing: hides the UI, kills the prompt toast, hides the
                                    // close button and jumps to status 2 so the turn finishes in
                                    // the same step.
                                    if (finishSpell)
                                    {
                                        spellSystem.gameObject.SetActive(false);
                                        if(gameToast1 != null)
                                        {
                                            gameToast1.Kill();
                                            gameToast1 = null;
                                        }
                                        currentTurnAction.statusCode = 2;
                                        if(btnGUIClose.gameObject.activeSelf)
                                        {
                                            btnGUIClose.gameObject.SetActive(false);
                                        }

                                        goto case 2;
                                    }
                                    break;

                                case 2:                                    
                                    ScriptCamera.StopShake();
                                    spellSystem.gameObject.SetActive(false);

                                    TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                                    currentTurnAction = null;
                                    break;
                            }
                            break;
                    }
                    break;
                    
                // Plays a fire effect and spins the head sprites until it deactivates, then grants
                // spell code 15000 with 3 spell points and switches the main player's race to
                // Demon.
                case ActionName.DemonOneTransform:
                    switch (currentTurnAction.actionPhase)
                    {
                        case ActionPhase.Starting:

                            ScriptCamera.Shake(1f, 0.025f, 0.0216f);

                            // The spawned fire effect has a field of its own, so the woodcutting
                            // effect reference stays.
                            goDemonTransformFireVFX = GameManagerScript._inst.Spawn_VFX_FireEffect1(base.transform.position.x, base.transform.position.y);

                            currentTurnAction.SetOnGoingPhase();
                            break;
                        case ActionPhase.OnGoing:

                            // The step is converted by TimeHelper here and again on each line
                            // below; accessory and helmet take the face's updated angle plus one
                            // more step.
                            float baseUnitTimeAngleOffset = TimeHelper.ConvertToTimedValue(15f);
                            CalcSys.SR_Face.transform.localEulerAngles = new Vector3(0, CalcSys.SR_Face.transform.localEulerAngles.y + TimeHelper.ConvertToTimedValue(baseUnitTimeAngleOffset), 0);
                            CalcSys.SR_Accesory.transform.localEulerAngles = new Vector3(0, CalcSys.SR_Face.transform.localEulerAngles.y + TimeHelper.ConvertToTimedValue(baseUnitTimeAngleOffset), 0);
                            CalcSys.SR_Helmet.transform.localEulerAngles = new Vector3(0, CalcSys.SR_Face.transform.localEulerAngles.y + TimeHelper.ConvertToTimedValue(baseUnitTimeAngleOffset), 0);

                            // Returning here skips the rest of FixedUpdate, cooldown countdown
                            // included, while the fire plays.
                            if(goDemonTransformFireVFX.activeSelf)
                            {
                                return;
                            }

                            CalcSys.SR_Face.transform.localEulerAngles = new Vector3(0, 0, 0);
                            CalcSys.SR_Accesory.transform.localEulerAngles = new Vector3(0, 0, 0);
                            CalcSys.SR_Helmet.transform.localEulerAngles = new Vector3(0, 0, 0);
                            currentTurnAction.SetEndPhase();

                            break;
                        case ActionPhase.Ending:

                            // Changes apply to the main player whichever character runs this
                            // action.
                            GameManagerScript._inst._MainPlayer.dicSpellsKnown.Add(15000, true);
                            spellSystem.currentSpellPoints = 3;

                            GameManagerScript._inst._MainPlayer.playerRace = GRace.Demon;
                            GameManagerScript._inst._MainPlayer.SetCalcSysWearBasedOnRace();
                            SetCD(0.1f);

                            TurnsManagerScript.FinishActionTurn(currentTurnAction, 1);
                            currentTurnAction = null;
                            break;
                    }
                    break;
            }
        }

        // Cooldown drains after the action handler has run; inside FixedUpdate Unity's
        // Time.deltaTime reports the fixed timestep.
        if (cd > 0)
        {
            ModifyCD(-Time.deltaTime);
        }
    
        // Blood Step Logic

        if(isSteppingBlood)
        {
            // Footprints only appear while walking; the trail ends when
            // timer_StepingBlood_ToDisable ticks, and each tick of the step timer spawns one print
            // and flips steppingBloodSwitch for the next.
            if(isWalking)
            {
                if (timer_StepingBlood_ToDisable.Update())
                {
                    isSteppingBlood = false;
                }
                else
                {
                    if (timer_StepingBlood_ForNextStep.Update())
                    {
                        float angle = 0;
                        // Print angle in degrees counterclockwise from east, taken from the main
                        // player's heading: North 90, NorthWest 135, South 270.
                        switch (GameManagerScript._inst._MainPlayer.directionHeading)
                        {
                            case CardinalDirections.North:
                                angle = 90;
                                break;
                            case CardinalDirections.NorthEast:
                                angle = 45;
                                break;
                            case CardinalDirections.East:
                                angle = 0;
                                break;
                            case CardinalDirections.SouthEast:
                                angle = 315;
                                break;
                            case CardinalDirections.South:
                                angle = 270;
                                break;
                            case CardinalDirections.SouthWest:
                                angle = 225;
                                break;
                            case CardinalDirections.West:
                                angle = 180;
                                break;
                            case CardinalDirections.NorthWest:
                                angle = 135;
                                break;
                        }

                        GameManagerScript._inst.SpawnBloodStep(transform.position.x, transform.position.y, angle, steppingBloodSwitch);
                        steppingBloodSwitch = !steppingBloodSwitch;
                    }
                }
            }
        }

        // Max HP follows equipment and stats on every step; auto recover then refills through the
        // clamp in ModifyHP.
        UpdateMaxHPBasedInStats();   
        if(enableAutoRecoverHP)
        {
            ModifyHP(10000);
        }
    }

    /// <summary>
    /// Keeps ScreenManager.listEnemiesInScreen in step with the tile distance to the main player,
    /// using IsInScreenRange on the per-axis gaps. That list's Count decides SetCD's free-roam
    /// case, whether moves cost turns and whether paths are cut to one tile.
    /// </summary>
    public void CheckIfIsInsideCameraScreen()
    {
        if(isMainPlayer)
        {
            return;
        }

        // A forced character is added once without a range check; on later calls isInCamera is
        // already true, so it falls through to the range test like any other.
        if (forceBePartOfEnemiesOnScreen && isInCamera == false)
        {
            ScreenManager.listEnemiesInScreen.Add(this);
            isInCamera = true;
            return;
        }

        PlayerScript player = GameManagerScript._inst._MainPlayer;
        GetDistTilesPerAxisToPlayer(player, out int dX, out int dY);

        if(!ScreenManager.IsInScreenRange(dX, dY))
        {
            if(ScreenManager.listEnemiesInScreen.Contains(this))
            {
                ScreenManager.listEnemiesInScreen.Remove(this);
                isInCamera = false;
            }
            
            skipUpdateBecauseOutOfScreen = true;
            return;
        }
        else
        {          
            if(!ScreenManager.listEnemiesInScreen.Contains(this))
            {
                ScreenManager.listEnemiesInScreen.Add(this);
                isInCamera = true;
            }
        }
    }

    #endregion

    #region Schedule Turn Action

    /// <summary>
    /// Each Schedule method stores what the action needs, takes a TurnAction from
    /// TurnsManagerScript and initialises it with this owner and the action name; FixedUpdate
    /// performs it once NotifyTurnStart has called SetStartPhase.
    /// </summary>
    public void ScheduleSlayTarget(PlayerScript target)
    {
        targetPlayerScript = target;
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.SlayTarget);
    }

    public void ScheduleFishing(ScriptFishingSpot fishingSpot)
    {
        targetPlayerScript = fishingSpot.interactable;
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.DoFishing);
    }

    public void ScheduleWoodcut(ScriptWoodTree woodTree)
    {
        targetPlayerScript = woodTree.interactable;
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.DoWoodCutting);
    }

    public void ScheduleDoSpellSystem()
    {
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.DoSpellSystem);
    }

    public void ScheduleTransformToDemonSign()
    {
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.DemonOneTransform);
    }

    /// <summary>
    /// Schedules a move only when waypoints are queued and no other action is pending, so an action
    /// in progress is never replaced.
    /// </summary>
    public void ScheduleMovementBasedOnListDesiredwaypoints()
    {
        if(listDesiredWaypointsToMove.Count > 0)
        {
            if(currentTurnAction == null)
            {
                currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
                currentTurnAction.Init(this, 0, 100, ActionName.PlayerMove);
            }
        }
    }

    /// <summary>
    /// Starts the Starting phase of this character's own pending action, if one exists.
    /// </summary>
    public void NotifyTurnStart(TurnAction turnAction)
    {
        if(currentTurnAction != null)
        {
            currentTurnAction.SetStartPhase();
        }
    }
    #endregion

    #region Player Movement
    /// <summary>
    /// default(Waypoint) reads as index 0 and X, Y 0, the no-waypoint marker for PlayerMove and
    /// ApproachNextWaypoint.
    /// </summary>
    private void EraseCurrentWaypoint()
    {
        nextWayPointToMoveTo = default(Waypoint);
    }

    /// <summary>
    /// Facing uses both the sprite flip and a 180-degree Y rotation of RootBody, so children such
    /// as RootGun mirror with it.
    /// </summary>
    private void ChangePlayerFacingDirection(bool ToEast)
    {
        if(ToEast)
        {
            spriteRenderer.flipX = false;
            rootBody.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            spriteRenderer.flipX = true;
            rootBody.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    Vector2 lastDestinationOnWalk;

    /// <summary>
    /// Moves one timed step toward the current waypoint's world position, or snaps onto it when
    /// within two steps. Example: with a timed step of 0.02, a gap of 0.03 snaps and erases the
    /// waypoint, while 0.05 moves 0.02 closer.
    /// </summary>
    private void ApproachNextWaypoint()
    {
        float pos1X = transform.position.x;
        float pos1Y = transform.position.y;

        float pos2X;
        float pos2Y;
        TileManagerScript.ConvertVirtualPosToWorldSpace(nextWayPointToMoveTo.X, nextWayPointToMoveTo.Y, out pos2X, out pos2Y);

        // A waypoint at 0,0 counts as none: erase it and stop.
        if(nextWayPointToMoveTo.X == 0 && nextWayPointToMoveTo.Y == 0)
        {
            EraseCurrentWaypoint();
            if(rb != null)
            {
                rb.isKinematic = true;
                rb.isKinematic = false;
            }
            lastDestinationOnWalk = new Vector2();

            return;
        }

        Vector2 fromVector = new Vector2(pos1X, pos1Y);
        Vector2 toVector = new Vector2(pos2X, pos2Y);

        lastDestinationOnWalk = toVector;

        float distanceToPos = Vector2.Distance(fromVector, toVector);

        if (Mathf.Abs(distanceToPos) <= TimeHelper.ConvertToTimedValue((playerSpeedPerFrame * 2)))
        {
            transform.position = new Vector3(pos2X, pos2Y, transform.position.z);
            EraseCurrentWaypoint();

            // With other characters on screen the rest of the path is dropped after each tile, so
            // each PlayerMove covers one tile.
            if(ScreenManager.listEnemiesInScreen.Count > 1)
            {
                listDesiredWaypointsToMove.Clear();
            }

            if (rb != null)
            {
                rb.isKinematic = true;
                rb.isKinematic = false;
            }
        }
        else
        {
            Vector2 dir = toVector - fromVector;
            dir.Normalize();

            dir = dir * TimeHelper.ConvertToTimedValue(playerSpeedPerFrame);

            transform.position = new Vector3(transform.position.x + dir.x,
                                                transform.position.y + dir.y, -4.7f); // -4.7f is the new layer to move at :) (for sorting)

            CardinalDirections dirCardinal = VectorHelper.CalculateDirection(fromVector, toVector);

            directionHeading = dirCardinal;

            if (rb != null)
            {
                rb.isKinematic = true;
                rb.isKinematic = false;

                rb.AddForce(new Vector2(dir.x * 1000f, dir.y * 1000f));

                rb.isKinematic = true;
                rb.isKinematic = false;
            }

            // Facing only changes for horizontal movement; a purely vertical step keeps the
            // previous facing.
            if (dir.x > 0)
            {
                ChangePlayerFacingDirection(true);
            }
            else if (dir.x != 0)
            {
                ChangePlayerFacingDirection(false);
            }

            isWalking = true;
        }
    }
    #endregion

    #region Battles
    // World Coordinates
    public void FaceToTarget(Vector2 targetWorldPos)
    {
        // Compares against the centre of the occupied tile, not the transform, so mid-walk offsets
        // do not change facing; a target level on X faces west.
        Vector2 pos = GetWorldPos();

        if (targetWorldPos.x > pos.x)
        {
            ChangePlayerFacingDirection(true);
        }
        else
        {
            ChangePlayerFacingDirection(false);
        }
    }

    /// <summary>
    /// Rolls accuracy; a miss shows a Miss toast and returns before anything is spawned or
    /// consumed. A hit spawns a bullet aimed 0.216 units past the muzzle toward the target,
    /// carrying attack, crit and optional cripple, then uses one unit of the equipped weapon item.
    /// </summary>
    private void FireSingleBullet(Vector2 targetWorldPos, PlayerScript playerTarget)
    {
        FaceToTarget(targetWorldPos);

        Vector2 bulletStartPos = GetEquippedWeaponBulletStartPosition();

        Vector2 dir = (targetWorldPos - bulletStartPos).normalized * 0.216f;
        Vector2 dirPos = bulletStartPos + dir;

        bool willHit = GBalancingLibrary.CalculateBulletAccuracyHit_ResultIsWillHit(this);
        if (!willHit)
        {
            GameManagerScript._inst.SpawnMiniGameToast(this.gameObject, LanguageHelper.GetText(LanguageTag.Miss), Color.red);
            return;
        }
        bool isCriticalHit;
        int finalAttack = GBalancingLibrary.CalculateFinalAttack(this, playerTarget, true, out isCriticalHit);

        string itemWepId = GetEquippedItem(CalcSysBodyType.Weapon);
        GItemInfo wepInfo = GClassLibrary.GetItemInfo(itemWepId);

        bool shouldCripple = false;

        if (has_cripple_shoot_activated != CrippleType.None)
        {
            if (GBalancingLibrary.Calculate_WillCripple(this, targetPlayerScript))
            {
                shouldCripple = true;
            }
        }

        GameManagerScript._inst.SpawnBullet(base.gameObject, new Vector3(bulletStartPos.x, bulletStartPos.y, -2f),
            dirPos, 4f, 10f, finalAttack, wepInfo.prop_ATK_RANGE, isCriticalHit, weaponAttackMode, shouldCripple, has_cripple_shoot_activated);

        string prodWeaponId = GetEquippedItem(CalcSysBodyType.Weapon);
        
        RemoveSingleItem(prodWeaponId);
    }

    /// <summary>
    /// The spawn point is this character's contact facing the target, but the source position,
    /// sound, cooldown and inventory belong to the main player. It schedules ThrowExplosiveObject
    /// to wait for the grenade and, for items destroyed on use, removes one.
    /// </summary>
    public void ThrowGrenade(Vector2 throwToTarget, string itemThrowing)
    {
        Vector2 fromVector = (Vector2)GameManagerScript._inst._MainPlayer.transform.position;
        Vector2 toVector = throwToTarget;

        Vector2 dir = toVector - fromVector;
        dir.Normalize();
        dir = dir * TimeHelper.ConvertToTimedValue(playerSpeedPerFrame) * 2;

        CardinalDirections distCardinal = VectorHelper.CalculateDirection(fromVector, toVector);
        Vector3 cardinalPoint = GetCardinalPoint(distCardinal);

        GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemThrowing);

        GameObject grenadeGO = GameManagerScript._inst.Spawn_FragGrenade((Vector2)cardinalPoint, throwToTarget, true, itemInfo.prop_ATK, aggroChannel).gameObject;

        float cd = GBalancingLibrary.GetCooldownThrowable(this, itemInfo.useCooldownSeconds);
        ScheduleWaitUntilObjectExplodes(grenadeGO, cd);
        GameManagerScript._inst._MainPlayer.Do_SFX_ThrowGrenade();
        GameManagerScript._inst._MainPlayer.SetCD(cd);

        if (itemInfo.behaviourAfterUse == GItemBehaviourAfterUse.Destroy)
        {
            GameManagerScript._inst._MainPlayer.RemoveSingleItem(itemInfo.name);

            int qtyItem = GameManagerScript._inst._MainPlayer.GetItemCount(itemInfo.name);
            if (qtyItem == 0)
            {
                // When the last of the item is gone the cursor steps back one slot, not below 0: 3
                // becomes 2 and 0 stays 0.
                Script_GUI_Gameplay_AgarraderaInicial.itemCursor = Mathf.Clamp(Script_GUI_Gameplay_AgarraderaInicial.itemCursor - 1, 0, 10000);
            }
        }
    }

    /// <summary>
    /// Unlike bullets, a miss still fires, with the aim point shifted on each axis by a random
    /// value × 0.432 minus 0.216. Speed is effectiveness ×
    /// MISSILE_SPEED_MULTIPLIER_FOR_EFFECTIVENESS × MISSILE_BASE_SPEED, timed by TimeHelper, and
    /// one weapon unit is used either way.
    /// </summary>
    private void FireSingleMissile(Vector2 targetWorldPos, PlayerScript playerTarget)
    {
        FaceToTarget(targetWorldPos);

        Vector2 bulletStartPos = GetEquippedWeaponBulletStartPosition();

        Vector2 bulletDissapearFallOffset = new Vector2();

        bool willHit = GBalancingLibrary.CalculateBulletAccuracyHit_ResultIsWillHit(this);
        if (!willHit)
        {
            GameManagerScript._inst.SpawnMiniGameToast(this.gameObject, LanguageHelper.GetText(LanguageTag.Miss), Color.red);

            // Acc no permite tirar el misil en la direccionTarget X y Y, entonces eso se calcula aqui

            float factorX = 0.432f;
            float factorY = 0.432f;

            float x = RandomHelper.RandParcValueZeroToOneHundred() * factorX - (factorX / 2);
            float y = RandomHelper.RandParcValueZeroToOneHundred() * factorY - (factorY / 2);

            bulletDissapearFallOffset = new Vector2(x, y);
        }

        bool isCriticalHit;
        int finalAttack = GBalancingLibrary.CalculateFinalAttack(this, playerTarget, true, out isCriticalHit);

        string itemWepId = GetEquippedItem(CalcSysBodyType.Weapon);
        GItemInfo wepInfo = GClassLibrary.GetItemInfo(itemWepId);

        float newMoveSpeed = wepInfo.itemEffectiveness * GBalancingLibrary.MISSILE_SPEED_MULTIPLIER_FOR_EFFECTIVENESS * GBalancingLibrary.MISSILE_BASE_SPEED;
        newMoveSpeed = TimeHelper.ConvertToTimedValue(newMoveSpeed);

        projectileOnGoing = GameManagerScript._inst.SpawnMissile(this, bulletStartPos, targetWorldPos + bulletDissapearFallOffset, newMoveSpeed,
                                                                            finalAttack, isCriticalHit).gameObject;
        
        string prodWeaponId = GetEquippedItem(CalcSysBodyType.Weapon);
        RemoveSingleItem(prodWeaponId);

        MissileLaunchEffectAndSound();
    }

    /// <summary>
    /// Same miss scatter as missiles plus a miss sound, louder for the main player; arrow speed
    /// scales with effectiveness the same way.
    /// </summary>
    private void FireSingleArrow(Vector2 targetWorldPos, PlayerScript playerTarget)
    {
        FaceToTarget(targetWorldPos);

        Vector2 bulletStartPos = GetEquippedWeaponBulletStartPosition();

        Vector2 bulletDissapearFallOffset = new Vector2();

        bool isCriticalHit;
        int finalAttack = GBalancingLibrary.CalculateFinalAttack(this, playerTarget, true, out isCriticalHit);

        string itemWepId = GetEquippedItem(CalcSysBodyType.Weapon);
        GItemInfo wepInfo = GClassLibrary.GetItemInfo(itemWepId);

        float newMoveSpeed = wepInfo.itemEffectiveness * GBalancingLibrary.ARROW_SPEED_MULTIPLIER_FOR_EFFECTIVENESS * GBalancingLibrary.ARROW_BASE_SPEED;
        newMoveSpeed = TimeHelper.ConvertToTimedValue(newMoveSpeed);

        bool willHit = GBalancingLibrary.CalculateBulletAccuracyHit_ResultIsWillHit(this);
        if (!willHit)
        {
            float factorX = 0.432f;
            float factorY = 0.432f;

            float x = RandomHelper.RandParcValueZeroToOneHundred() * factorX - (factorX / 2);
            float y = RandomHelper.RandParcValueZeroToOneHundred() * factorY - (factorY / 2);

            bulletDissapearFallOffset = new Vector2(x, y);
            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(soundArrowMiss, transform.position, isMainPlayer ? 1.4f : 1);
        }

        projectileOnGoing = GameManagerScript._inst.Spawn_Arrow(this, bulletStartPos, targetWorldPos + bulletDissapearFallOffset, newMoveSpeed, 
            finalAttack, isCriticalHit, false).gameObject;

        string prodWeaponId = GetEquippedItem(CalcSysBodyType.Weapon);
        RemoveSingleItem(prodWeaponId);
    }
    #endregion

    #region Sounds And Effects
    /// <summary>
    /// All gun and hit sounds share audioSource_Guns: a playing clip is stopped first, then the
    /// clip plays once at a volume higher for the main player than for others.
    /// </summary>
    private void PlayMeleeHitSound()
    {
        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 0.9f;
        }
        else
        {
            v = 0.5f;
        }
        audioSource_Guns.PlayOneShot(soundMeleeHit, v);
    }

    /// <summary>
    /// Muzzle flash at the equipped weapon's muzzle, used for every gun type.
    /// </summary>
    public void Do_VFX_Pistol()
    {
        Vector2 newGunPos = GetEquippedWeaponBulletStartPosition();
        GameManagerScript._inst.SpawnGunShootEffect(newGunPos.x, newGunPos.y);
    }

    public void Do_SFX_Pistol()
    {
        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 0.4f;
        }
        else
        {
            v = 0.15f;
        }
        audioSource_Guns.PlayOneShot(soundGun, v);
    }

    public void Do_SFX_SniperShot()
    {
        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 0.6f;
        }
        else
        {
            v = 0.15f;
        }
        audioSource_Guns.PlayOneShot(soundSniperShot, v);
    }

    public void Do_SFX_ThrowGrenade()
    {
        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 4;
        }
        else
        {
            v = 3;
        }

        audioSource_Guns.PlayOneShot(soundThrowGrenade, v);
    }

    public void Do_SFX_AssaultRifle()
    {

        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 0.3f;
        }
        else
        {
            v = 0.1f;
        }
        audioSource_Guns.PlayOneShot(soundAssaultRifle, v);
    }

    public void Do_SFX_Shotgun()
    {
        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 0.8f;
        }
        else
        {
            v = 0.5f;
        }

        audioSource_Guns.PlayOneShot(soundShotgun, v);
    }

    public void Do_SFX_Uzi()
    {
        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 0.8f;
        }
        else
        {
            v = 0.4f;
        }

        audioSource_Guns.PlayOneShot(soundUzi, v);
    }

    /// <summary>
    /// Clears a running smoke emission before Play, so each launch starts a fresh puff.
    /// </summary>
    private void MissileLaunchEffectAndSound()
    {
        if (audioSource_Guns.isPlaying)
        {
            audioSource_Guns.Stop();
        }

        float v = 0;
        if (isMainPlayer)
        {
            v = 0.5f;
        }
        else
        {
            v = 0.2f;
        }
        audioSource_Guns.PlayOneShot(soundMissileLaunch, v);

        if(ps_Smoke.isPlaying)
        {
            ps_Smoke.Clear();
        }
        ps_Smoke.Play();
    }
    #endregion

    /// <summary>
    /// Checks the action points the current mode needs and shows a toast with that amount when
    /// short. Otherwise the shot limit is ASSAULTRIFLE_QTYOFSHOTS_PER_EFFECTIVENESS ×
    /// effectiveness; Single and FATS schedule FireOneShot, Burst schedules FireBurst.
    /// </summary>
    public void ScheduleFireAssaultRifle(float worldSpace_Target_AfterCalculationsFinalDest_X, float worldSpace_Target_AfterCalculationsFinalDest_Y, PlayerScript target)
    {
        bool hasEnough;
        int expectedTurnPoints;

        GBalancingLibrary.HasPlayerEnoughTurnsForAction(this, weaponAttackMode, out hasEnough, out expectedTurnPoints);

        if (!hasEnough)
        {
            GameManagerScript._inst.SpawnGameToast($"{LanguageHelper.GetText(LanguageTag.NotEnoughActionPoints)} ({expectedTurnPoints})", Color.red, false, 1f);
            return;
        }

        weapon_FiredTimes = 0;

        string prodWeaponId = GetEquippedItem(CalcSysBodyType.Weapon);
        GItemInfo wepInfo = GClassLibrary.GetItemInfo(prodWeaponId);

        weapon_FireIntervalInSeconds = GBalancingLibrary.ASSAULTRIFLE_BASE_SPEED_INTERVAL_PER_BULLET;
        weapon_FireTimesMax = GBalancingLibrary.ASSAULTRIFLE_QTYOFSHOTS_PER_EFFECTIVENESS * wepInfo.itemEffectiveness;

        targetPlayerScript = target;
        fireBulletTarget = new Vector2(worldSpace_Target_AfterCalculationsFinalDest_X, worldSpace_Target_AfterCalculationsFinalDest_Y);

        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        switch (weaponAttackMode)
        {
            case WeaponAttackMode.Single:
            case WeaponAttackMode.FATS:
                currentTurnAction.Init(this, 0, 100, ActionName.FireOneShot);
                break;
            case WeaponAttackMode.Burst:
                currentTurnAction.Init(this, 0, 100, ActionName.FireBurst);
                break;
        }
    }

    /// <summary>
    /// Same setup as the assault rifle with the SMG interval and shots per effectiveness, without
    /// the action-point check.
    /// </summary>
    public void ScheduleFireSMG(float worldSpace_Target_AfterCalculationsFinalDest_X, float worldSpace_Target_AfterCalculationsFinalDest_Y, PlayerScript target)
    {
        weapon_FiredTimes = 0;

        string prodWeaponId = GetEquippedItem(CalcSysBodyType.Weapon);
        GItemInfo wepInfo = GClassLibrary.GetItemInfo(prodWeaponId);

        weapon_FireIntervalInSeconds = GBalancingLibrary.SMG_BASE_SPEED_INTERVAL_PER_BULLET;
        weapon_FireTimesMax = GBalancingLibrary.SMG_QTYOFSHOTS_PER_EFFECTIVENESS * wepInfo.itemEffectiveness;

        targetPlayerScript = target;
        fireBulletTarget = new Vector2(worldSpace_Target_AfterCalculationsFinalDest_X, worldSpace_Target_AfterCalculationsFinalDest_Y);

        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        switch(weaponAttackMode)
        {
            case WeaponAttackMode.Single:
            case WeaponAttackMode.FATS:
                currentTurnAction.Init(this, 0, 100, ActionName.FireOneShot);
                break;
            case WeaponAttackMode.Burst:
                currentTurnAction.Init(this, 0, 100, ActionName.FireBurst);
                break;
        }
    }

    public void ScheduleTriggerFlameThrower(float worldSpaceTargetX, float worldSpaceTargetY, PlayerScript target)
    {
        targetPlayerScript = target;
        fireBulletTarget = new Vector2(worldSpaceTargetX, worldSpaceTargetY);
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.TriggerFlameThrower);
    }

    /// <summary>
    /// Stores the already thrown explosive and its cooldown, then schedules the wait action.
    /// </summary>
    public void ScheduleWaitUntilObjectExplodes(GameObject explosive, float projectileBaseCooldownSeconds)
    {
        projectileOnGoing = explosive;
        this.projectileBaseCooldownSeconds = projectileBaseCooldownSeconds;

        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.ThrowExplosiveObject);
    }

    public void ScheduleFireSingleShot(float worldSpaceTargetX, float worldSpaceTargetY, PlayerScript target)
    {
        targetPlayerScript = target;
        fireBulletTarget = new Vector2(worldSpaceTargetX, worldSpaceTargetY);
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        // A single-shot weapon fires one shot in each of its modes (Single, Burst and FATS).
        switch(weaponAttackMode)
        {
            case WeaponAttackMode.Single:
            case WeaponAttackMode.Burst:
            case WeaponAttackMode.FATS:
                currentTurnAction.Init(this, 0, 100, ActionName.FireOneShot);
                break;
        }        
    }

    public void ScheduleFireSingleMissile(float worldSpace_Target_AfterCalculationsFinalDest_X, float worldSpace_Target_AfterCalculationsFinalDest_Y, PlayerScript target)
    {
        targetPlayerScript = target;
        fireBulletTarget = new Vector2(worldSpace_Target_AfterCalculationsFinalDest_X, worldSpace_Target_AfterCalculationsFinalDest_Y);
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.FireMissile);
    }

    public void ScheduleFireSingleArrow(float worldSpace_Target_AfterCalculationsFinalDest_X, float worldSpace_Target_AfterCalculationsFinalDest_Y, PlayerScript target)
    {
        targetPlayerScript = target;
        fireBulletTarget = new Vector2(worldSpace_Target_AfterCalculationsFinalDest_X, worldSpace_Target_AfterCalculationsFinalDest_Y);
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.FireArrow);
    }

    public void ScheduleJumpToNearbyWall()
    {
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.JumpToNearbyWall);
    }

    public void ScheduleJumpToNearbyTile()
    {
        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.JumpToNearbyWalkableTile);
    }

    /// <summary>
    /// Schedules a single shot whatever the attack mode.
    /// </summary>
    public void ScheduleFireSniperRifle(float worldSpace_Target_AfterCalculationsFinalDest_X, float worldSpace_Target_AfterCalculationsFinalDest_Y, PlayerScript target)
    {
        targetPlayerScript = target;
        fireBulletTarget = new Vector2(worldSpace_Target_AfterCalculationsFinalDest_X, worldSpace_Target_AfterCalculationsFinalDest_Y);

        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.FireOneShot);
    }
    #region Player Info Task Methods
    /// <summary>
    /// Largest axis gap in tiles. Example: gaps of 3 and 5 give 5; equal gaps give that value.
    /// </summary>
    public int GetHighestTileDistInAxesToPlayer(PlayerScript toPlayerScript)
    {
        int distX = Math.Abs(toPlayerScript.VPosX - VPosX);
        int distY = Math.Abs(toPlayerScript.VPosY - VPosY);

        int result = 0;

        if (distX > distY)
        {
            result = distX;
        }
        else
        {
            result = distY;
        }

        return result;
    }

    public int GetHighestTileDistInAxesToVPos(int tVPosX, int tVPosY)
    {
        int distX = Math.Abs(tVPosX - VPosX);
        int distY = Math.Abs(tVPosY - VPosY);

        int result = 0;

        if (distX > distY)
        {
            result = distX;
        }
        else
        {
            result = distY;
        }

        return result;
    }

    /// <summary>
    /// Per-axis absolute tile gaps, the form ScreenManager.IsInScreenRange takes.
    /// </summary>
    public void GetDistTilesPerAxisToPlayer(PlayerScript toPlayerScript, out int distX, out int distY)
    {
        distX = Math.Abs(toPlayerScript.VPosX - VPosX);
        distY = Math.Abs(toPlayerScript.VPosY - VPosY);
    }

    public bool IsActionOnGoing()
    {
        return currentTurnAction != null;
    }

    /// <summary>
    /// Precondition: IsActionOnGoing is true, since currentTurnAction is read without a check.
    /// </summary>
    public ActionName GetActionNameOnGoing()
    {
        return currentTurnAction.actionName;
    }

    /// <summary>
    /// Each axis gap is clamped to 0 or 1 and summed, so only the same tile or an orthogonal
    /// neighbour passes; a diagonal neighbour sums to 2 and returns without scheduling.
    /// </summary>
    public void ScheduleMeleeHitBackupOld(PlayerScript target)
    {
        int distanceToPlayerInTiles = Mathf.Clamp(Math.Abs(target.VPosX - VPosX), 0, 1) + Mathf.Clamp(Math.Abs(target.VPosY - VPosY), 0, 1);

        if (distanceToPlayerInTiles > 1)
        {
            return;
        }

        targetPlayerScript = target;

        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);
        currentTurnAction.Init(this, 0, 100, ActionName.DoMeleeHit);
    }

    /// <summary>
    /// Captures the target's current position for DoMeleeHit's lunge; the main player gets
    /// DoMeleeHit2 and others DoMeleeHit. No range check is made here.
    /// </summary>
    public void ScheduleMeleeHit(PlayerScript target)
    {
        targetPlayerScript = target;
        targetPlayerOriginalPos = targetPlayerScript.transform.position;

        currentTurnAction = TurnsManagerScript.ScheduleGetTurn(this);

        if (isMainPlayer)
        {
            currentTurnAction.Init(this, 0, 100, ActionName.DoMeleeHit2);
        }
        else
        {
            currentTurnAction.Init(this, 0, 100, ActionName.DoMeleeHit);
        }
    }

    /// <summary>
    /// World centre of the occupied tile, which can differ from transform.position mid-move.
    /// </summary>
    public Vector2 GetWorldPos()
    {
        float worldX, worldY;
        TileManagerScript.ConvertVirtualPosToWorldSpace(VPosX, VPosY, out worldX, out worldY);

        return new Vector2(worldX, worldY);
    }

    /// <summary>
    /// Main-player death loads the game-over scene and returns. Others free their tile, screen
    /// entry and turns, play a death sound and go back to the pool; IsInited false stops
    /// FixedUpdate until the next Init.
    /// </summary>
    public virtual void Kill(bool wasCriticalHit)
    {        
        if (isMainPlayer)
        {
            SceneManager.LoadScene("scene_gameover");
            return;
        }

        RemoveStuffForKill();

        if(customSoundDie == null)
        {
            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(GameManagerScript._inst.audioScreams[UnityEngine.Random.Range(0, GameManagerScript._inst.audioScreams.Length)], transform.position, 0.45f);
        }
        else
        {
            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(customSoundDie, transform.position, 0.45f);
        }

        GamePoolableManager.Recycle(base.gameObject);
        IsInited = false;
    }

    /// <summary>
    /// Frees the tile, leaves the on-screen list and removes pending turns, then drops the current
    /// action reference; Kill and OnDisable both call it.
    /// </summary>
    public void RemoveStuffForKill()
    {
        RemovePlayerOccupation();
        ScreenManager.listEnemiesInScreen.Remove(this);
        TurnsManagerScript.RemoveTurnsIfAny(this);

        if (currentTurnAction != null)
        {
            currentTurnAction = null;
        }
    }

    /// <summary>
    /// Each call restarts the aggro timer, so repeated attacks keep aggro on.
    /// </summary>
    public void TriggerAggro()
    {
        hasAggro = true;
        timerAggro.Reset(GBalancingLibrary.PLAYER_AGGRO_TIMER_SECS_OFF);
    }
    /// <summary>
    /// Ignored while this character is slaying, being slayed or immune. Otherwise sets aggro, rolls
    /// evasion by attack type, logs, shows toasts and subtracts HP through ModifyHP, then either
    /// kills on 0 or applies cripple and blood effects. None and Move skip the evasion roll.
    /// </summary>
    public virtual void Hit(int damage, GAttackType gEvadeType, bool isAggresorMainPlayer, AggroChannel aggressorAggroChannel,
        Vector3 aggresorInitialPositionFromCast,
        bool isCriticalHit, WeaponAttackMode wepAtkModeTriggered, bool isCrippleHit, CrippleType crippleType, Color colorForHitToast, Color colorForHitOutline, bool triggersBloodVFXOnHit)
    {
        if ((currentTurnAction != null && currentTurnAction.actionName == ActionName.SlayTarget) || isBeingSlayed || immuneToHits)
        {
            return;
        }

        TriggerAggro();

        atker = (isAggresorMainPlayer == true ? "You" : "Enemy");
        receiver = (isMainPlayer == true ? "You" : "Enemy");

        typeAttack = string.Empty;
        msg = string.Empty;
        switch (gEvadeType)
        {
            case GAttackType.None:
                break;
            case GAttackType.Move:
                break;
            case GAttackType.SingleBullet:
                typeAttack = "shoots";

                // A true result from this call is handled as an evasion: the toast and log show it
                // and no damage is applied.
                if (GBalancingLibrary.Calculate_Evade_WeaponShot_ResultIsWillHit(this, wepAtkModeTriggered))
                {
                    GameManagerScript._inst.SpawnMiniGameToast((Vector2)transform.position, LanguageHelper.GetText(LanguageTag.Evade), Color.red);
                    msg = string.Format("{0} evaded a shoot...", receiver);
                    ScriptGameLog.Log(msg);
                    return;
                }
                break;
            case GAttackType.Melee:
                typeAttack = "hits";

                if (GBalancingLibrary.Calculate_Evade_Melee_ResultIsWillHit(this))
                {
                    GameManagerScript._inst.SpawnMiniGameToast((Vector2)transform.position, LanguageHelper.GetText(LanguageTag.Evade), Color.red);
                    msg = string.Format("{0} evaded a melee attack...", receiver);
                    ScriptGameLog.Log(msg);
                    return;
                }
                break;
            case GAttackType.AoE_Weapon:
                typeAttack = "does AOE damage";
                if (GBalancingLibrary.Calculate_Evade_WeaponShot_ResultIsWillHit(this, wepAtkModeTriggered))
                {
                    GameManagerScript._inst.SpawnMiniGameToast((Vector2)transform.position, LanguageHelper.GetText(LanguageTag.Evade), Color.red);
                    msg = string.Format("{0} evaded an AOE attack...", receiver);
                    ScriptGameLog.Log(msg);
                    return;
                }
                break;
        }

        string crippleMsg = string.Empty;
        if (isCrippleHit)
        {
            switch (crippleType)
            {
                case CrippleType.Eyes:
                    crippleMsg = "and cripples eyes ";
                    break;
                case CrippleType.Body:
                    crippleMsg = "and cripples hand ";
                    break;
                case CrippleType.Legs:
                    crippleMsg = "and cripples foot ";
                    break;
            }
        }

        // Example: the main player shooting an enemy for 12 logs "You shoots Enemy  and loses 12
        // HP ..." with the critical and cripple parts empty.
        msg = string.Format("{0} {1} {2} {3} and loses {4} HP {5}...", atker, typeAttack, receiver,
                                                            isCriticalHit == true ? " doing a critical hit" : string.Empty, damage, crippleMsg);

        ScriptGameLog.Log(msg);

        if(isCriticalHit)
        {
            GameManagerScript._inst.SpawnMiniGameToast(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.108f,
                                gameObject.transform.position.z), LanguageHelper.GetText(LanguageTag.CriticalHit), Color.red);
        }

        GameManagerScript._inst.SpawnMiniVarGameToast(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.108f,
                                gameObject.transform.position.z), (-damage).ToString(), colorForHitToast, colorForHitOutline);

        ModifyHP(-damage);

        int newHp = GetHP();

        // HP 0 kills; with unkillableEnabled, ModifyHP keeps HP at 70 or more, so this branch is
        // not reached.
        if (newHp == 0)
        {
            msg = string.Format("{0} have killed {1}...", atker, receiver);
            ScriptGameLog.Log(msg);

            // AutoCritical kill

            if (isCriticalHit)
            {

                // Critical kills by the main player add blood and a critical sound; any critical
                // kill of a non-main character shakes the camera.
                if (isAggresorMainPlayer)
                {
                    GameManagerScript._inst.SpawnBloodCriticalHit(transform.position.x, transform.position.y);
                    SoundPlayerScript.Spawn_SoundPlayer_AsSFX(soundCriticalHit, transform.position, 5);
                }

                if (!isMainPlayer)
                {
                    ScriptCamera.Shake(0.25f, 0.025f, 0.0216f);
                }
            }


            Kill(isCriticalHit);
        }
        else
        {
            // Each cripple type is set once; repeat cripple hits still show the Crippled toast. A
            // leg cripple also sets crippleTurnPassSwitch.
            if (isCrippleHit)
            {
                if (crippleType == CrippleType.Eyes)
                {
                    if (!is_cripple_eyes)
                    {
                        is_cripple_eyes = true;

                        if (isMainPlayer)
                        {
                            ScriptGameLog.Log("Your range will be greatly reduced beause you have a crippled eye state...");
                        }
                    }
                }
                else if(crippleType == CrippleType.Body)
                {
                    if(!is_cripple_body)
                    {
                        is_cripple_body = true;

                        if (isMainPlayer)
                        {
                            ScriptGameLog.Log("Your accuracy will suffer because you have a crippled hand...");
                        }
                    }
                }

                else if (crippleType == CrippleType.Legs)
                {
                    if (!is_cripple_legs)
                    {
                        is_cripple_legs = true;
                        crippleTurnPassSwitch = true;

                        if (isMainPlayer)
                        {
                            ScriptGameLog.Log("You will miss turns because you have a crippled leg...");
                        }
                    }
                }

                GameManagerScript._inst.SpawnMiniGameToast(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.162f,
                    gameObject.transform.position.z), LanguageHelper.GetText(LanguageTag.Crippled), ColorHelper.HexToColor("5F180DFF"));
            }

            if(triggersBloodVFXOnHit)
            {
                GameManagerScript._inst.SpawnEffectBloodHit(transform.position.x, transform.position.y);
            }
        }
    }

    /// <summary>
    /// Cycles slot 1 → 2 → 3 → 1 over the weapon's modes, and an empty mode (None) becomes Punch in
    /// slot 1. Example with modes Single, Burst, None: Single (1) → Burst (2) → Punch (1) → Burst
    /// (2), so cycling does not return to Single.
    /// </summary>
    public void ChangeToNextWeaponAttackMode()
    {
        WeaponAttackMode s1, s2, s3;
        GetAttackModes(out s1, out s2, out s3);

        if (weaponAttackMode_Slot == 1)
        {
            weaponAttackMode = s2;
            weaponAttackMode_Slot = 2;
        }
        else if (weaponAttackMode_Slot == 2)
        {
            weaponAttackMode = s3;
            weaponAttackMode_Slot = 3;
        }
        else if (weaponAttackMode_Slot == 3)
        {
            weaponAttackMode = s1;
            weaponAttackMode_Slot = 1;
        }

        if (weaponAttackMode == WeaponAttackMode.None)
        {
            weaponAttackMode = WeaponAttackMode.Punch;
            weaponAttackMode_Slot = 1;
        }
    }

    /// <summary>
    /// With no weapon only slot 1 is set, to Punch; slots 2 and 3 stay None.
    /// </summary>
    public void GetAttackModes(out WeaponAttackMode slot1, out WeaponAttackMode slot2, out WeaponAttackMode slot3)
    {
        slot1 = WeaponAttackMode.None;
        slot2 = WeaponAttackMode.None;
        slot3 = WeaponAttackMode.None;

        if (!IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
        {
            slot1 = WeaponAttackMode.Punch;
        }
        else
        {
            GItemInfo wepInfo = GetEquipedItemInfo();

            slot1 = wepInfo.WeaponMode_1;
            slot2 = wepInfo.WeaponMode_2;
            slot3 = wepInfo.WeaponMode_3;
        }
    }

    public GItemInfo GetEquipedItemInfo()
    {
        string equippedItemName = GetEquippedItem(CalcSysBodyType.Weapon);

        return GClassLibrary.GetItemInfo(equippedItemName);
    }

    /// <summary>
    /// Clears the cripple-shot choice, selects slot 1 and refreshes the mode GUI, so
    /// ScriptATKModeGUI._inst must exist whenever this runs, including from Init.
    /// </summary>
    public void SetFirstAtkModeFromEquippedWeapon()
    {
        has_cripple_shoot_activated = CrippleType.None;

        WeaponAttackMode s1, s2, s3;
        GetAttackModes(out s1, out s2, out s3);
        weaponAttackMode_Slot = 1;

        weaponAttackMode = s1;

        ScriptATKModeGUI._inst.Refresh();
    }

    /// <summary>
    /// Prepares a spawned or recycled character: role from tag, components, tile placement, reset
    /// of combat and status flags, full HP, enemy experience, body sprites, screen registration,
    /// empty inventory and equipment, and saved data for the main player. IsInited is set last so
    /// FixedUpdate only runs on a prepared instance.
    /// </summary>
    public void Init(int vPosX, int vPosY, AggroChannel aggroChannel, string monsterNameForAltCalcSysIfApplies = "")
    {
        // Update control vars

        isMainPlayer = CompareTag("MainPlayer");
        isEnemyPlayer = CompareTag("EnemyPlayer");

        if (isMainPlayer == true)
        {
            if (rb == null)
            {
                rb = GetComponent<Rigidbody2D>();
            }
        }
        // By component order, the non-trigger collider is the second BoxCollider2D and the body
        // collider the first.
        if ( colliderNonTrigger == null)
        {
            BoxCollider2D[] bc = GetComponents<BoxCollider2D>();
            colliderNonTrigger = bc[1];
            bodyCollider = bc[0];
        }

        if (isMainPlayer == true)
        {
            ScriptCamera.updatePosToMainPlayer = true;
        }

        if (audioSource_General == null)
        {
            audioSource_General = Camera.main.transform.Find("audioSource_General").GetComponent<AudioSource>();
        }

        // A set rootBody marks that these lookups were done on an earlier Init of this pooled
        // object.
        if (rootBody == null)
        {
            spriteRenderer = transform.Find("RootSprite").GetComponent<SpriteRenderer>();
            audioSource_Guns = GetComponents<AudioSource>()[0];
            rootBody = transform.Find("RootBody").gameObject;
        }

        // Runs before dicEquippedItems is cleared below, so it reads the slots as they stand at
        // this point.
        SetFirstAtkModeFromEquippedWeapon();

        VPosX = vPosX;
        VPosY = vPosY;

        float worldX, worldY;
        TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY, out worldX, out worldY);

        transform.position = new Vector3(worldX, worldY, transform.position.z);

        enableAutoRecoverHP = false;

        this.aggroChannel = aggroChannel;

        unkillableEnabled = false;
        isSlayable = false;
        isSpellSystemEnabled = false;

        colliderNonTrigger.isTrigger = false;
        bodyCollider.isTrigger = true;

        dicSpellsKnown.Clear();

        immuneToHits = false;

        // Max HP is computed before HP is filled to it.
        UpdateMaxHPBasedInStats();

        hp = MaxHP;
        crippleTurnPassSwitch = false;
        experience = 0;

        // Enemies get random experience between half and five times the saved player experience,
        // upper bound excluded by the integer Random.Range. Example: saved 200 gives 100 to 999;
        // saved 0 gives 0.
        if(isMainPlayer == false)
        {
            int minExp = (int)(DataManager.playerData.experience * 0.5f);
            int maxExp = (int)(DataManager.playerData.experience * 5f);

            experience = UnityEngine.Random.Range(minExp, maxExp);
        }

        RefreshLevelUI();
        slayedEnemies = 0;

        attackOnTouch = true;
        attackTarget = null;

        spellSystemPlayerTarget = null;
        spellSystemWantsEnemyTarget = false;

        isInCamera = false;

        cd = 0;
        maxCd = 0;

        is_cripple_eyes = false;
        is_cripple_legs = false;
        is_cripple_body = false;
        has_cripple_shoot_activated = CrippleType.None;

        isSteppingBlood = false;
        isShooting = false;
        isWalking = false;
        isInWallState = false;
        isBeingSlayed = false;
        timerSlayableOpacity.Reset(1f);

        if (isMainPlayer)
        {
            spellSystem.Init();
            isSlayingInCD = false;
            isSpellSystemEnabled = true;
        }

        hasAggro = false;
        // Claims the tile under the transform placed above.
        InitPlayerOccupation();

        if(monsterNameForAltCalcSysIfApplies == string.Empty)
        {
            CalcSys.Init();
        }
        else
        {
            CalcSys.InitAsAlt(monsterNameForAltCalcSysIfApplies);
        }

        CalcSys.disableUpdate = false;

        if (flameThrowerScript == null)
        {
            flameThrowerScript = transform.Find("FlameThrowerSys").Find("Collision").GetComponent<FlameThrowerScript>();
        }

        flameThrowerScript.gameObject.SetActive(false);

        // Inits/Clears
        if (isMainPlayer)
        {
            // The main player is always in the on-screen list, which is why a Count of 1 elsewhere
            // means it is alone.
            if (!ScreenManager.listEnemiesInScreen.Contains(this))
            {
                ScreenManager.listEnemiesInScreen.Add(this);
            }            
        }
        else
        {
            CheckIfIsInsideCameraScreen(); // This just performs add/remove into screen manager..no magic in there...yet
        }

        // Inventory and equipment are emptied for every role; only the main player refills them
        // through LoadPlayer below.
        listDesiredWaypointsToMove.Clear();
        dicOfItems.Clear();
        dicEquippedItems.Clear();
        currentTurnAction = null;

        if (isMainPlayer)
        {
            // Data Related

            playerRace = DataManager.playerData.playerRace;
            playerLinage = DataManager.playerData.playerLinage;
            gPerk1 = DataManager.playerData.gPerk1;

            CalcSys.SetBodyTypeIndexAndRefresh(CalcSysBodyType.FaceAccesory , 1);
        }

        forceBePartOfEnemiesOnScreen = false;

        // The main player starts from empty-wear sprites and its race look, before LoadPlayer
        // redraws equipped items.
        if (isMainPlayer)
        {
            SetCalcSysNothingInBody();
            SetCalcSysWearNothingInHelmet();
            SetCalcSysWearNothingInLegs();
            SetCalcSysWearBasedOnRace();
            forceBePartOfEnemiesOnScreen = true;
        }

        if (isMainPlayer)
        {
            LoadPlayer();
        }
        else
        {
            stamina = 100;
        }

        SetupPlayerForItems();

        // No weapon after loading means Punch in slot 1.
        if (!IsEquipmentSlotOccupied(CalcSysBodyType.Weapon))
        {
            weaponAttackMode = WeaponAttackMode.Punch;
            weaponAttackMode_Slot = 1;
        }

        IsInited = true;
    }
    
    /// <summary>
    /// Adds items by name to the main player's inventory, whichever instance it is called on.
    /// </summary>
    public void AddSomeTestingItems()
    {
        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Shotgun", 100);


        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Ranger Armor", 1);
        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Ranger Helmet", 1);
        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Scavenger Legs", 1);
    }

    /// <summary>
    /// Items go into the main player's inventory and are equipped on this instance; on the main
    /// player both are the same object. It then selects Burst in slot 2 and fills HP.
    /// </summary>
    public void AddAndWearDarianSet()
    {
        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Ranger Armor", 1);
        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Ranger Helmet", 1);
        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Scavenger Legs", 1);

        GameManagerScript._inst._MainPlayer.AddItemAndRecount("MISAA - Legendary", 100);
        GameManagerScript._inst._MainPlayer.AddItemAndRecount("Frag Grenade", 100);

        EquipItem("Ranger Armor");
        EquipItem("Ranger Helmet");
        EquipItem("Scavenger Legs");
        EquipItem("MISAA - Legendary");

        weaponAttackMode = WeaponAttackMode.Burst;
        weaponAttackMode_Slot = 2;

        UpdateMaxHPBasedInStats();
        ModifyHP(100000);
    }

    /// <summary>
    /// Tile under the current transform, which can differ from VPosX and VPosY mid-move.
    /// </summary>
    public void CalculateVPOSBasedOnCurrentWorldSpacePos(out int playerVPosX, out int playerVPosY)
    {
        float posX = transform.position.x;
        float posY = transform.position.y;

        TileManagerScript.ConvertWorldSpaceToVirtualPos(posX, posY, out playerVPosX, out playerVPosY);
    }

    /// <summary>
    /// Starts or extends a footprint trail; each call resets both timers.
    /// </summary>
    public void StepBlood()
    {
        isSteppingBlood = true;
        timer_StepingBlood_ToDisable.Reset(2f);
        timer_StepingBlood_ForNextStep.Reset(0.25f);
    }

    /// <summary>
    /// Adds qty to the count and removes the entry at 0 or less; a new key is added with qty as
    /// given. Example: 3 with -1 gives 2, 1 with -1 removes it. Removing a weapon-type entry sets
    /// Punch in slot 1, and new keys go to the end, so order needs SortListItems.
    /// </summary>
    public void ModItem(string itemName, int qty)
    {
        if(!dicOfItems.ContainsKey(itemName))
        {
            dicOfItems.Add(itemName, qty);
        }
        else
        {
            int old = dicOfItems.GetInstanceByKey(itemName);
            int newQty = old + qty;

            if (newQty > 0)
            {
                dicOfItems.Mod(itemName, newQty);
            }
            else
            {
                dicOfItems.RemoveByKey(itemName);

                GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);
                if (itemInfo.wearType == CalcSysBodyType.Weapon)
                {
                    weaponAttackMode = WeaponAttackMode.Punch;
                    weaponAttackMode_Slot = 1;
                }
            }
        }  
    }

    /// <summary>
    /// Same add-or-remove rule on the saved inventory, without the weapon mode reset.
    /// </summary>
    public static void ModItemInDataManager(string itemName, int qty)
    {
        if (!DataManager.playerData.dicOfItems.ContainsKey(itemName))
        {
            DataManager.playerData.dicOfItems.Add(itemName, qty);
        }
        else
        {
            int old = DataManager.playerData.dicOfItems[itemName];
            int newQty = old + qty;

            if (newQty > 0)
            {
                DataManager.playerData.dicOfItems[itemName] = newQty;
            }
            else
            {
                DataManager.playerData.dicOfItems.Remove(itemName);
            }
        }
    }

    /// <summary>
    /// Same add-or-remove rule on any plain Dictionary.
    /// </summary>
    public static void ModItemInNormalDictionary(Dictionary<string, int> dicOfItems, string itemName, int qty)
    {
        if (!dicOfItems.ContainsKey(itemName))
        {
            dicOfItems.Add(itemName, qty);
        }
        else
        {
            int old = dicOfItems[itemName];
            int newQty = old + qty;

            if (newQty > 0)
            {
                dicOfItems[itemName] = newQty;
            }
            else
            {
                dicOfItems.Remove(itemName);
            }
        }
    }

    public void AddItemAndRecount(string itemName, int quantity)
    {
        ModItem(itemName, quantity);
        SortListItems();
    }

    /// <summary>
    /// Keeps the catalogue's "0None" and "zNone" in the list (QtyItems leaves them out) and sorts
    /// the keys, so "0None" is first and "zNone" last, the ends of the item wheel.
    /// </summary>
    public void SortListItems()
    {
        if (!dicOfItems.ContainsKey("0None"))
        {
            dicOfItems.Add("0None", 0);
        }
        if (!dicOfItems.ContainsKey("zNone"))
        {
            dicOfItems.Add("zNone", 0);
        }

        // Copies to a plain dictionary, sorts keys ordinally, then clears and re-adds so order
        // follows the sort. Example: Stone, 0None, Raw Fish, zNone becomes 0None, Raw Fish, Stone,
        // zNone.
        Dictionary<string, int> dicUnsorted = new Dictionary<string, int>(dicOfItems._TDictionary);
        List<string> listKeys = new List<string>(dicUnsorted.Keys);
        listKeys.Sort(string.CompareOrdinal);

        dicOfItems.Clear();
        foreach (string itemName in listKeys)
        {
            dicOfItems.Add(itemName, dicUnsorted[itemName]);
        }
    }

    /// <summary>
    /// Missing keys give 0, and so do the 0None and zNone placeholders.
    /// </summary>
    public int GetItemCount(string itemName)
    {
        if(!dicOfItems.ContainsKey(itemName))
        {
            return 0;
        }

        return dicOfItems.GetInstanceByKey(itemName);
    }

    #region Hide Calc Sys
    /// <summary>
    /// These set a body part to index 1 and refresh; the helmet variant sets the Hair part. Init
    /// uses them to reset the main player's look.
    /// </summary>
    public void SetCalcSysNothingInBody()
    {
        CalcSys.SetBodyTypeIndexAndRefresh(CalcSysBodyType.Body, 1);
    }

    public void SetCalcSysWearNothingInLegs()
    {
        CalcSys.SetBodyTypeIndexAndRefresh(CalcSysBodyType.Legs, 1);
    }

    public void SetCalcSysWearNothingInHelmet()
    {
        CalcSys.SetBodyTypeIndexAndRefresh(CalcSysBodyType.Hair, 1);
    }

    public void SetCalcSysWearBasedOnRace()
    {
        calcSys.SetCalcSysWearBasedOnRace(playerRace);
    }
    #endregion

    /// <summary>
    /// Subtracts the two placeholders, so it holds once SortListItems has added them, as Init does.
    /// Example: 0None, Stone, zNone gives 1.
    /// </summary>
    public int QtyItems
    {
        get
        {
            return dicOfItems.Count - 2;
        }
    }
    
    /// <summary>
    /// Uses one unit through ModItem, so the last unit removes the entry and a weapon's removal
    /// resets to Punch.
    /// </summary>
    public void RemoveSingleItem(string itemName)
    {
        ModItem(itemName, -1);
    }

    /// <summary>
    /// Clears the slot for the item's wear type, whatever item sits there, and empties that body
    /// part's sprite.
    /// </summary>
    public void UnequipItem(string itemName)
    {
        GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);
        dicEquippedItems.Remove((int)itemInfo.wearType);
        CalcSys.SetBodyTypeEmptyAndRefresh(itemInfo.wearType);
    }

    /// <summary>
    /// Maps the weapon sprite name to a muzzle key by removing the spr_items_calc_sys_wep_ prefix
    /// and all underscores; e.g. spr_items_calc_sys_wep_1_2 gives wep_calcsys_12. Needs a weapon
    /// equipped and throws when Start registered no such key.
    /// </summary>
    public Vector2 GetEquippedWeaponBulletStartPosition()
    {
        // Get Equipped Item Properties
        string wepInfoName = GetItemNameInSlot(CalcSysBodyType.Weapon);
        GItemInfo wepInfo = GClassLibrary.GetItemInfo(wepInfoName);

        // Find and return rootGun position for such type of weapon sprite
        string gunSpriteToSearchFor = wepInfo.spriteName.Replace(@"spr_items_calc_sys_wep_", string.Empty).Replace("_", string.Empty);
        string nameOfGun = "wep_calcsys_" + gunSpriteToSearchFor;

        if (!dicRootGunPoses.ContainsKey(nameOfGun))
        {
            throw new Exception("Probablemente falta que usted configure este weapon, GBAL qty of weapons de calcsys");
        }

        Transform trRootGun = dicRootGunPoses[nameOfGun];
        Vector2 v2RootGunPos = trRootGun.position;

        return v2RootGunPos;
    }

    /// <summary>
    /// Same key mapping returning the muzzle's local position; a missing key throws from the
    /// dictionary indexer.
    /// </summary>
    public Vector2 GetEquippedWeaponBulletStartPositionAsOffset()
    {
        // Get Equipped Item Properties
        string wepInfoName = GetItemNameInSlot(CalcSysBodyType.Weapon);
        GItemInfo wepInfo = GClassLibrary.GetItemInfo(wepInfoName);

        // Find and return rootGun position for such type of weapon sprite
        string gunSpriteToSearchFor = wepInfo.spriteName.Replace(@"spr_items_calc_sys_wep_", string.Empty).Replace("_", string.Empty);
        string nameOfGun = "wep_calcsys_" + gunSpriteToSearchFor;

        Transform trRootGun = dicRootGunPoses[nameOfGun];
        Vector2 v2RootGunPos = trRootGun.localPosition;

        return v2RootGunPos;
    }

    /// <summary>
    /// Snaps onto the destination and returns true when within two timed steps, otherwise moves one
    /// timed step and returns false; unlike ApproachNextWaypoint it keeps z and facing.
    /// </summary>
    private bool ApproachPos(float destPosX, float destPosY, float speedPerFrame)
    {
        float pos1X = transform.position.x;
        float pos1Y = transform.position.y;

        Vector2 fromVector = new Vector2(pos1X, pos1Y);
        Vector2 toVector = new Vector2(destPosX, destPosY);

        float distanceToPos = Vector2.Distance(fromVector, toVector);

        if (Mathf.Abs(distanceToPos) <= TimeHelper.ConvertToTimedValue((speedPerFrame * 2)))
        {
            transform.position = new Vector3(destPosX, destPosY, transform.position.z);
            return true;
        }
        else
        {
            Vector2 dir = toVector - fromVector;
            dir.Normalize();

            dir = dir * TimeHelper.ConvertToTimedValue(speedPerFrame);

            transform.position = new Vector3(transform.position.x + dir.x,
                                                transform.position.y + dir.y, transform.position.z);

            return false;
        }
    }
    #endregion

    #region Equipment

    #region Equipment Queries
    /// <summary>
    /// Records the item in its wear slot; CalcSys items also redraw that body part with the item's
    /// index and colour, and a weapon resets the attack mode to its slot 1. Inventory is not
    /// checked.
    /// </summary>
    public void EquipItem(string itemName)
    {
        GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

        dicEquippedItems.Add((int)itemInfo.wearType, itemInfo.name);

        if (itemInfo.itemSystemType == GItemSystemType.CalcSys)
        {
            CalcSys.SetBodyTypeIndexAndRefresh(itemInfo.wearType, itemInfo.wearTypeIndex, itemInfo.color);
        }

        if(itemInfo.wearType == CalcSysBodyType.Weapon)
        {
            SetFirstAtkModeFromEquippedWeapon();
        }
    }

    /// <summary>
    /// Redraws all equipped CalcSys items; used after LoadPlayer fills the slots and after
    /// gathering.
    /// </summary>
    public void RefreshSpritesBasedInEquippedItems()
    {
        foreach (KeyValuePair<int, string> kvp in dicEquippedItems)
        {
            string itemName = kvp.Value;
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            if(itemInfo.itemSystemType == GItemSystemType.CalcSys)
            {
                CalcSys.SetBodyTypeIndexAndRefresh(itemInfo.wearType, itemInfo.wearTypeIndex, itemInfo.color);
            }
        }
    }

    /// <summary>
    /// Moves occupancy and VPos together, the form to use when the tile changes.
    /// </summary>
    protected void RegisterMoveToNewVirtualPos(int newVPosX, int newVPosY)
    {
        TileManagerScript.UpdatePlayerOccupation(this, VPosX, VPosY, newVPosX, newVPosY);
        VPosX = newVPosX;
        VPosY = newVPosY;
    }

    public bool IsEquipmentSlotOccupied(CalcSysBodyType bodyType)
    {
        return dicEquippedItems.ContainsKey((int)bodyType);   
    }

    /// <summary>
    /// An empty slot throws from the indexer; GetEquippedItem returns null instead.
    /// </summary>
    public string GetItemNameInSlot(CalcSysBodyType bodyType)
    {
        return dicEquippedItems[(int)bodyType];
    }

    public void UnequipItemSlot(CalcSysBodyType bodyType)
    {
        string itemName = dicEquippedItems[(int)bodyType];
        UnequipItem(itemName);
    }

    /// <summary>
    /// Linear search over the slots by item name.
    /// </summary>
    public bool IsItemEquipped(string itemName)
    {
        foreach (KeyValuePair<int, string> kvp in dicEquippedItems)
        {
            if (kvp.Value == itemName)
            {
                return true;
            }
        }
        return false;
    }

    public string GetEquippedItem(CalcSysBodyType where)
    {
        if (dicEquippedItems.ContainsKey((int)where))
        {
            return dicEquippedItems[(int)where];
        }

        return null;
    }
    #endregion

    #region Equipment Attribute Addition
    /// <summary>
    /// Class base value for the attribute from the playerLinage table plus equipment bonuses.
    /// Example: base 5 and items adding 2 and 1 give 8.
    /// </summary>
    public int GetTotalOfAttTakingIntoAccountItemsAndBaseStats(GAttribute att)
    {
        Dictionary<int, int> dicClassDict = GClassLibrary.GetClassAttributes[(int)playerLinage];
        int result = dicClassDict[(int)att];

        result += GetTotalAttributeAdditionByEquippedItems(att);
        return result;
    }

    public int GetTotalAttributeAdditionByEquippedItems(GAttribute att)
    {
        return GetTotalAttributeAdditionByEquippedItems(att, this.dicEquippedItems);
    }

    public static int GetTotalAttributeAdditionByEquippedItemsByDataManager(GAttribute att)
    {
        return GetTotalAttributeAdditionByEquippedItems(att, DataManager.playerData.dicEquippedItems);
    }

    public static int GetTotalAttributeAdditionByEquippedItemsFromDataManager(GAttribute att)
    {
        return GetTotalAttributeAdditionByEquippedItems(att, DataManager.playerData.dicEquippedItems);
    }

    /// <summary>
    /// Shared scratch dictionary for the single-item helpers, cleared and refilled on each call, so
    /// one call's contents replace the previous call's.
    /// </summary>
    static SerializableDictionary<int, string> utilityDicSerializableDictionary = new SerializableDictionary<int, string>();
    public static int GetTotalAttributeAdditionByEquippedItemsFromSingleItem(string itemName, GAttribute att)
    {
        utilityDicSerializableDictionary.Clear();
        utilityDicSerializableDictionary.Add(0, itemName);
        
        return GetTotalAttributeAdditionByEquippedItems(att, utilityDicSerializableDictionary);
    }

    /// <summary>
    /// Sums the chosen attribute's modifier over every item in the given slots; AGI reads
    /// attMod_SPD. Empty slots give 0.
    /// </summary>
    public static int GetTotalAttributeAdditionByEquippedItems(GAttribute att, SerializableDictionary<int, string> dicEquippedItems)
    {
        int result = 0;

        foreach (KeyValuePair<int, string> kvp in dicEquippedItems)
        {
            string itemName = kvp.Value;

            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            switch (att)
            {
                case GAttribute.STR:
                    result += itemInfo.attMod_STR;
                    break;
                case GAttribute.DEX:
                    result += itemInfo.attMod_DEX;
                    break;
                case GAttribute.INT:
                    result += itemInfo.attMod_INT;
                    break;
                case GAttribute.RAD:
                    result += itemInfo.attMod_RAD;
                    break;
                case GAttribute.LCK:
                    result += itemInfo.attMod_LCK;
                    break;
                case GAttribute.AGI:
                    result += itemInfo.attMod_SPD;
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Adds the selected properties over all equipped items. Example: items with ATK 5 and DEF 2,
    /// and ATK 3 and DEF 0, with sumATK and sumDEF set give 10.
    /// </summary>
    public int Get_ATK_DEF_RANGE_FromAllEquippedItems(bool sumATK, bool sumDEF, bool sumRange, bool sumVisionRange)
    {
        int resultToSum = 0;
        
        foreach(KeyValuePair<int, string> kvp in dicEquippedItems)
        {
            string itemName = kvp.Value;
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            resultToSum += (sumATK == true ? itemInfo.prop_ATK : 0) +
                                            (sumDEF == true ? itemInfo.prop_DEF : 0)
                                            + (sumRange == true ? itemInfo.prop_ATK_RANGE : 0)
                                                + (sumVisionRange == true ? itemInfo.prop_VISION_RANGE : 0);
        }

        return resultToSum;
    }

    /// <summary>
    /// Same sum over the saved equipment in DataManager.playerData.
    /// </summary>
    public static int Get_ATK_DEF_RANGE_FromAllEquippedItemsFromDataManager(bool sumATK, bool sumDEF, bool sumRange, bool sumVisionRange)
    {
        int resultToSum = 0;

        foreach (KeyValuePair<int, string> kvp in DataManager.playerData.dicEquippedItems)
        {
            string itemName = kvp.Value;
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            resultToSum += (sumATK == true ? itemInfo.prop_ATK : 0) +
                                            (sumDEF == true ? itemInfo.prop_DEF : 0)
                                            + (sumRange == true ? itemInfo.prop_ATK_RANGE : 0)
                                                + (sumVisionRange == true ? itemInfo.prop_VISION_RANGE : 0); 
        }

        return resultToSum;
    }

    /// <summary>
    /// Same sum for one item by name, through the shared scratch dictionary.
    /// </summary>
    public static int Get_ATK_DEF_RANGE_FromAllEquippedItemsFromSingleItem(string itemNameToUse, bool sumATK, bool sumDEF, bool sumRange, bool sumVisionRange)
    {
        utilityDicSerializableDictionary.Clear();
        utilityDicSerializableDictionary.Add(0, itemNameToUse);

        int resultToSum = 0;

        foreach (KeyValuePair<int, string> kvp in utilityDicSerializableDictionary)
        {
            string itemName = kvp.Value;
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            resultToSum += (sumATK == true ? itemInfo.prop_ATK : 0) +
                                            (sumDEF == true ? itemInfo.prop_DEF : 0)
                                            + (sumRange == true ? itemInfo.prop_ATK_RANGE : 0)
                                                + (sumVisionRange == true ? itemInfo.prop_VISION_RANGE : 0);
        }

        return resultToSum;
    }

    /// <summary>
    /// Total crit chance from equipped items as a float.
    /// </summary>
    public float Get_CRIT_FromAllEquippedItems()
    {
        float resultToSum = 0;

        foreach (KeyValuePair<int, string> kvp in dicEquippedItems)
        {
            string itemName = kvp.Value;
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            resultToSum += itemInfo.prop_CRIT_CHANCE;
        }

        return resultToSum;
    }

    public static float Get_CRIT_FromAllEquippedItemsByDataManager()
    {
        float resultToSum = 0;

        foreach (KeyValuePair<int, string> kvp in DataManager.playerData.dicEquippedItems)
        {
            string itemName = kvp.Value;
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            resultToSum += itemInfo.prop_CRIT_CHANCE;
        }

        return resultToSum;
    }

    public static float Get_CRIT_FromAllEquippedItemsBySingleItem(string itemNameToUse)
    {
        utilityDicSerializableDictionary.Clear();
        utilityDicSerializableDictionary.Add(0, itemNameToUse);

        float resultToSum = 0;

        foreach (KeyValuePair<int, string> kvp in utilityDicSerializableDictionary)
        {
            string itemName = kvp.Value;
            GItemInfo itemInfo = GClassLibrary.GetItemInfo(itemName);

            resultToSum += itemInfo.prop_CRIT_CHANCE;
        }

        return resultToSum;
    }
    #endregion

    #endregion
    #region Attack Queries

    /// <summary>
    /// The owner of this character's actions is the character itself.
    /// </summary>
    public PlayerScript GetOwner()
    {
        return this;
    }
    #endregion

    #region Saving/Loading From DataManager.playerData
    /// <summary>
    /// Writes the main player's live state into DataManager.playerData: world-map cripple
    /// conditions are matched to the flags, scalar stats are copied, and the spell, equipment and
    /// inventory dictionaries are cleared and refilled.
    /// </summary>
    public void SavePlayer()
    {
        // i selects hand (body), eye and foot in turn; a condition is added when the flag is set
        // and absent, and removed when the flag is clear and present.
        for(int i = 1; i <= 3; i++)
        {
            bool condition = false;
            ScriptWorldMapConditionRow.ConditionType cType = ScriptWorldMapConditionRow.ConditionType.Blisters;
            switch (i)
            {
                case 1:
                    condition = is_cripple_body;
                    cType = ScriptWorldMapConditionRow.ConditionType.Cripple_Hand;
                    break;
                case 2:
                    condition = is_cripple_eyes;
                    cType = ScriptWorldMapConditionRow.ConditionType.Cripple_Eye;
                    break;
                case 3:
                    condition = is_cripple_legs;
                    cType = ScriptWorldMapConditionRow.ConditionType.Cripple_Foot;
                    break;
            }

            if(condition && !ScriptWorldMapConditionsContainer.HasCondition(cType))
            {
                ScriptWorldMapConditionsContainer.AddCondition(cType);
            }
            else if(!condition && ScriptWorldMapConditionsContainer.HasCondition(cType))
            {
                ScriptWorldMapConditionsContainer.RemoveCondition(cType);
            }
        }
        
        DataManager.playerData.stat_stamina = stamina;
        DataManager.playerData.playerRace = playerRace;
        DataManager.playerData.playerLinage = playerLinage;
        DataManager.playerData.gPerk1 = gPerk1;
        DataManager.playerData.hp = hp;
        DataManager.playerData.cd = cd;
        DataManager.playerData.maxCd = maxCd;        
        DataManager.playerData.experience = experience;
        DataManager.playerData.slayedEnemies = slayedEnemies;
        DataManager.playerData.isSpellSystemEnabled = isSpellSystemEnabled;
        DataManager.playerData.is_cripple_eyes = is_cripple_eyes;
        DataManager.playerData.is_cripple_body = is_cripple_body;
        DataManager.playerData.is_cripple_legs = is_cripple_legs;

        DataManager.playerData.weaponAttackMode = weaponAttackMode;
        DataManager.playerData.weaponAttackMode_Slot = weaponAttackMode_Slot;

        DataManager.playerData.dicSpellsKnown.Clear();
        foreach (KeyValuePair<int, bool> kvp in dicSpellsKnown)
        {
            DataManager.playerData.dicSpellsKnown.Add(kvp.Key, kvp.Value);
        }

        DataManager.playerData.dicEquippedItems.Clear();
        foreach (KeyValuePair<int, string> kvp in dicEquippedItems)
        {
            DataManager.playerData.dicEquippedItems.Add(kvp.Key, kvp.Value);
        }

        DataManager.playerData.dicOfItems.Clear();
        foreach(KeyValuePair<string, int> kvp in dicOfItems._TDictionary)
        {
            // The item wheel's empty ends, "0None" and "zNone" at 0, are not carried to the save.
            if (kvp.Value > 0)
                DataManager.playerData.dicOfItems.Add(kvp.Key, kvp.Value);
        }
    }

    /// <summary>
    /// Reverse of SavePlayer, called from Init for the main player. Sprites are redrawn right after
    /// the slots load, and the inventory returns without the 0None and zNone placeholders, which
    /// SetupPlayerForItems adds later in Init.
    /// </summary>
    public void LoadPlayer()
    {
        // These three flags are assigned again from playerData below, and those later values are
        // kept.
        is_cripple_body = ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Cripple_Hand);
        is_cripple_legs = ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Cripple_Foot);
        is_cripple_eyes = ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Cripple_Eye);

        stamina = DataManager.playerData.stat_stamina;
        playerRace = DataManager.playerData.playerRace;
        playerLinage = DataManager.playerData.playerLinage;
        gPerk1 = DataManager.playerData.gPerk1;
        cd = DataManager.playerData.cd;
        maxCd = DataManager.playerData.maxCd;        
        experience = DataManager.playerData.experience;
        slayedEnemies = DataManager.playerData.slayedEnemies;
        isSpellSystemEnabled = DataManager.playerData.isSpellSystemEnabled;
        is_cripple_eyes = DataManager.playerData.is_cripple_eyes;
        is_cripple_body = DataManager.playerData.is_cripple_body;
        is_cripple_legs = DataManager.playerData.is_cripple_legs;

        weaponAttackMode = DataManager.playerData.weaponAttackMode;
        weaponAttackMode_Slot = DataManager.playerData.weaponAttackMode_Slot;

        dicSpellsKnown.Clear();
        foreach (KeyValuePair<int, bool> kvp in DataManager.playerData.dicSpellsKnown)
        {
            dicSpellsKnown.Add(kvp.Key, kvp.Value);
        }

        dicEquippedItems.Clear();
        foreach (KeyValuePair<int, string> kvp in DataManager.playerData.dicEquippedItems)
        {
            dicEquippedItems.Add(kvp.Key, kvp.Value);
        }

        RefreshSpritesBasedInEquippedItems();

        dicOfItems.Clear();
        foreach(KeyValuePair<string, int> kvp in DataManager.playerData.dicOfItems)
        {
            string itemName = kvp.Key;
            int itemQty = kvp.Value;

            dicOfItems.Add(itemName, itemQty);
        }
        UpdateMaxHPBasedInStats();
        // Clamped against MaxHP once the equipped items have raised it.
        SetCurrentHP(DataManager.playerData.hp);
    }
    #endregion
    
    /// <summary>
    /// Side a character belongs to, assigned in Init and passed with melee hits and grenades.
    /// </summary>
    public enum AggroChannel
    {
        None,
        Goodies,
        Baddies
    }
}
