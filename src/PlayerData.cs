/*
 * Serializable save-state container for the player. It holds survival stats, world-map position,
 * quest flags, combat and status values, and dictionaries for discovered tiles, named variables,
 * tile data, items, known spells and equipped items. Nested structs give those dictionaries
 * serializable keys and values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class PlayerData {
    
    // stats
    public int stat_hunger;
    public int stat_thirst;
    public int stat_rest;
    public int stat_temperature;
    public int stat_stamina;

    // GPS
    public int worldMapPosX;
    public int worldMapPosY;

    // GPS Level start
    public int worldMapPosX_StartForAllLevels; // we dont save the level in the save game... it is a save game save point between levels loads
    public int worldMapPosY_StartForAllLevels;

    // quests
    public bool spokenToDemonSign;

    //Other
    public string gamePhaseAt;

    public int hp;
    public float cd;
    public float maxCd;
    public int vPosX;
    public int vPosY;

    // Stats
    public int experience;
    public int slayedEnemies;
    public bool isSpellSystemEnabled;
    public int checkFoodTicks;
    public int checkWaterTicks;
    public int checkTicks_Temperature;
    public int checkTicks_Rest;
    public int checkTicks_Stamina;
    public int checkTicks_HP_Hurt;
    public bool is_cripple_eyes;
    public bool is_cripple_body;
    public bool is_cripple_legs;
    public WeaponAttackMode weaponAttackMode;
    public int weaponAttackMode_Slot;
    
    // Stats
    public SerializableDictionary<VPos, bool> dicDiscoveredWorldMapTiles = new SerializableDictionary<VPos, bool>();
    public List<string> listWorldMapGameLog= new List<string>();
    public SerializableDictionary<string, string> dicNamedVariables = new SerializableDictionary<string, string>();
    public SerializableDictionary<VPos, WorldMapTileSerializableData> dicWorldMapTiles = new SerializableDictionary<VPos, WorldMapTileSerializableData>();
    /// <summary>
    /// Keyed by item name, with one integer per entry.
    /// </summary>
    public SerializableDictionary<string, int> dicOfItems = new SerializableDictionary<string, int>();
    
    /// <summary>
    /// Field initializers give every fresh instance these race, lineage, perk and sound settings.
    /// </summary>
    public GRace playerRace = GRace.Human;
    public GClass playerLinage = GClass.Belsuns;
    public GPerk gPerk1 = GPerk.Alchemist;
    public bool setting_EnableSound = true;
    public bool setting_EnableMusic = true;
    public SerializableDictionary<int, bool> dicSpellsKnown = new SerializableDictionary<int, bool>();
    /// <summary>
    /// Same int-slot-to-item-name shape as the dictionary that IsItemEquipped scans.
    /// </summary>
    public SerializableDictionary<int, string> dicEquippedItems = new SerializableDictionary<int, string>();

    [Serializable]
    public struct VPos
    {
        public int X;
        public int Y;

        public VPos(int X, int Y)
        {
            this.X = X;
            this.Y = Y;
        }
    }

    [Serializable]
    public struct WorldMapActionOption
    {
        public ScriptWorldMapActionRow.RowType rowType;
        public int param_int;
        public string param_str;
    }

    [Serializable]
    public struct WorldMapTileSerializableData
    {
        public TileScript.Theme themeToLoad;
        public List<int> listIntSeeds;
        public int layoutID;
        public SerializableDictionary<VPos, List<string>> listCacheValuesAtPoses;
        public int seedForAddorn;
        public List<WorldMapActionOption> listOptionsToShow;
    }

}
