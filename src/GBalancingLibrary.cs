/*
 * Holds the game's balancing constants and the formulas that turn a unit's class attributes and
 * equipped-item bonuses into max HP, cooldowns, movement speed, turn counts, hit, evade, cripple
 * and critical rolls, damage, and level from experience. Most formulas look up the base attributes
 * for the unit's linage in GClassLibrary.GetClassAttributes, add item bonuses from PlayerScript,
 * scale by the constants below and clamp. Random outcomes go through RandomHelper.RandResult with
 * an integer percent. Damage is built in fixed steps: item ATK minus target DEF, attribute
 * scaling, an optional roll down to 70%, a level bonus, then the critical roll. Level lookups scan
 * arrLevelsRequiredExp from its highest row down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Every member is static; the mutable shared state is the three item and monster lists, the
/// experience table and utilitySerializableDic.
/// </summary>
public static class GBalancingLibrary
{
	public const bool ENABLE_DEBUGGING_FOR_NON_DIEING_WORLDMAP_STATS_AND_HP = false;
	public const bool ENABLE_DEBUGGING_FOR_WORLDMAP_ACTION_ROWS_SKIP = false;
	/// <summary>
	/// Integer PROB_ values here are whole percents, while the private probability constants
	/// further down are fractions from 0 to 1.
	/// </summary>
	public const int PROB_GOLD_IN_CHEST = 20;
	public const int PROB_OF_LOOT_ON_BARREL = 10;
	public const int EXTRA_ATK_PER_EXPERIENCE_LEVEL = 3;
	public const int REMOVE_STAMINA_FOR_EACH_WORLDMAP_MOVEON = 60;
	public const int PROB_TO_SICK_WITH_LEFTOVERS_NOTGOOD = 30;
	public const int PROB_PARC_TO_FAIL_PACIFIC_APPROACH_TALK = 25;
	public const int PROB_PARC_TO_FAIL_PACIFIC_APPROACH_TRADE = 25;
	public const bool ENABLE_LOG_ENTRY_FORMATION_FOR_GAME_LOGGING_CALL_ON_GAME_ACTIONS = true;
	public const float WORLD_MAP_SECONDS_DELAY_UNTIL_ABLE_TO_MOVE_TO_ANOTHER_TILE = 0.5f;
	public const float STATS_CONSUMPTION_TIME_CHECK = 0.5f;
	public const int MULTIPLIER_STATS_TICK = 2;
	public const int STATS_TICKS_FOR_TEMPERATURE = 14;
	public const int STATS_TICKS_FOR_REST = 10;
	public const int STATS_TICKS_FOR_FOOD = 18;
	public const int STATS_TICKS_FOR_WATER = 14;
	public const int STATS_TICKS_FOR_STAMINA = 4;
	public const int STATS_TICKS_FOR_HP_HURT = 20;
	public const int STAT_INCREASE_PER_WATER_DRINK_FROM_INV = 20;
	public const int STAT_INCREASE_PER_FOOD_EAT_FROM_INV = 20;
	public const int STATS_REMOVE_EACH_TEMPERATURE = 5;
	public const int STATS_REMOVE_EACH_REST = 5;
	public const int STATS_REMOVE_EACH_FOOD = 5;
	public const int STATS_REMOVE_EACH_WATER = 5;
	public const int STATS_ADD_EACH_STAMINA = 10;
	public const float STATS_HP_PARC_TO_LOSE_FROM_MAX_HP_CUZ_OF_STATS = 0.05f;
	public static List<string> LIST_OF_FOOD = new List<string>() { "Raw Fish", "Cooked Fish" };
	public static List<string> LIST_OF_WATER = new List<string>() { "Water Bottle" };
	public static List<string> LIST_OF_MONSTERS_X_WEAK = new List<string>() { "Rat", "Bat", "Cobra", "Eyetur", "Mud", "Ghost", "Skeleton", "Phantom", "Slime", "Scorpion", "Eyes", "MadTree", "Zombie", "Undead", "Cyclops" };
	public const int PROB_SPAWN_ENEMY_WHEN_NO_SPECIAL_PARAMS = 100;
	public const int QTY_OF_WEAPONS_ON_CALC_SYS_FOR_PLAYER_POS_GUN_START_CACHE_FOREACH = 19;
	public const bool ENABLE_REALTIME = false;
	public const bool DISABLE_MELEE_CRITICAL_HIT = true;
	public const float PLAYER_AGGRO_TIMER_SECS_OFF = 500;
	public const float SECS_TO_COOLDOWN_TO_USE_AGAIN_SLAYER = 20.0f;
	public const float DIALOG_LETTER_SPEED = 0.04f;
	public const float SHADOW_MAX_OPACITY = 0.6f;
	public const bool SHADOWS_ENABLED = false;
	public const bool ENABLE_HIDE_WEAPON_WHEN_DIALOGUE = false;
	public const int PROB_LOOT_WHEN_ENEMY_WITHOUT_ENEMY_INFO = 50;
	public const float WASTEBARREL_AFFECT_INTERVAL_SECS = 0.5f;
	public const float MELEE_DIST_TO_PLAYER_PARC_OF_TILEDIAMETER = 0.9f;
	public const float MELEE_ATTACK_SPEED_MULTIPLIER = 0.8f;
	public const float FISHING_CD_SECS = 0.25f;
	public const float WOODCUT_CD_SECS = 0.25f;
	public const float JUMP_TO_WALL_CD_SECS = 0.25f;
	public const int PROB_FISH_SUCCESS = 100;
	public const float CAMERA_FOLLOWUPDATETO_SPEED_PER_FRAME = 0.1f;
	public const float SLAYER_MELEE_DIST_TO_PLAYER_PARC_OF_TILEDIAMETER = 0.25f;
	public const float SLAYER_MELEE_ATTACK_SPEED_MULTIPLIER = 1f;
	public const float SLAYER_CD_SECS = 0.2f;
	public const int HITS_TO_DO_IN_SLAY_TARGET = 5;
	public const float CAMERA_SHAKE_CRIT_DURATION_MULTIPLIER = 1f;
	public const float CAMERA_SHAKE_CRIT_HOWMUCH_MOVES_MULTIPLIER = 2f;
	public const float CAMERA_SHAKE_SPELLSYSTEM_HOWMUCH_MOVES_MULTIPLIER = 0.25f;
	public const float SECS_CD_WHEN_ACTION_GUNS_NOBODY_AT_SCREEN = 0.3f;

	/// <summary>
	/// Cripple chance inputs for Calculate_WillCripple: the 0.5 base is a 50% chance before the DEX
	/// bonus and clamp.
	/// </summary>
	private const float BASE_CRIPLE_CHANCE = 0.5f;
	private const float MAX_PROB_CRIPLE = 1f;
	private const float MIN_PROB_CRIPLE = 0f;
	private const float PROB_CRIPPLE_PER_DEX = 0.01f;
	private const float PROB_NOT_CRIPPLE_PER_STR = 0.01f;
	/// <summary>
	/// Multiplies the shooter's range in GetModifiedATKBasedOnRange when is_cripple_eyes is set, so
	/// a range of 6 becomes 3.
	/// </summary>
	public const float WHEN_CRIPPLED_EYE_MOD_RANGE = 0.50f;
	public const float PROB_MISSSHOT_MOD_ATKMODE_SINGLE = -0.15f;
	public const float PROB_MISSSHOT_MOD_ATKMODE_FATS = -0.15f;
	public const float PROB_MISSSHOT_MOD_ATKMODE_BURST = 0.05f;
	public const float WHEN_CRIPPLED_PROB_MISSHOT_MOD = 0.20f;
	/// <summary>
	/// Added to the AGI-based evade probability in Calculate_Evade_WeaponShot_ResultIsWillHit;
	/// Burst lowers evade by 10 points, Single and FATS raise it by 5.
	/// </summary>
	public const float PROB_EVADE_MOD_ATKMODE_SINGLE = 0.05f;
	public const float PROB_EVADE_MOD_ATKMODE_FATS = 0.05f;
	public const float PROB_EVADE_MOD_ATKMODE_BURST = -0.1f;
	public const float PLAYER_ACTIONTURN_END_DELAY_SECONDS = 0.25f;
	/// <summary>
	/// CalculateQtyOfTurns gives one turn per 3 AGI, capped at 6. HasPlayerEnoughTurnsForAction
	/// checks the mode costs below against the player's turn pool.
	/// </summary>
	public const int AGI_PER_ONE_PLAYERTURN = 3;
	public const int MAX_QTY_OF_PLAYERTURNS_PER_PLAYER = 6;
	public const int REQUIRED_TURNS_FOR_ATKMODE_SINGLE = 1;
	public const int REQUIRED_TURNS_FOR_ATKMODE_BURST = 2;
	public const int REQUIRED_TURNS_FOR_ATKMODE_FATS = 2;
	public const float FLAMETHROWER_INTERVAL_BASE_DURATION = 1f;
	public const float FLAMETHROWER_INTERVAL_BASE_INTERVAL_ATTACK_SECONDS = 0.2f;
	public const float FLAMETHROWER_INTERVAL_BASE_DURATION_INCREASE_PER_EFFECTIVENESS = 0.5f;
	public const float MISSILE_BASE_SPEED = 0.0008f;
	public const float MISSILE_SPEED_MULTIPLIER_FOR_EFFECTIVENESS = 1f;
	public const float ARROW_BASE_SPEED = 0.0016f;
	public const float ARROW_SPEED_MULTIPLIER_FOR_EFFECTIVENESS = 1f;
	public const float ASSAULTRIFLE_BASE_SPEED_INTERVAL_PER_BULLET = 0.15f;
	public const int ASSAULTRIFLE_QTYOFSHOTS_PER_EFFECTIVENESS = 1;
	public const float SMG_BASE_SPEED_INTERVAL_PER_BULLET = 0.10f;
	public const int SMG_QTYOFSHOTS_PER_EFFECTIVENESS = 1;

	private const float PLAYER_WALK_SPEED_FRAME_MULTIPLIER = 0.006f;
	
	/// <summary>
	/// Each point of the attribute removes 2.5% of the base cooldown, and at most 50% can be
	/// removed, so the cap is reached at 20 points.
	/// </summary>
	private const float AGI_MAX_COOLDOWN_REDUCTION_PARC = 0.5f;
	private const float AGI_COOLDOWN_REDUCTION_PER_UNIT = 0.025f;
	private const float STR_MAX_COOLDOWN_REDUCTION_PARC = 0.5f;
	private const float STR_COOLDOWN_REDUCTION_PER_UNIT = 0.025f;
	private const float DEX_MAX_COOLDOWN_REDUCTION_PARC = 0.5f;
	private const float DEX_COOLDOWN_REDUCTION_PER_UNIT = 0.025f;

	private const float ITEMATK_VS_BASEATK_FACTOR = 2.0f;
	/// <summary>
	/// Ranged attack adds 4 per DEX point in CalculateFinalAttack; melee adds 4 per STR point in
	/// CalculateMeleeFinalAttack.
	/// </summary>
	private const float DEX_VS_GUNATK_FACTOR = 4f;
	private const float STR_VS_MELEEATK_FACTOR = 4f;
	private const float GUN_DAMAGE_MIN_MAX_PARC_VS_TOTAL = 0.3f;
	private const float MELEE_DAMAGE_MIN_MAX_PARC_VS_TOTAL = 0.3f;

	/// <summary>
	/// Evade chances are 1% per AGI point. Gunshot evade can reach 100%, melee evade stops at 30%.
	/// </summary>
	private const float MAX_PROB_GUNSHOOT_MISS = 1.0f;
	private const float MIN_PROB_GUNSHOOT_MISS = 0.0f;
	private const float DEX_VS_GUNACCURACY_PER_UNIT = 0.01f;
	private const float MAX_PROB_EVADE_GUNSHOT = 1.0f;
	private const float MIN_PROB_EVADE_GUNSHOT = 0.0f;
	private const float AGI_VS_EVADE_GUNSHOT_PER_UNIT = 0.01f;
	private const float MAX_PROB_EVADE_MELEE = 0.30f;
	private const float MIN_PROB_EVADE_MELEE = 0.0f;
	private const float AGI_VS_EVADE_MELEE_PER_UNIT = 0.01f;

	/// <summary>
	/// Applied last in GetCooldown and GetCooldownThrowable; at 0 both return 0 seconds whatever
	/// the attributes.
	/// </summary>
	private const float GLOBAL_COOLDOWN_MULTIPLIER = 0f;
	private const float ACTION_MOVE_COOLDOWN_BASE = 0.2f;
	private const float AGI_VS_MOVESPEED_FACTOR = 1.2f;
	private const float ACTION_MELEE_COOLDOWN_BASE = 1.0f;
	/// <summary>
	/// Max HP is 40 per STR point, multiplied by 5 for the main player; STR 10 gives 400, or 2000
	/// for the main player.
	/// </summary>
	private const float STR_HP_PER_UNIT = 40.0f;
	private const float MAINPLAYER_VS_ENEMIES_HP_FACTOR = 5f;

	/// <summary>
	/// Critical chance is 1% per DEX point plus the items' crit value, capped at 100%; a crit
	/// multiplies attack by 2.5.
	/// </summary>
	private const float CRIT_MAX_PARC = 1.0f;
	private const float DEX_CRITICAL_HIT_PARC_PER_UNIT = 0.01f;
	private const float CRITICAL_HIT_DAMAGE_MOD = 2.5f;

	/// <summary>
	/// Scratch dictionary reused by CalculateMaxHP_BySingleItem to pass one item where an
	/// equipped-items dictionary is expected.
	/// </summary>
	private static SerializableDictionary<int, string> utilitySerializableDic = new SerializableDictionary<int, string>();



	/// <summary>
	/// Rows are {level, minimum total experience} in ascending order. CalculateLevel and
	/// GetNextLevelInfo scan from the last row and rely on that order. The first row's 0 means any
	/// non-negative experience is at least level 1.
	/// </summary>
	public static int[,] arrLevelsRequiredExp = new int[,]
	{
	{1,0},
	{2,33},
	{3,100},
	{4,300},
	{5,733},
	{6,1500},
	{7,2700},
	{8,4433},
	{9,6800},
	{10,9900},
	{11,13833},
	{12,18700},
	{13,24600},
	{14,31633},
	{15,39900},
	{16,49500},
	{17,60533},
	{18,73100},
	{19,87300},
	{20,103233},
	{21,121000},
	{22,140700},
	{23,162433},
	{24,186300},
	{25,212400},
	{26,240833},
	{27,271700},
	{28,305100},
	{29,341133},
	{30,379900},
	{31,421500},
	{32,466033},
	{33,513600},
	{34,564300},
	{35,618233},
	{36,675500},
	{37,736200},
	{38,800433},
	{39,868300},
	{40,939900},
	{41,1015333},
	{42,1094700},
	{43,1178100},
	{44,1265633},
	{45,1357400},
	{46,1453500},
	{47,1554033},
	{48,1659100},
	{49,1768800},
	{50,1883233},
	{51,2002500},
	{52,2126700},
	{53,2255933},
	{54,2390300},
	{55,2529900},
	{56,2674833},
	{57,2825200},
	{58,2981100},
	{59,3142633},
	{60,3309900},
	{61,3483000},
	{62,3662033},
	{63,3847100},
	{64,4038300},
	{65,4235733},
	{66,4439500},
	{67,4649700},
	{68,4866433},
	{69,5089800},
	{70,5319900},
	{71,5556833},
	{72,5800700},
	{73,6051600},
	{74,6309633},
	{75,6574900},
	{76,6847500},
	{77,7127533},
	{78,7415100},
	{79,7710300},
	{80,8013233},
	{81,8324000},
	{82,8642700},
	{83,8969433},
	{84,9304300},
	{85,9647400},
	{86,9998833},
	{87,10358700},
	{88,10727100},
	{89,11104133},
	{90,11489900},
	{91,11884500},
	{92,12288033},
	{93,12700600},
	{94,13122300},
	{95,13553233},
	{96,13993500},
	{97,14443200},
	{98,14902433},
	{99,15371300},
	{100,15849900}
	};


	public static void HasPlayerEnoughTurnsForAction(PlayerScript player, WeaponAttackMode atkMode, out bool enough, out int turnsRequired)
	{
		turnsRequired = 0;
		enough = false;

		// Reads the turns the player has left in the pool before finding the cost, so the
		// comparison below uses the current pool.
		int turns = TurnsManagerScript.GetQtyOfTurnsPlayerHasInPool(player);
		// One turn is the default cost, which None, Punch and any mode not listed keep; Burst and
		// FATS cost 2.
		turnsRequired = 1;

		switch(atkMode)
		{
			case ( WeaponAttackMode.None ):
				break;
			case ( WeaponAttackMode.Single ):
				turnsRequired = GBalancingLibrary.REQUIRED_TURNS_FOR_ATKMODE_SINGLE;
				break;
			case ( WeaponAttackMode.Burst ):
				turnsRequired = GBalancingLibrary.REQUIRED_TURNS_FOR_ATKMODE_BURST;
				break;
			case ( WeaponAttackMode.FATS ):
				turnsRequired = GBalancingLibrary.REQUIRED_TURNS_FOR_ATKMODE_FATS;
				break;
			case ( WeaponAttackMode.Punch ):
				break;
		}
		// Equal counts are enough: a player with 2 turns can fire Burst, which costs 2.
		enough = turns >= turnsRequired;
	}

	/// <summary>
	/// Convenience overload that takes linage, equipped items and main-player flag from the
	/// PlayerScript instance.
	/// </summary>
	public static int CalculateMaxHP(PlayerScript player)
	{
		return GBalancingLibrary.CalculateMaxHP(player.playerLinage, player.dicEquippedItems, player.isMainPlayer);
	}
	
	public static int CalculateMaxHP(GClass linage, SerializableDictionary<int,string> dicEquippedItems, bool isMainPlayer)
	{
		// HP depends only on STR: the class base plus the STR bonus of the given equipped items.
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)linage];
		int attStat_Str = dicClass[(int)GAttribute.STR];
		attStat_Str += PlayerScript.GetTotalAttributeAdditionByEquippedItems(GAttribute.STR, dicEquippedItems);

		float hp = attStat_Str * STR_HP_PER_UNIT;
		if(isMainPlayer == true)
		{
			hp *= GBalancingLibrary.MAINPLAYER_VS_ENEMIES_HP_FACTOR;
		}
		return (int)Mathf.Round(hp);
	}
	
	/// <summary>
	/// Computes HP as if the single named item were the only source of STR, with no class base, so
	/// an item giving +5 STR yields 200, or 1000 for the main player.
	/// </summary>
	public static int CalculateMaxHP_BySingleItem(string itemNameToUse, bool isMainPlayer)
	{
		// The dictionary is shared across calls, so it is cleared before adding, so that only this
		// item's STR is summed.
		GBalancingLibrary.utilitySerializableDic.Clear();
		GBalancingLibrary.utilitySerializableDic.Add(0, itemNameToUse);
		
		int attStat_Str = 0;
		attStat_Str += PlayerScript.GetTotalAttributeAdditionByEquippedItems(GAttribute.STR, GBalancingLibrary.utilitySerializableDic);
		
		float hp = attStat_Str * STR_HP_PER_UNIT;
		if(isMainPlayer == true)
		{
			hp *= GBalancingLibrary.MAINPLAYER_VS_ENEMIES_HP_FACTOR;
		}
		return (int)Mathf.Round(hp);
	}

	public static float GetCooldown(PlayerScript player, GAttackType type)
	{
		// With no enemies on screen every action is ready at once, so the attribute lookups are
		// skipped.
		if(ScreenManager.listEnemiesInScreen.Count == 0)
    	{
    		return 0f;
    	}
		
		float cd = 0f;
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int attStat_Agi = dicClass[(int)GAttribute.AGI];
		int attStat_Dex = dicClass[(int)GAttribute.DEX];
		int attStat_Str = dicClass[(int)GAttribute.STR];
		attStat_Agi += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.AGI);
		attStat_Dex += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.DEX);
		attStat_Str += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.STR);

		switch (type)
		{
			case GAttackType.Move:
				// Move uses a local cap of 0.1 seconds instead of a fraction of its base. AGI 10
				// gives 10 × 0.025 × 0.2 = 0.05 removed, so 0.15s. AGI 20 or more hits the cap, so
				// 0.1s.
				float maxCdRedParc_Move = 0.1f;
				float result_Move = 0f;
				float cdRed_Move = attStat_Agi * GBalancingLibrary.AGI_COOLDOWN_REDUCTION_PER_UNIT;
				float minimumSeconds_Move = cdRed_Move * GBalancingLibrary.ACTION_MOVE_COOLDOWN_BASE;
				result_Move += minimumSeconds_Move;
				result_Move = Mathf.Clamp(result_Move, 0, maxCdRedParc_Move);
				cd = GBalancingLibrary.ACTION_MOVE_COOLDOWN_BASE - result_Move;
				break;
			case GAttackType.SingleBullet:
			case GAttackType.MultipleBullet:
			case GAttackType.AoE_Weapon:
				// Gun-type attacks take their base cooldown from the equipped weapon's item info,
				// so a weapon with a 1s cooldown and DEX 10 loses 0.25s and ends at 0.75s.
				string nameItemEquipped = player.GetEquippedItem(CalcSysBodyType.Weapon);
				GItemInfo gii = GClassLibrary.GetItemInfo(nameItemEquipped);
				// At most half the weapon's cooldown can be removed. Example: a 1s weapon with DEX
				// 30 would remove 0.75s, which is clamped to 0.5s.
				float maxCdRedParc_Gun = gii.useCooldownSeconds * GBalancingLibrary.DEX_MAX_COOLDOWN_REDUCTION_PARC;
				float result_Gun = 0f;
				float cdRed_Gun = attStat_Dex * GBalancingLibrary.DEX_COOLDOWN_REDUCTION_PER_UNIT;
				float minimumSeconds_Gun = cdRed_Gun * gii.useCooldownSeconds;
				result_Gun += minimumSeconds_Gun;
				result_Gun = Mathf.Clamp(result_Gun, 0, maxCdRedParc_Gun);
				cd = gii.useCooldownSeconds - result_Gun;
				break;
			// Melee works from the fixed 1s base and STR: STR 10 removes 0.25s, giving 0.75s; STR
			// 20 or more gives the 0.5s floor.
			case GAttackType.Melee:
				float maxCdRedParc_Melee = GBalancingLibrary.STR_MAX_COOLDOWN_REDUCTION_PARC * GBalancingLibrary.ACTION_MELEE_COOLDOWN_BASE;
				float result_Melee = 0f;
				float cdRed_Melee = attStat_Str * GBalancingLibrary.STR_COOLDOWN_REDUCTION_PER_UNIT;
				float minimumSeconds_Melee = cdRed_Melee * GBalancingLibrary.ACTION_MELEE_COOLDOWN_BASE;
				result_Melee += minimumSeconds_Melee;
				result_Melee = Mathf.Clamp(result_Melee, 0, maxCdRedParc_Melee);
				cd = GBalancingLibrary.ACTION_MELEE_COOLDOWN_BASE - result_Melee;
				break;
		}
		cd *= GBalancingLibrary.GLOBAL_COOLDOWN_MULTIPLIER;
		return cd;
	}
	
	/// <summary>
	/// Same DEX formula as the gun case, but the base comes from the caller. A 2s throwable with
	/// DEX 20 loses the capped 1s and ends at 1s, before the global multiplier.
	/// </summary>
	public static float GetCooldownThrowable(PlayerScript player, float throwableBaseCDInSeconds)
	{
		if(ScreenManager.listEnemiesInScreen.Count == 0)
    	{
    		return 0f;
    	}
		
		float cd = 0f;
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int attStat_Dex = dicClass[(int)GAttribute.DEX];
		attStat_Dex += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.DEX);

		float maxCdRedParc_Gun = throwableBaseCDInSeconds * GBalancingLibrary.DEX_MAX_COOLDOWN_REDUCTION_PARC;
		float result_Gun = 0f;
		float cdRed_Gun = attStat_Dex * GBalancingLibrary.DEX_COOLDOWN_REDUCTION_PER_UNIT;
		float minimumSeconds_Gun = cdRed_Gun * throwableBaseCDInSeconds;
		result_Gun += minimumSeconds_Gun;
		result_Gun = Mathf.Clamp(result_Gun, 0, maxCdRedParc_Gun);
		cd = throwableBaseCDInSeconds - result_Gun;
		cd *= GBalancingLibrary.GLOBAL_COOLDOWN_MULTIPLIER;
		
		return cd;
	}
	

	public static float GetPlayerSpeedPerFrame(PlayerScript player)
	{
		// Speed is linear in total AGI: 0.0012960001 × 1.2 per AGI point, so AGI 5 gives about
		// 0.0077760 per frame and AGI 0 gives no movement.
		var speedPerFrame = 0.0012960001f;
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int att_Agi = dicClass[(int)GAttribute.AGI];
		att_Agi += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.AGI);
		float speedVsAGI = speedPerFrame * GBalancingLibrary.AGI_VS_MOVESPEED_FACTOR * att_Agi;
		return speedVsAGI;
	}
	
	/// <summary>
	/// Same formula as GetPlayerSpeedPerFrame, but reads linage and equipped items from
	/// DataManager.playerData instead of a PlayerScript, so it works without a live player object.
	/// </summary>
	public static float GetPlayerSpeedPerFrameByDataManager()
	{
		var speedPerFrame = 0.0012960001f;
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)DataManager.playerData.playerLinage];
		int att_Agi = dicClass[(int)GAttribute.AGI];
		att_Agi += PlayerScript.GetTotalAttributeAdditionByEquippedItemsByDataManager(GAttribute.AGI);
		float speedVsAGI = speedPerFrame * GBalancingLibrary.AGI_VS_MOVESPEED_FACTOR * att_Agi;
		return speedVsAGI;
	}
	
	/// <summary>
	/// Counts only the named item's AGI with no class base, giving the speed that item alone
	/// contributes.
	/// </summary>
	public static float GetPlayerSpeedPerFrameBySingleItem(string itemName)
	{
		var speedPerFrame = 0.0012960001f;
		int att_Agi = 0;
		att_Agi += PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromSingleItem(itemName, GAttribute.AGI);
		float speedVsAGI = speedPerFrame * GBalancingLibrary.AGI_VS_MOVESPEED_FACTOR * att_Agi;
		return speedVsAGI;
	}

	/// <summary>
	/// Treats AGI 1 as the floor, about 0.0015552 per frame; a unit with AGI 0 from
	/// GetPlayerSpeedPerFrame would still be slower than this.
	/// </summary>
	public static float GetMinimumPossibleSpeedPerFrame()
	{
		var speedPerFrame = 0.0012960001f;
		int att_Agi = 1;
		float speedVsAGI = speedPerFrame * GBalancingLibrary.AGI_VS_MOVESPEED_FACTOR * att_Agi;
		return speedVsAGI;
	}

	public static int GetModifiedATKBasedOnRange(PlayerScript ownerOfBulletShot, BulletScript bullet)
	{
		int value = -1;
		// The returned value is used as a distance in virtual tiles: within it the bullet keeps
		// its full totalATK.
		float atk = ownerOfBulletShot.Get_ATK_DEF_RANGE_FromAllEquippedItems(false, false, true, false);
		if(ownerOfBulletShot.is_cripple_eyes == true)
		{
			atk *= GBalancingLibrary.WHEN_CRIPPLED_EYE_MOD_RANGE;
		}
		Vector2 currVPos = GameUtils.GetVirtualPos(bullet.gameObject);
		// Distance is the larger of the X and Y offsets from the firing tile, so a diagonal step
		// counts as one tile.
		int distX = Mathf.Abs((int)currVPos.x - bullet.initialVPosX);
		int distY = Mathf.Abs((int)currVPos.y - bullet.initialVPosY);
		int totalDistance = distX>distY ? distX : distY;
		if(totalDistance > atk)
		{
			// Overshoot is clamped to the range itself, so past twice the range the upper fraction
			// is 1. Example: range 4, distance 6 gives overshoot 2, fractions 0.25 and 0.5, and
			// damage between 75% and 50% of totalATK.
			float difference = totalDistance - atk;
			difference = Mathf.Clamp(difference, 0, atk);
			float parc = difference / atk;
			float parcMin = (difference-1) / atk;
			// The lower bound is one tile less overshoot than the upper, so damage is picked from
			// the band between this tile and the previous one.
			float parcRandomized = RandomHelper.GetRandomizedValueFromMinToMax(parcMin, parc);
			value = (int)Mathf.Round(bullet.totalATK * (1 - parcRandomized));
		}
		else
		{
			value = bullet.totalATK;
		}
		return value;
	}
	
	/// <summary>
	/// Ignores the player and returns true on every call.
	/// </summary>
	public static bool CalculateBulletAccuracyHit_ResultIsWillHit(PlayerScript player)
	{
		return true;
	}
	
	public static bool Calculate_Evade_WeaponShot_ResultIsWillHit(PlayerScript player, WeaponAttackMode hitATKMode)
	{
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int att_Agi = dicClass[(int)GAttribute.AGI];
		att_Agi += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.AGI);
		// Base evade is 1% per AGI point. AGI 20 against Burst gives 0.2 − 0.1 = 0.1, so 10 is
		// passed to RandResult; against Single it gives 25.
		float prob = att_Agi * GBalancingLibrary.AGI_VS_EVADE_GUNSHOT_PER_UNIT;

		switch(hitATKMode)
		{
			case ( WeaponAttackMode.None ):
				break;
			case ( WeaponAttackMode.Single ):
				prob += GBalancingLibrary.PROB_EVADE_MOD_ATKMODE_SINGLE;
				break;
			case ( WeaponAttackMode.Burst ):
				prob += GBalancingLibrary.PROB_EVADE_MOD_ATKMODE_BURST;
				break;
			case ( WeaponAttackMode.FATS ):
				prob += GBalancingLibrary.PROB_EVADE_MOD_ATKMODE_FATS;
				break;
			case ( WeaponAttackMode.Punch ):
				break;
		}
		// Clamped to 0..1 before the percent conversion, so the value passed to RandResult stays
		// within 0..100.
		prob = Mathf.Clamp(prob, GBalancingLibrary.MIN_PROB_EVADE_GUNSHOT, GBalancingLibrary.MAX_PROB_EVADE_GUNSHOT);
		
		// The cast truncates toward zero, unlike the crit roll, which rounds the percent.
		return RandomHelper.RandResult((int)(prob*100));
	}
	
	/// <summary>
	/// A base 50% chance, clamped between MIN_PROB_CRIPLE and MAX_PROB_CRIPLE. Before that clamp,
	/// the DEX versus STR difference is limited to 0 or 1, so it adds at most 1%.
	/// </summary>
	public static bool Calculate_WillCripple(PlayerScript player, PlayerScript target)
	{
		int dextery = player.GetTotalOfAttTakingIntoAccountItemsAndBaseStats(GAttribute.DEX);
		int strength = target.GetTotalOfAttTakingIntoAccountItemsAndBaseStats(GAttribute.STR);
		// Example: DEX 15 against STR 10 gives 5, clamped to 1, so the chance is 0.51 and
		// RandResult gets 51.
		float attVsDefAtt = Mathf.Clamp(dextery - strength, 0f, 1f);
		float prob = attVsDefAtt * GBalancingLibrary.PROB_CRIPPLE_PER_DEX;
		prob += GBalancingLibrary.BASE_CRIPLE_CHANCE;
		prob = Mathf.Clamp(prob, GBalancingLibrary.MIN_PROB_CRIPLE, GBalancingLibrary.MAX_PROB_CRIPLE);
		return RandomHelper.RandResult((int)(prob*100));
	}
	
	public static bool Calculate_Evade_Melee_ResultIsWillHit(PlayerScript player)
	{
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int att_Agi = dicClass[(int)GAttribute.AGI];
		att_Agi += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.AGI);
		// AGI 20 gives 20%; AGI 50 gives 0.5, which is clamped to the 30% cap.
		float prob = Mathf.Clamp(att_Agi * GBalancingLibrary.AGI_VS_EVADE_MELEE_PER_UNIT, GBalancingLibrary.MIN_PROB_EVADE_MELEE, GBalancingLibrary.MAX_PROB_EVADE_MELEE);

		return RandomHelper.RandResult((int)(prob*100));
	}
	
	/// <summary>
	/// Rolls the crit and, on success, multiplies the caller's atk in place through ref. The
	/// caller's level bonus is already in atk, so it is multiplied too.
	/// </summary>
	private static void CalculateCriticalAttackChange(PlayerScript playerAttacker, ref float atk, float totalDextery, out bool willBeCriticalHit)
	{
		willBeCriticalHit = false;
		float criticalHitChanceFromItems = playerAttacker.Get_CRIT_FromAllEquippedItems();
		float chanceFromDexterity = totalDextery * GBalancingLibrary.DEX_CRITICAL_HIT_PARC_PER_UNIT;
		float chance = chanceFromDexterity + criticalHitChanceFromItems;
		// Example: DEX 20 with items giving 0.05 is 0.25, rounded to 25 for the roll; negative
		// item values that bring the total to 0 or below skip the roll, so no crit happens.
		chance = Mathf.Clamp(chance, 0, GBalancingLibrary.CRIT_MAX_PARC);
		if(chance > 0)
		{
			int value = (int)Mathf.Round(chance * 100);
			willBeCriticalHit = RandomHelper.RandResult(value);
			if(willBeCriticalHit == true)
			{
				atk = atk * GBalancingLibrary.CRITICAL_HIT_DAMAGE_MOD;
			}
		}
	}
	
	public static int CalculateFinalAttack(PlayerScript player, PlayerScript target, bool randMinMax, out bool isCriticalHit)
	{
		isCriticalHit = false;
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int attStat_Dex = dicClass[(int)GAttribute.DEX];
		attStat_Dex += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.DEX);

		float atk = 0f;
		float atkItems = player.Get_ATK_DEF_RANGE_FromAllEquippedItems(true, false, false, false);
		float defItems = target.Get_ATK_DEF_RANGE_FromAllEquippedItems(false, true, false, false);
		// Armor can only cancel item attack, never go below zero, so a DEF above ATK still leaves
		// the DEX part intact.
		float differenceAtkPerItems = Mathf.Clamp(atkItems - defItems, 0, 1000000f);
		atk += differenceAtkPerItems;
		atk += attStat_Dex * GBalancingLibrary.DEX_VS_GUNATK_FACTOR;
		// The roll lowers attack to somewhere between 70% and 100% of the item-and-DEX total; the
		// level bonus added after is not rolled.
		if(randMinMax == true)
		{
			var min = 0.7f * atk;
			atk = RandomHelper.GetRandomizedValueFromMinToMax(min, atk);
		}
		atk += player.Level * GBalancingLibrary.EXTRA_ATK_PER_EXPERIENCE_LEVEL;

		// Example without the roll: item ATK 30, DEF 10, DEX 10 and level 5 give 20 + 40 + 15 =
		// 75, and a crit makes 187.5, which rounds to 188.
		CalculateCriticalAttackChange(player, ref atk, attStat_Dex, out isCriticalHit);
		
		return (int)Mathf.Round(atk);
	}
	
	/// <summary>
	/// Same pipeline as ranged, but STR drives the base; crit chance still comes from DEX, unless
	/// DISABLE_MELEE_CRITICAL_HIT turns melee crits off.
	/// </summary>
	public static int CalculateMeleeFinalAttack(PlayerScript player, PlayerScript target, bool randMinMax, out bool isCriticalHit)
	{
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int attStat_Str = dicClass[(int)GAttribute.STR];
		attStat_Str += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.STR);
		int attStat_Dex = dicClass[(int)GAttribute.DEX];
		attStat_Dex += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.DEX);

		float atk = 0f;
		float atkItems = player.Get_ATK_DEF_RANGE_FromAllEquippedItems(true, false, false, false);
		float defItems = target.Get_ATK_DEF_RANGE_FromAllEquippedItems(false, true, false, false);
		float differenceAtkPerItems = Mathf.Clamp(atkItems - defItems, 0, 1000000f);
		atk += differenceAtkPerItems;
		// Example: item difference 20 and STR 10 give 60; rolled into 42..60 when randMinMax is
		// set, then 3 per level is added.
		atk += attStat_Str * GBalancingLibrary.STR_VS_MELEEATK_FACTOR;
		if(randMinMax)
		{
			float min = 0.7f * atk;
			atk = RandomHelper.GetRandomizedValueFromMinToMax(min, atk);
		}
		atk += player.Level * GBalancingLibrary.EXTRA_ATK_PER_EXPERIENCE_LEVEL;

		// Set here because the crit helper, which would otherwise assign the out parameter, is
		// skipped while melee crits are disabled.
		isCriticalHit = false;
		if (!GBalancingLibrary.DISABLE_MELEE_CRITICAL_HIT)
		{
			CalculateCriticalAttackChange(player, ref atk, attStat_Dex, out isCriticalHit);
		}
		
		return (int)Mathf.Round(atk);
	}
	
	/// <summary>
	/// Returns the highest level whose threshold is at or below the experience: 150 gives level 3,
	/// because 100 ≤ 150 &lt; 300. Negative experience matches no row and returns -1.
	/// </summary>
	public static int CalculateLevel(int experience)
	{
		int sizeList = arrLevelsRequiredExp.GetLength(0);
		for(int i = sizeList - 1; i >= 0; i--)
		{
			int level = arrLevelsRequiredExp[i,0];
			int requiredExperience = arrLevelsRequiredExp[i,1];
			if(experience >= requiredExperience)
			{
				return level;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// At the table's last level there is no next level: the total is that level's threshold and
	/// nothing remains.
	/// </summary>
	public static void GetNextLevelInfo(int currentExperience, out int totalExpUntilNextLevel, out int expUntilNextLevel)
	{
		// These 10000 values are returned unchanged when no row matches, such as for negative
		// experience, or when the try block throws.
		totalExpUntilNextLevel = 10000;
		expUntilNextLevel = 10000;
		try
		{
			int sizeList = arrLevelsRequiredExp.GetLength(0);
			for(int i = sizeList - 1; i >= 0; i--)
			{
				int level = arrLevelsRequiredExp[i,0];
				int requiredExperience = arrLevelsRequiredExp[i,1];

				if(currentExperience >= requiredExperience)
				{
					int indexNextLvl = i+1;
					if (indexNextLvl >= sizeList)
					{
						totalExpUntilNextLevel = requiredExperience;
						expUntilNextLevel = 0;
						return;
					}
					// The total is the next level's absolute threshold, not the span from the
					// current level: 150 experience gives a total of 300 and 150 remaining.
					int expForNextLevel = arrLevelsRequiredExp[indexNextLvl,1];
					totalExpUntilNextLevel = expForNextLevel;
					expUntilNextLevel = totalExpUntilNextLevel - currentExperience;
					return;
				}
			}
		}
		catch{}
	}
	
	public static int CalculateQtyOfTurns(PlayerScript player)
	{
		Dictionary<int,int> dicClass = GClassLibrary.GetClassAttributes[(int)player.playerLinage];
		int attStat_Agi = dicClass[(int)GAttribute.AGI];
		attStat_Agi += player.GetTotalAttributeAdditionByEquippedItems(GAttribute.AGI);
		// Integer division drops the remainder: AGI 10 gives 3 turns, AGI 20 gives 6, AGI 25 would
		// give 8 but is capped at 6, and AGI below 3 gives 0.
		int qtyOfTurns = attStat_Agi / GBalancingLibrary.AGI_PER_ONE_PLAYERTURN;
		if(qtyOfTurns > GBalancingLibrary.MAX_QTY_OF_PLAYERTURNS_PER_PLAYER)
		{
			qtyOfTurns = GBalancingLibrary.MAX_QTY_OF_PLAYERTURNS_PER_PLAYER;
		}
		return qtyOfTurns;
	}
	
	public static int CalculateExperienceGain(PlayerScript enemy) //playerScript is a monster actually
	{
		// Experience equals the unit's total DEX from base stats and items, so a unit with DEX 12
		// grants 12.
		return enemy.GetTotalOfAttTakingIntoAccountItemsAndBaseStats(GAttribute.DEX);
	}
}//end of class
