/*
 * Holds the game's fixed lookup data as static tables: base attribute rows per GClass, item
 * definitions keyed by item name, and enemy definitions keyed by enemy name. Field initializers
 * build all three dictionaries the first time the type is touched. The static constructor then
 * calls Init, which copies every item's name into the private listOfAllItems array. GetRandomItem
 * draws a name from that array, and GetItemInfo turns a name back into its GItemInfo, so a random
 * pick can go straight into a lookup. The array reflects dicItemsInfo only as it stood at the last
 * Init call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Being static, the class has no instances and no per-object state, and every table exists once
/// and is shared by all callers. Its type initializer runs the field initializers top to bottom and
/// then the static constructor. Any exception in that chain, such as a failed Enum.Parse or a
/// duplicate dictionary key, is rethrown as a TypeInitializationException, and after that every
/// later use of GClassLibrary fails as well.
/// </summary>
public static class GClassLibrary
{
    /// <summary>
    /// This table maps a class to its base attribute values. The outer key is the GClass value cast
    /// to int, so a lookup must use (int)GClass.X. Each inner dictionary maps attribute numbers 1
    /// to 6 to a base value. Every GClass value has a row with all six keys. GClass.None and
    /// WeakMonster, which dicEnemies uses, get 5 in every slot and sum to 30. The nine classes
    /// sum to 50: for example, Metalichts's values 9+12+8+3+4+14, Herbaks's 14+12+10+1+5+8 and
    /// Bluings's 10+10+8+6+8+8.
    /// </summary>
    public static Dictionary<int, Dictionary<int, int>> GetClassAttributes = new Dictionary<int, Dictionary<int, int>>()
    {
		{ (int)GClass.Metalichts,	new Dictionary<int, int>(){ {1,9}, {2,12}, {3,8}, {4,3}, {5,4}, {6,14}} },
		{ (int)GClass.Metaphobos,	new Dictionary<int, int>(){ {1,12}, {2,5}, {3,10}, {4,5}, {5,12}, {6,6}} },
		{ (int)GClass.Herbaks,		new Dictionary<int, int>(){ {1,14}, {2,12}, {3,10}, {4,1}, {5,5}, {6,8}} },
		{ (int)GClass.Evonakes,	new Dictionary<int, int>(){ {1,11}, {2,7}, {3,9}, {4,5}, {5,8}, {6,10}} },
		{ (int)GClass.Erios,		new Dictionary<int, int>(){ {1,14}, {2,14}, {3,4}, {4,5}, {5,5}, {6,8}} },
		{ (int)GClass.Belsuns,		new Dictionary<int, int>(){ {1,13}, {2,9}, {3,14}, {4,4}, {5,2}, {6,8}} },
		{ (int)GClass.Bluings,		new Dictionary<int, int>(){ {1,10}, {2,10}, {3,8}, {4,6}, {5,8}, {6,8}} },
		{ (int)GClass.LightCrawlers,new Dictionary<int, int>(){ {1,10}, {2,5}, {3,8}, {4,10}, {5,10}, {6,7}} },
		{ (int)GClass.Cyradox,	new Dictionary<int, int>(){ {1,10}, {2,8}, {3,13}, {4,8}, {5,3}, {6,7}} },
		{ (int)GClass.None,			new Dictionary<int, int>(){ {1,5}, {2,5}, {3,5}, {4,5}, {5,5}, {6,5}} },
		{ (int)GClass.WeakMonster,	new Dictionary<int, int>(){ {1,5}, {2,5}, {3,5}, {4,5}, {5,5}, {6,5}} },
    };

	/// <summary>
	/// Flat copy of the item names, indexed from 0 to one less than dicItemsInfo.Count as it was
	/// when Init ran, in the order the dictionary's Keys enumeration gave them. It exists because a
	/// Dictionary cannot be indexed by position, and GetRandomItem needs a position. It is null
	/// only until the static constructor finishes, and outside code cannot reach GetRandomItem
	/// before that. Only Init changes it, and it does so by replacing the whole array rather than
	/// editing slots.
	/// </summary>
	static string[] listOfAllItems;

	/// <summary>
	/// Item catalog, keyed by the same string each entry stores in name, so the names Init copies
	/// stay valid keys for GetItemInfo. The collection initializer calls Add for each pair, so a
	/// repeated key throws ArgumentException during type initialization. Every enum field is set
	/// through System.Enum.Parse on a string, so a misspelled member name compiles but throws at
	/// startup. bool.Parse likewise throws on text other than true or false, ignoring case. The
	/// "0None" and "zNone" entries leave lootLevel, weaponType, the WeaponMode fields and
	/// isWorldMapItem unset, so those keep GItemInfo's defaults.
	/// </summary>
	public static Dictionary<string, GItemInfo> dicItemsInfo = new Dictionary<string,GItemInfo>()
	{
		{ "0None"					,new GItemInfo{
			name = "0None",
			description = "none",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,
			
			color = new Color(1,1,1,1),

			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "None" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),

			useCooldownSeconds = 2f,

			basePrice = 50,

			itemUniqueBehaviour_Value_1 = 10,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "none",
			textureName = "none"
		}},
		{ "zNone"					,new GItemInfo{
			name = "zNone",
			description = "none",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,
			
			color = new Color(1,1,1,1),
			
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "None" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),
			
			useCooldownSeconds = 2f,
			
			basePrice = 50,
			
			itemUniqueBehaviour_Value_1 = 10,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "none",
			textureName = "none"
		}},

		{ "Low Health Potion"		,new GItemInfo{
			name = "Low Health Potion",
			description = "Restores health.",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),

			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Use" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "InstantSelf" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "HealthPotion" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),

			useCooldownSeconds = 2f,

			basePrice = 100,

			itemUniqueBehaviour_Value_1 = 500,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_health_potion",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			isWorldMapItem = bool.Parse("false")
		}},

		{ "9mm Pistol - Common"		,new GItemInfo{
			name = "9mm Pistol - Common",
			description = "One of the most common semi-automatic pistols in the world.",
			wearType = CalcSysBodyType.Weapon,
			wearTypeIndex = 3,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 10,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 2,
			prop_VISION_RANGE = 2,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "Pistol" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 1f,
			
			basePrice = 10,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_3",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")
		}},
		{ "9mm Pistol - Rare"		,new GItemInfo{name = "9mm Pistol - Rare",description = "One of the most common semi-automatic pistols in the world. This one has something rare special though, it seems to be lighter and easier to use.",wearType = CalcSysBodyType.Weapon,wearTypeIndex = 3,attMod_STR = 0,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 12,prop_DEF = 0,prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 3,
			prop_VISION_RANGE = 3,
			
			itemEffectiveness = 0,
			
			color = new Color(1,0.5f,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "Pistol" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0.8f,
			
			basePrice = 15,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_3",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Masuke - Legendary"		,new GItemInfo{name = "Masuke - Legendary",description = "Masuke was a legendary cowboy who survived the nuclear bombing at Kendral. This pistol has something magical that makes you feel stronger overall.",wearType = CalcSysBodyType.Weapon,wearTypeIndex = 3,attMod_STR = 2,attMod_DEX = 2,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 13,prop_DEF = 0,prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 4,
			prop_VISION_RANGE = 4,
			
			itemEffectiveness = 0,
			
			color = new Color(0,0.5f,0.5f,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "Pistol" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0.8f,
			
			basePrice = 20,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_3",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},

		{ "M16A4 - Common"		,new GItemInfo{name = "M16A4 - Common",description = "The M16A4 is the fourth generation of the M16 series. It is equipped with a removable carrying handle and a full length quad Picatinny rail for mounting optics and other ancillary devices.",wearType = CalcSysBodyType.Weapon,wearTypeIndex = 1,attMod_STR = 0,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 20,prop_DEF = 0,prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 4,
			prop_VISION_RANGE = 6,
			
			itemEffectiveness = 3,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "AssaultRifle" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 2f,
			
			basePrice = 20,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_1",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "M16A4 - Rare"		,new GItemInfo{name = "M16A4 - Rare",description = "The M16A4 is the fourth generation of the M16 series. It is equipped with a removable carrying handle and a full length quad Picatinny rail for mounting optics and other ancillary devices.",wearType = CalcSysBodyType.Weapon,wearTypeIndex = 1,attMod_STR = 0,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 25,prop_DEF = 0,prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 5,
			prop_VISION_RANGE = 6,
			
			itemEffectiveness = 3,
			
			color = new Color(1,0.5f,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "AssaultRifle" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 1.5f,
			
			basePrice = 30,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_1",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "MISAA - Legendary"		,new GItemInfo{name = "MISAA - Legendary",description = "MISAA was developed in the early stages of the Great Scavenger War 10 years after the nuclear bombing, which was used among the most prepared scavengers and greatly helped them win the war.",wearType = CalcSysBodyType.Weapon,wearTypeIndex = 1,attMod_STR = 0,attMod_DEX = 4,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 30,prop_DEF = 0,prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 4,
			
			prop_ATK_RANGE = 6,
			prop_VISION_RANGE = 6,
			
			itemEffectiveness = 4,
			
			color = new Color(0,0.5f,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "AssaultRifle" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 1.5f,
			
			basePrice = 30,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_1",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},

		{ "UMP - Common"		,new GItemInfo{name = "UMP - Common",description = "Few weapons could last as much as the UMP did during the Great Scavenger War. Its rate of fire, portability and light weight makes it a great weapon in any arsenal.",wearType = CalcSysBodyType.Weapon,wearTypeIndex = 6,attMod_STR = 0,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 5,prop_DEF = 0,prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 2,
			prop_VISION_RANGE = 4,
			
			itemEffectiveness = 6,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "SMG" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0.5f,
			
			basePrice = 10,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_6",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "UMP - Rare"		,new GItemInfo{name = "UMP - Rare",description = "Few weapons could last as much as the UMP did during the Great Scavenger War. Its rate of fire, portability and light weight makes it a great weapon in any arsenal.",wearType = CalcSysBodyType.Weapon,wearTypeIndex = 6,attMod_STR = 0,attMod_DEX = 1,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 5,prop_DEF = 0,prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 3,
			prop_VISION_RANGE = 4,
			
			itemEffectiveness = 6,
			
			color = new Color(0,0.5f,0.5f,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "SMG" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0.4f,
			
			basePrice = 20,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_6",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Yatusa"		,new GItemInfo{name = "Yatusa",
			description = "The Belsuns had a secret on their arsenal. They found a way to modify an ordinary UMP to make it fire faster and deal more damage overall. Only a few Yatusa were manufactured.",
			wearType = CalcSysBodyType.Weapon,
			wearTypeIndex = 6,
			attMod_STR = 0,
			attMod_DEX = 1,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 10,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0.1f,
			
			lootLevel = 4,
			
			prop_ATK_RANGE = 4,
			prop_VISION_RANGE = 4,
			
			itemEffectiveness = 7,
			
			color = new Color(0,0.5f,0.5f,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "SMG" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0.4f,
			
			basePrice = 30,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_6",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Burst" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ) ,
			isWorldMapItem = bool.Parse("false")}},

		{ "Soldier Armor"		,new GItemInfo{name = "Soldier Armor",description = "Whenever you see someone wearing this armor, it will make you remember the good old military days. This armor was a basic option before the bomb droped from the sky.",wearType = CalcSysBodyType.Body,wearTypeIndex = 2,attMod_STR = 1,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 10,prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 200,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_2",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Improved Soldier Armor"		,new GItemInfo{name = "Improved Soldier Armor",description = "Whenever you see someone wearing this armor it will make you remember the good old military days. This armor was a basic option before the bomb droped from the sky.",wearType = CalcSysBodyType.Body,wearTypeIndex = 8,attMod_STR = 1,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 15,prop_CRIT_CHANCE = 0,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,0.6f,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 300,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_8",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Commander Armor"		,new GItemInfo{name = "Commander Armor",description = "This is a fine armor usually crafted and assigned to a military commander. Not only it provides great defense but makes you feel stronger overall while wearing it.",wearType = CalcSysBodyType.Body,wearTypeIndex = 11,attMod_STR = 3,attMod_DEX = 2,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 30,prop_CRIT_CHANCE = 0.01f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 500,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_11",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Navy Soldier Armor"		,new GItemInfo{name = "Navy Soldier Armor",description = "The navy was one of the deadliest military organizations back in the old days. After the nukes, some equipment was stored and scavenged by people from the wasteland.",wearType = CalcSysBodyType.Body,wearTypeIndex = 3,attMod_STR = 1,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 25,prop_CRIT_CHANCE = 0.02f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 400,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_3",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Steel Armor"		,new GItemInfo{name = "Steel Armor",description = "Bright and hard, always faithful to its wearer, very popular among the wealthy people of the wasteland.",wearType = CalcSysBodyType.Body,wearTypeIndex = 4,attMod_STR = 5,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 40,prop_CRIT_CHANCE = 0,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 600,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_4",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Scavenger Armor"		,new GItemInfo{name = "Scavenger Armor",description = "Made from all sorts of scrap, this armor provides a decent amount of defense while giving you enough space to aim weapons.",wearType = CalcSysBodyType.Body,wearTypeIndex = 10,attMod_STR = 1,attMod_DEX = 1,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 20,prop_CRIT_CHANCE = 0.01f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 350,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_10",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Ranger Armor"		,new GItemInfo{name = "Ranger Armor",description = "Provides great defense and overall stats.",wearType = CalcSysBodyType.Body,wearTypeIndex = 6,attMod_STR = 1,attMod_DEX = 1,attMod_INT = 1,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 2,prop_ATK = 0,prop_DEF = 30,prop_CRIT_CHANCE = 0.05f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 600,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_6",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Priest Armor"		,new GItemInfo{name = "Priest Armor",description = "There is something magical about this armor.",wearType = CalcSysBodyType.Body,wearTypeIndex = 7,attMod_STR = 0,attMod_DEX = 0,attMod_INT = 3,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 10,prop_CRIT_CHANCE = 0,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 500,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_7",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Blood Armor"		,new GItemInfo{name = "Blood Armor",description = "Much blood was shed by the wearer of this armor, there is something evil around it that makes you feel uncomfortable, but at the same time powerful.",wearType = CalcSysBodyType.Body,wearTypeIndex = 5,attMod_STR = 2,attMod_DEX = 2,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 2,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 50,prop_CRIT_CHANCE = 0.2f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 800,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_body_5",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},

		{ "Soldier Legs"		,new GItemInfo{name = "Soldier Legs",description = "Whenever you see someone wearing these legs, it will make you remember the good old military days. These legs were a basic option before the bomb droped from the sky.",wearType = CalcSysBodyType.Legs,wearTypeIndex = 2,attMod_STR = 1,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 5,prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 200,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_legs_2",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Steel Legs"		,new GItemInfo{name = "Steel Legs",description = "Bright and hard, always faithful to its wearer, very popular among the wealthy people of the wasteland.",wearType = CalcSysBodyType.Legs,wearTypeIndex = 3,attMod_STR = 2,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 20,prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 600,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_legs_3",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Blood Legs"		,new GItemInfo{name = "Blood Legs",description = "Much blood was shed by the wearer of these legs there is something evil around them that makes you feel uncomfortable, but at the same time powerful.",wearType = CalcSysBodyType.Legs,wearTypeIndex = 4,attMod_STR = 3,attMod_DEX = 1,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 1,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 25,prop_CRIT_CHANCE = 0.15f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 800,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_legs_4",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Priest Legs"		,new GItemInfo{name = "Priest Legs",description = "There is something magical about these legs.",wearType = CalcSysBodyType.Legs,wearTypeIndex = 5,attMod_STR = 0,attMod_DEX = 0,attMod_INT = 3,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 10,prop_CRIT_CHANCE = 0,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 500,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_legs_5",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Scavenger Legs"		,new GItemInfo{name = "Scavenger Legs",description = "These are a fine legs usually crafted and assigned to a military commander. Not only it provides great defense but makes you feel stronger overall while wearing it.",wearType = CalcSysBodyType.Legs,wearTypeIndex = 6,attMod_STR = 1,attMod_DEX = 1,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 15,prop_CRIT_CHANCE = 0.01f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 350,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_legs_6",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},

		{ "Soldier Helmet"		,new GItemInfo{name = "Soldier Helmet",description = "Whenever you see someone wearing this helmet, it will make you remember the good old military days. This armor was a basic option before the bomb droped from the sky.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 2,attMod_STR = 1,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 5,prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 200,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_2",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Steel Helmet"		,new GItemInfo{name = "Steel Helmet",description = "Whenever you see someone wearing this helmet it will make you remember the good old military days. This helmet was a basic option before the bomb droped from the sky.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 4,attMod_STR = 2,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 10,prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 600,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_4",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Blood Helmet"		,new GItemInfo{name = "Blood Helmet",description = "Much blood was shed by the wearer of this helmet there is something evil around them that makes you feel uncomfortable, but at the same time powerful.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 5,attMod_STR = 2,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 1,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 15,prop_CRIT_CHANCE = 0.05f,
			
			lootLevel = 3,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 800,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_5",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Ranger Helmet"		,new GItemInfo{name = "Ranger Helmet",description = "Provides great defense and overall stats.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 8,attMod_STR = 1,attMod_DEX = 1,attMod_INT = 1,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 2,prop_ATK = 0,prop_DEF = 12,prop_CRIT_CHANCE = 0.02f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 600,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_8",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Commander Helmet"		,new GItemInfo{name = "Commander Helmet",description = "This is a fine helmet usually crafted and assigned to a military commander. Not only it provides great defense but makes you feel stronger overall while wearing it.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 16,attMod_STR = 2,attMod_DEX = 1,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 15,prop_CRIT_CHANCE = 0.01f,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 500,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_16",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Improved Soldier Helmet"		,new GItemInfo{name = "Improved Soldier Helmet",description = "Whenever you see someone wearing this helmet it will make you remember the good old military days. This helmet was a basic option before the bomb droped from the sky.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 9,attMod_STR = 1,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 10,prop_CRIT_CHANCE = 0,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,0.6f,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 300,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_9",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Infiltrator Helmet"		,new GItemInfo{name = "Infiltrator Helmet",description = "Infiltration tactics requires the best equipment available. This helmet is forged with the best materials available on the Wasteland.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 23,attMod_STR = 3,attMod_DEX = 0,attMod_INT = 0,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 30,prop_CRIT_CHANCE = 0.2f,
			
			lootLevel = 4,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 900,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_23",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},
		{ "Priest Helmet"		,new GItemInfo{name = "Priest Helmet",description = "There is something magical about this helmet.",wearType = CalcSysBodyType.Hair,wearTypeIndex = 15,attMod_STR = 0,attMod_DEX = 0,attMod_INT = 2,attMod_LCK = 0,attMod_RAD = 0,attMod_SPD = 0,prop_ATK = 0,prop_DEF = 5,prop_CRIT_CHANCE = 0,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),useCooldownSeconds = 0f,
			
			basePrice = 500,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_helm_15",textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")}},

		{ "Rocket launcher - Common",new GItemInfo{ description = "A Rockwell BigBazooka rocket launcher.",
			name = "Rocket launcher - Common",
			wearType = CalcSysBodyType.Weapon,
			wearTypeIndex = 7,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 100,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 1f,

			lootLevel = 2,

			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 8,
			
			itemEffectiveness = 1,

			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "Missile" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 2.5f,
			
			basePrice = 200,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_7",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")
		}},
		{ "Sniper Rifle - Common",new GItemInfo{ description = "A DKS-501 Sniper Rifle. Excellent long range projectile weapon. ",
			name = "Sniper Rifle - Common",
			wearType = CalcSysBodyType.Weapon,
			wearTypeIndex = 14,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 400,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,

			lootLevel = 2,

			prop_ATK_RANGE = 8,
			prop_VISION_RANGE = 8,
			
			itemEffectiveness = 1,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "SniperRifle" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 2f,
			
			basePrice = 100,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_14",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")
		}},

		{ "Frag Grenade",new GItemInfo{  description = "A generic fragmentation grenade. Contains a small amount of high explosives, the container itself forming most of the damaging fragments. Explodes on contact.",
			name = "Frag Grenade",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 300,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,

			lootLevel = 2,

			prop_ATK_RANGE = 8,
			prop_VISION_RANGE = 8,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Use" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "SelectAnywhere" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "FragGrenade" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),
			
			useCooldownSeconds = 0.5f,
			
			basePrice = 200,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_frag_grenade",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")
		}},
		{ "Flame Thrower",new GItemInfo{ description = "A Flambe 450 model flamethrower, varmiter variation. Fires a short spray of extremely hot, flammable liquid. Requires specialized fuel to work properly.",
			name = "Flame Thrower",
			wearType = CalcSysBodyType.Weapon,
			wearTypeIndex = 5,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 10,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,

			lootLevel = 2,

			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 8,
			
			itemEffectiveness = 1,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "FlameThrower" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 2f,
			
			basePrice = 80,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_5",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")
		}},

		{ "Wooden Bow - Common",new GItemInfo{ description = "A bow made of wooden.",
			name = "Wooden Bow - Common",
			wearType = CalcSysBodyType.Weapon,
			wearTypeIndex = 19,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 20,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,

			lootLevel = 2,

			prop_ATK_RANGE = 12,
			prop_VISION_RANGE = 12,
			
			itemEffectiveness = 1,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "Bow" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 1f,
			
			basePrice = 20,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_19",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")
		}},

		{ "Shotgun",new GItemInfo{ description = "Someone took the time to chop the last few inches off the barrel and stock of this shotgun. Now, the wide spread of this hand-cannon's short-barreled shots makes it perfect for short-range crowd control.",
			name = "Shotgun",
			wearType = CalcSysBodyType.Weapon,
			wearTypeIndex = 2,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 220,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0.2f,

			lootLevel = 2,

			prop_ATK_RANGE = 1,
			prop_VISION_RANGE = 2,
			
			itemEffectiveness = 1,
			
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Equip" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "CalcSys" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "Shotgun" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 1f,
			
			basePrice = 70,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_calc_sys_wep_2",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "Single" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "FATS" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")
		}},

		{ "Gold",new GItemInfo{ description = "After the nuclear war the Gold remained the currency of choice.",
			name = "Gold",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "None" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "HealthPotion" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 0f,
			
			basePrice = 1,
			
			itemUniqueBehaviour_Value_1 = 500,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_coins",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("true")
		}},
		
		{ "Raw Fish",new GItemInfo{ description = "A raw fish.",
			name = "Raw Fish",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,
			
			lootLevel = 2,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Use" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "SelectAnywhere" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "HealthPotion" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),
			
			useCooldownSeconds = 0f,
			
			basePrice = 100,
			
			itemUniqueBehaviour_Value_1 = 500,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_fish_raw",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("true")
		}},
		
		{ "Cooked Fish",new GItemInfo{ description = "A cooked fish, it looks delicious to you.",
			name = "Cooked Fish",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,

			lootLevel = 2,

			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "Use" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "InstantSelf" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "HealthPotion" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),
			
			useCooldownSeconds = 0f,
			
			basePrice = 100,
			
			itemUniqueBehaviour_Value_1 = 500,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_fish_cooked",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("true")
		}},
		
		{ "Wood Logs",new GItemInfo{ description = "A wood logs",
			name = "Wood Logs",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "None" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "SelectAnywhere" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "HealthPotion" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),
			
			useCooldownSeconds = 0f,
			
			basePrice = 30,
			
			itemUniqueBehaviour_Value_1 = 500,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_woodlogs",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("true")
		}},
		
		{ "Stone",new GItemInfo{ description = "A stone",
			name = "Stone",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,
			
			lootLevel = 1,
			
			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "None" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "SelectAnywhere" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "HealthPotion" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),
			
			useCooldownSeconds = 0f,
			
			basePrice = 30,
			
			itemUniqueBehaviour_Value_1 = 500,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_stone",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("true")
		}},

		{ "Master Key",new GItemInfo{ description = "This key will open any door in the Wasteland. It is said this door has magical properties.",
			name = "Master Key",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,

			lootLevel = 2,

			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "None" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "OpenDoor" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "Destroy" ),
			
			useCooldownSeconds = 0f,
			
			basePrice = 100,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_door_key",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("false")
		}},
		
		{ "Water Bottle",new GItemInfo{ description = "A bottle full of clean water.",
			name = "Water Bottle",
			wearType = CalcSysBodyType.None,
			wearTypeIndex = 0,
			attMod_STR = 0,
			attMod_DEX = 0,
			attMod_INT = 0,
			attMod_LCK = 0,
			attMod_RAD = 0,
			attMod_SPD = 0,
			prop_ATK = 0,
			prop_DEF = 0,
			prop_CRIT_CHANCE = 0,

			lootLevel = 2,

			prop_ATK_RANGE = 0,
			prop_VISION_RANGE = 0,
			
			itemEffectiveness = 0,
			
			color = new Color(1,1,1,1),
			dragSelfBehaviour = (GDragSelfBehaviour)System.Enum.Parse( typeof(GDragSelfBehaviour), "None" ),
			itemUsageType = (GItemUsageType)System.Enum.Parse( typeof(GItemUsageType), "None" ),
			itemUniqueBehaviour = (GItemUniqueBehaviour)System.Enum.Parse( typeof(GItemUniqueBehaviour), "None" ),
			itemSystemType = (GItemSystemType)System.Enum.Parse( typeof(GItemSystemType), "Regular" ),
			weaponType = (GWeaponType)System.Enum.Parse( typeof(GWeaponType), "None" ),
			behaviourAfterUse = (GItemBehaviourAfterUse)System.Enum.Parse( typeof(GItemBehaviourAfterUse), "None" ),
			
			useCooldownSeconds = 0f,
			
			basePrice = 100,
			
			itemUniqueBehaviour_Value_1 = 0,
			itemUniqueBehaviour_Value_2 = 0,
			itemUniqueBehaviour_Value_3 = 0,
			spriteName = "spr_items_waterbottle",
			textureName = "tex_items_1",
			WeaponMode_1 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_2 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ),
			WeaponMode_3 = (WeaponAttackMode)System.Enum.Parse( typeof(WeaponAttackMode), "None" ) ,
			isWorldMapItem = bool.Parse("true")
		}},

	};

	/// <summary>
	/// Enemy definitions are keyed by the same string as their Name field. AIBehaviourName and
	/// DialogueName are strings resolved elsewhere, so a typo shows up only when that lookup fails.
	/// Several enemies share "Simple Melee Monster". The CustomLinage values are GClass members;
	/// WeakMonster has the plain row in GetClassAttributes. An InitialAggroChannel string that does not
	/// exist in PlayerScript.AggroChannel throws at class initialization.
	/// </summary>
	public static Dictionary<string, GEnemy> dicEnemies = new Dictionary<string,GEnemy>()
	{
		{ "Jail Guard",new GEnemy{
			Name = "Jail Guard",
			AIBehaviourName = "Jail Guard",
			DialogueName = string.Empty,

			CalcSys_H = 1,
			CalcSys_A = 1,
			CalcSys_B = 4,
			CalcSys_F = 4,
			CalcSys_L = 3,
			CalcSys_W = 0,
			
			SpawnProb = 1f,

			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 0,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "None" ),
			
			// AUDIO ==================

			OptionalSoundStepFilename = string.Empty,
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = string.Empty,
			
			// AUDIO ==================
		}},
		{ "Saviour",new GEnemy{
			Name = "Saviour",
			AIBehaviourName = "Saviour",
			DialogueName = "Saviour First",

			CalcSys_H = 6,
			CalcSys_A = 1,
			CalcSys_B = 6,
			CalcSys_F = 1,
			CalcSys_L = 6,
			CalcSys_W = 1,
			
			SpawnProb = 1f,

			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Goodies" ),
			
			LootChance = 0,
			
			MaxHP = 0,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "None" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = string.Empty,
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = string.Empty,
			
			// AUDIO ==================
		}},

		{ "Demon Sign",new GEnemy{
			Name = "Demon Sign",
			AIBehaviourName = "Demon Sign",
			DialogueName = "Demon Sign",
			
			CalcSys_H = 1,
			CalcSys_A = 1,
			CalcSys_B = 1,
			CalcSys_F = 3,
			CalcSys_L = 1,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Goodies" ),
			
			LootChance = 0,
			
			MaxHP = 0,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "None" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = string.Empty,
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = string.Empty,
			
			// AUDIO ==================
		}},

		{ "Calaco",new GEnemy{Name = "Calaco",
			AIBehaviourName = "Calaco",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 0,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "None" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = string.Empty,
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = string.Empty,
			
			// AUDIO ==================
		}},

		{ "IntroGoodBot",new GEnemy{
			Name = "IntroGoodBot",
			AIBehaviourName = "Simple Bot Follower",
			DialogueName = string.Empty,
			
			CalcSys_H = 6,
			CalcSys_A = 1,
			CalcSys_B = 6,
			CalcSys_F = 1,
			CalcSys_L = 6,
			CalcSys_W = 1,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Goodies" ),
			
			LootChance = 0,
			
			MaxHP = 0,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "None" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = string.Empty,
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = string.Empty,
			
			// AUDIO ==================
		}},
		{ "IntroBadBot",new GEnemy{
			Name = "IntroBadBot",
			AIBehaviourName = "Simple Bad Bot Intro",
			DialogueName = string.Empty,
			
			CalcSys_H = 20,
			CalcSys_A = 1,
			CalcSys_B = 5,
			CalcSys_F = 1,
			CalcSys_L = 4,
			CalcSys_W = 1,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 0,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "None" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = string.Empty,
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = string.Empty,
			
			// AUDIO ==================
		}},
		
		{ "Rat",new GEnemy{
			Name = "Rat",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "rat_step",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "rat_die",
			
			// AUDIO ==================
		}},
		
		{ "Bat",new GEnemy{
			Name = "Bat",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			OptionalSoundStepFilename = "bat_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "bat_die",
			
			// AUDIO ==================
		}},
		
		{ "Cobra",new GEnemy{
			Name = "Cobra",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "cobra_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "cobra_die",
			
			// AUDIO ==================
		}},

		{ "Eyetur",new GEnemy{
			Name = "Eyetur",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "eyetur_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "eyetur_die",
			
			// AUDIO ==================
		}},

		{ "Mud",new GEnemy{
			Name = "Mud",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "mud_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "mud_die",
			
			// AUDIO ==================
		}},

		{ "Ghost",new GEnemy{
			Name = "Ghost",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			OptionalSoundStepFilename = "ghost_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "ghost_die",
			
			// AUDIO ==================
		}},

		{ "Skeleton",new GEnemy{
			Name = "Skeleton",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			OptionalSoundStepFilename = "skeleton_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "skeleton_die",
			
			// AUDIO ==================
		}},

		{ "Phantom",new GEnemy{
			Name = "Phantom",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "phantom_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "phantom_die",
			
			// AUDIO ==================
		}},

		{ "Slime",new GEnemy{
			Name = "Slime",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "slime_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "slime_die",
			
			// AUDIO ==================
		}},

		{ "Scorpion",new GEnemy{
			Name = "Scorpion",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			OptionalSoundStepFilename = "scorpion_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "scorpion_die",
			
			// AUDIO ==================
		}},

		{ "Eyes",new GEnemy{
			Name = "Eyes",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "eyes_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "eyes_die",
			
			// AUDIO ==================
		}},

		{ "MadTree",new GEnemy{
			Name = "MadTree",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "madtree_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "madtree_die",
			
			// AUDIO ==================
		}},

		{ "Zombie",new GEnemy{
			Name = "Zombie",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "zombie_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "zombie_die",
			
			// AUDIO ==================
		}},

		{ "Undead",new GEnemy{
			Name = "Undead",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "undead_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "undead_die",
			
			// AUDIO ==================
		}},

		{ "Cyclops",new GEnemy{
			Name = "Cyclops",
			AIBehaviourName = "Simple Melee Monster",
			DialogueName = string.Empty,
			
			CalcSys_H = 0,
			CalcSys_A = 0,
			CalcSys_B = 0,
			CalcSys_F = 0,
			CalcSys_L = 0,
			CalcSys_W = 0,
			
			SpawnProb = 1f,
			
			InitialAggroChannel = (PlayerScript.AggroChannel)System.Enum.Parse( typeof(PlayerScript.AggroChannel), "Baddies" ),
			
			LootChance = 0,
			
			MaxHP = 20,
			
			CustomLinage = (GClass)System.Enum.Parse( typeof(GClass), "WeakMonster" ),
			
			// AUDIO ==================
			
			OptionalSoundStepFilename = "cyclops_die",
			OptionalSoundRandomSayFilename = string.Empty,
			OptionalSoundDieFileName = "cyclops_die",
			
			// AUDIO ==================
		}},
	};

	/// <summary>
	/// A static constructor runs exactly once, after all the static field initializers above have
	/// run in source order, so dicItemsInfo is fully populated when Init reads it. Because the
	/// constructor is declared explicitly, the runtime initializes the type on the first access to
	/// any static member rather than at an earlier point of its own choosing. As a result,
	/// listOfAllItems is filled before GetRandomItem or GetItemInfo can run.
	/// </summary>
	static GClassLibrary()
	{
		// Init is called here, after every field initializer, instead of from an initializer of
		// its own. An initializer placed above dicItemsInfo would make Init read a null
		// dictionary, so this placement keeps the call independent of the textual order of the
		// fields.
		Init();
	}

	/// <summary>
	/// Returns the name of a uniformly chosen item, leaving out whatever names sit in slots 0 and 1
	/// of listOfAllItems. The result is a name, not a GItemInfo; pass it to GetItemInfo to get the
	/// definition. Each call draws one value from UnityEngine.Random's shared generator, so it also
	/// advances the sequence that other UnityEngine.Random calls see.
	/// </summary>
	public static string GetRandomItem()
	{
		// UnityEngine.Random.Range with int arguments includes the lower bound and excludes the
		// upper, so the result lies between 2 and Count minus 1. With the 47 entries defined
		// above, that is 2 to 46: 45 possible indices, each with chance 1/45, and indices 0 and 1
		// never come up. The upper bound is read from dicItemsInfo, not from
		// listOfAllItems.Length, so the two agree only while the dictionary has neither grown nor
		// shrunk since the last Init.
		int valorAleatorio = UnityEngine.Random.Range( 2 , dicItemsInfo.Count );
		
		// If entries were added to dicItemsInfo after Init and Init was not called again, the
		// index can point past the end of the array, and this line throws
		// IndexOutOfRangeException. If entries were removed, the returned name may no longer be a
		// key. Calling Init after any change to dicItemsInfo keeps the index and the names in
		// step.
		return listOfAllItems[valorAleatorio];
	}

	/// <summary>
	/// Rebuilds listOfAllItems from the current contents of dicItemsInfo. It is public, so code
	/// that adds or removes items at run time can call it again to bring GetRandomItem back in
	/// step. The new array is stored in listOfAllItems before it is filled, so while the loop runs
	/// the field briefly holds an array whose later slots are still null. Any reference taken to
	/// the previous array keeps the old names.
	/// </summary>
	public static void Init()
	{
		// Sized to the dictionary's Count at this moment, one slot per entry. With the catalog
		// above that is 47 slots, indices 0 to 46. An empty dictionary gives a zero-length array,
		// and the loop below then does nothing.
		listOfAllItems = new string[dicItemsInfo.Count];
		
		// The counter index tracks the next free slot in listOfAllItems. It ends equal to
		// dicItemsInfo.Count.
		int index = 0;
		
		// Walks the keys in the dictionary's enumeration order, which decides which names land in
		// slots 0 and 1 and therefore which two GetRandomItem skips. Adding or removing a
		// dictionary entry inside this loop would make the enumerator throw
		// InvalidOperationException. Each pass does a second lookup with the same key to reach the
		// entry's value.
		foreach( string key in dicItemsInfo.Keys )
		{
			// This stores the item's name field rather than the key. For example, if a key were
			// "Stone" but its name were "Rock", the random pick would return "Rock", and
			// GetItemInfo("Rock") would throw.
			listOfAllItems[index] = dicItemsInfo[key].name;
			
			// The counter advances only after the store, so the first key lands in slot 0 and the
			// last key in the final slot. Each key therefore fills exactly one slot: no slot is
			// left null and none is written twice.
			index ++;
		}
		
	}
	
	/// <summary>
	/// Looks up an item definition by exact, case-sensitive name using the dictionary's default
	/// string comparer. A name from GetRandomItem works here as long as each entry's name matches
	/// its key, as it does for every entry above. An unknown name throws KeyNotFoundException and a
	/// null name throws ArgumentNullException. Callers that cannot be sure a name exists can use
	/// dicItemsInfo.TryGetValue directly instead.
	/// </summary>
	public static GItemInfo GetItemInfo( string itemName )
	{
		// A miss does not fall back to the "0None" entry; the indexer's exception goes straight to
		// the caller.
		return dicItemsInfo[itemName];
	}

    
}
