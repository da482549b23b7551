using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gameplay scene's manager: the statics that pick which level the next gameplay load builds,
/// the data that levels are built from, and the spawn calls the rest of the game uses.
/// </summary>
public class GameManagerScript : MonoBehaviour
{
    public static GameManagerScript _inst;

    public PlayerScript _MainPlayer;
    public GameObject goRaining;
    public AudioClip[] audioScreams;

    // Set before a gameplay load to pick what it builds: a big zone, a random dungeon from a
    // layout, or the custom layout customLayoutOfTypeCustomToLoad, and the theme to use.
    public static bool useCustomSpawnPointInBigZone = false;
    public static PlayerData.VPos customSpawnPointInBigZone_Enemy;
    public static bool loadBigZone = false;
    public static string bigZoneToLoad = string.Empty;
    public static bool loadRandomDungeon = false;
    /// <summary>
    /// The layout a random dungeon (loadRandomDungeon) is built from, set by whoever loads one.
    /// </summary>
    public static int loadRandomDungeon_LayoutIDToLoad = -1;
    public static bool loadRandomDungeon_RandomlySortAllZonesBeforeAssign = false;
    public static List<int> loadRandomDungeon_ListParcConfForZoneAssignation = new List<int>();
    public static int customLayoutOfTypeCustomToLoad;
    public static bool useCustomTheme = false;
    public static bool enableBigZoneOverrideOfCustomTheme = false;
    public static TileScript.Theme customTheme = TileScript.Theme.None;

    /// <summary>
    /// Turned off while FATS or a dialogue drives the camera, and back on when they finish.
    /// </summary>
    public static bool ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = true;
    /// <summary>
    /// Full while no FATS view covers the level; FATS fades it to 0.
    /// </summary>
    public static float shadowsOpacity = 1.0f;

    public static TileScript.Theme CurrentLayoutTheme;
    public static Zone zoneCurrentlyIn;
    public static List<ZoneLayout> listZonesLayout = new List<ZoneLayout>();
    public static List<AITextLine> listAITextLines = new List<AITextLine>();
    public static List<Teleport_Point> listTPoints = new List<Teleport_Point>();

    public class Teleport_Point
    {
        public Vector2 fromVirtualPos;
    }

    /// <summary>
    /// Zone of every tile of the level built, read each frame for zoneCurrentlyIn.
    /// </summary>
    static Dictionary<Vector2, Zone> dicZonePerTile = new Dictionary<Vector2, Zone>();

    void Awake()
    {
        _inst = this;
        // Before any Start of the scene: TurnsManagerScript's lists are made here.
        GamePoolableManager.RecycleAll();
    }

    /// <summary>
    /// Builds the level the statics ask for: a big zone, a random dungeon of a layout, or a custom
    /// layout; then the hero on its spawn tile, the world objects and enemies, and the exits.
    /// </summary>
    void Start()
    {
        LoadLayouts();
        PrepareStaticGamePoolableUsageAndZonesPerma();

        listTPoints.Clear();
        dicZonePerTile.Clear();
        zoneCurrentlyIn = null;

        // Nodes of the whole level by tile, stamped zone by zone.
        Dictionary<Vector2, List<ZoneNode>> dicLevelNodes = new Dictionary<Vector2, List<ZoneNode>>();
        Vector2 spawnVPos;

        if (loadBigZone)
        {
            BigZone bigZone = listBigZones.Find(t => t.unique_id == bigZoneToLoad);
            CurrentLayoutTheme = (useCustomTheme && !enableBigZoneOverrideOfCustomTheme) ? customTheme : bigZone.theme_to_use;

            // A big zone is placed like a zone on layout cell (0,0).
            ZoneLayoutNode node = new ZoneLayoutNode();
            Zone zone = new Zone()
            {
                zone_type = ZoneType.Custom,
                camera_zoom_range = bigZone.camera_zoom_range,
                shadow_overlay_opacity = bigZone.shadow_overlay_opacity,
                enemy_difficulty = bigZone.enemy_difficulty,
                dicListZoneNodes = bigZone.dicListZoneNodes,
                layoutNodeAssigned = node
            };
            node.assigned_zone = zone;
            StampZone(zone, node.vPosCenter, dicLevelNodes);
            spawnVPos = node.vPosCenter + new Vector2(bigZone.player_spawn_local_x, bigZone.player_spawn_local_y);
        }
        else
        {
            int layoutID = loadRandomDungeon ? loadRandomDungeon_LayoutIDToLoad : customLayoutOfTypeCustomToLoad;
            ZoneLayout layout = listZonesLayout.Find(t => t.unique_id == layoutID);
            CurrentLayoutTheme = useCustomTheme ? customTheme : layout.themeNumber;

            for (int i = 0; i < layout.listZoneLayoutNodes.Count; i++)
            {
                ZoneLayoutNode node = layout.listZoneLayoutNodes[i];
                Zone zone;
                if (loadRandomDungeon)
                {
                    // One seed per node, used again from the first when there are fewer seeds.
                    int seed = loadRandomDungeon_ListParcConfForZoneAssignation.Count > 0 ?
                        loadRandomDungeon_ListParcConfForZoneAssignation[i % loadRandomDungeon_ListParcConfForZoneAssignation.Count] : Random.Range(0, 10001);
                    zone = PickZone((ZoneType)System.Enum.Parse(typeof(ZoneType), node.type.ToString()), seed);
                }
                else
                {
                    zone = listZones.Find(t => t.unique_id == node.CustomZoneID);
                }
                node.assigned_zone = zone;
                StampZone(zone, node.vPosCenter, dicLevelNodes);
            }

            // Neighbouring cells are joined through the middle of their facing walls.
            foreach (ZoneLayoutNode node in layout.listZoneLayoutNodes)
            {
                foreach (ZoneLayoutNode other in layout.listZoneLayoutNodes)
                {
                    Vector2 dir = other.zonePos - node.zonePos;
                    if (Mathf.Abs(dir.x) + Mathf.Abs(dir.y) != 1)
                    {
                        continue;
                    }
                    Vector2 edge = node.vPosCenter + dir * 5;
                    Vector2 across = new Vector2(dir.y, dir.x);
                    int size = node.assigned_zone.connector_size;
                    for (int k = 0; k < size; k++)
                    {
                        dicLevelNodes[edge + across * (k - (size - 1) / 2)] = new List<ZoneNode>()
                        {
                            new ZoneNode() { zone_node_type = ZoneNodeType.tile, code = (int)TileName.t_tile_theme1_floor_regular }
                        };
                    }
                }
            }

            // A custom layout names its spawn cell; a random dungeon starts in its first cell.
            ZoneLayoutNode spawnNode = layout.listZoneLayoutNodes[0];
            if (!loadRandomDungeon)
            {
                spawnNode = layout.listZoneLayoutNodes.Find(t => t.zonePos == new Vector2(layout.customLayoutNodeSpawnX, layout.customLayoutNodeSpawnY));
            }
            spawnVPos = spawnNode.SpawnPoint + spawnNode.playerSpawnLocalZoneOffset;
        }

        // Tiles and exits first, so the hero and the objects find the ground they stand on.
        foreach (KeyValuePair<Vector2, List<ZoneNode>> kvp in dicLevelNodes)
        {
            int vPosX = (int)kvp.Key.x;
            int vPosY = (int)kvp.Key.y;
            foreach (ZoneNode zoneNode in kvp.Value)
            {
                switch (zoneNode.zone_node_type)
                {
                    case ZoneNodeType.tile:
                        List<TileProperty> properties;
                        int zIndex;
                        TileManagerScript.GetTileProperties((TileName)zoneNode.code, out properties, out zIndex);
                        SpawnTile((TileName)zoneNode.code, properties, vPosX, vPosY, zIndex);
                        break;
                    case ZoneNodeType.transport_up:
                    case ZoneNodeType.transport_down:
                    case ZoneNodeType.transport_lateral:
                        listTPoints.Add(new Teleport_Point() { fromVirtualPos = kvp.Key });
                        ScriptTorchLight.SpawnDoorPortal(vPosX, vPosY);
                        break;
                }
            }
        }

        _MainPlayer.Init((int)spawnVPos.x, (int)spawnVPos.y, PlayerScript.AggroChannel.Goodies);

        foreach (KeyValuePair<Vector2, List<ZoneNode>> kvp in dicLevelNodes)
        {
            foreach (ZoneNode zoneNode in kvp.Value)
            {
                if (zoneNode.zone_node_type == ZoneNodeType.special)
                {
                    SpawnSpecial((GamePoolableObjects)zoneNode.code, zoneNode.specialStrParams, (int)kvp.Key.x, (int)kvp.Key.y);
                }
            }
        }

        TileScript.ChangeCameraBackgroundBasedInTheme();
    }

    void Update()
    {
        Zone zone;
        if (dicZonePerTile.TryGetValue(new Vector2(_MainPlayer.VPosX, _MainPlayer.VPosY), out zone))
        {
            zoneCurrentlyIn = zone;
        }

        if (ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE && zoneCurrentlyIn != null)
        {
            ScreenManager.SetOrthoCameraInTilesRangeSmooth(zoneCurrentlyIn.camera_zoom_range);
            ScreenManager.SmoothUpdateShadowOverlayOpacity(zoneCurrentlyIn.shadow_overlay_opacity * shadowsOpacity);
        }

        // The hero leaves once a step ends on an exit.
        if (ScriptSceneLoaderControl.isStarting || _MainPlayer.IsActionOnGoing())
        {
            return;
        }
        foreach (Teleport_Point teleportPoint in listTPoints)
        {
            if (teleportPoint.fromVirtualPos == new Vector2(_MainPlayer.VPosX, _MainPlayer.VPosY))
            {
                DoIfPlayerIsOnPortal();
                ScriptSceneLoaderControl.StartLoadScene("scene_world_map_old");
                return;
            }
        }
    }

    /// <summary>
    /// The pooled objects outlive scenes, so the level's own go back to the pool with it.
    /// </summary>
    void OnDestroy()
    {
        GamePoolableManager.RecycleAllActivePoolableObjects();
    }

    /// <summary>
    /// The seed, 0 to 10000, is the point of the zones' summed pick_prob that picks the zone.
    /// </summary>
    static Zone PickZone(ZoneType zoneType, int seed)
    {
        List<Zone> listCandidates = listZones.FindAll(t => t.zone_type == zoneType);
        if (loadRandomDungeon_RandomlySortAllZonesBeforeAssign)
        {
            for (int i = listCandidates.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                Zone swap = listCandidates[i];
                listCandidates[i] = listCandidates[j];
                listCandidates[j] = swap;
            }
        }

        float totalProb = 0;
        foreach (Zone zone in listCandidates)
        {
            totalProb += zone.pick_prob;
        }

        float pickAt = seed / 10000f * totalProb;
        float sumProb = 0;
        foreach (Zone zone in listCandidates)
        {
            sumProb += zone.pick_prob;
            if (pickAt <= sumProb)
            {
                return zone;
            }
        }
        return listCandidates[listCandidates.Count - 1];
    }

    /// <summary>
    /// Copies the zone's nodes into the level around centre; a later zone on the same tile
    /// replaces what was there.
    /// </summary>
    static void StampZone(Zone zone, Vector2 centre, Dictionary<Vector2, List<ZoneNode>> dicLevelNodes)
    {
        foreach (KeyValuePair<Vector2, List<ZoneNode>> kvp in zone.dicListZoneNodes)
        {
            Vector2 vPos = centre + kvp.Key;
            dicLevelNodes[vPos] = kvp.Value;
            dicZonePerTile[vPos] = zone;
        }
    }

    /// <summary>
    /// A special node's code is the pool object it places; its text is what that object needs: the
    /// enemy's name (none marks where ScriptEvent spawns its enemies), the event's behaviour, "wall"
    /// for a torch on a wall, "jail" for a jail door, "walkable" for decor a step can cross, or
    /// "item#quantity" for an item on the floor.
    /// </summary>
    void SpawnSpecial(GamePoolableObjects objectType, string strParams, int vPosX, int vPosY)
    {
        switch (objectType)
        {
            case GamePoolableObjects.EnemyPlayer:
                if (strParams.Length == 0)
                {
                    customSpawnPointInBigZone_Enemy = new PlayerData.VPos(vPosX, vPosY);
                }
                else
                {
                    SpawnEnemy(strParams, vPosX, vPosY);
                }
                break;
            case GamePoolableObjects.Event:
                ScriptEvent.SpawnEvent(strParams);
                break;
            case GamePoolableObjects.PickableFloorWeapon:
                string[] itemAndQty = strParams.Split('#');
                SpawnPickableFloorWeapon(vPosX, vPosY, itemAndQty[0], int.Parse(itemAndQty[1]));
                break;
            case GamePoolableObjects.TorchLight:
                ScriptTorchLight.SpawnTorchLight(vPosX, vPosY, strParams == "wall");
                break;
            case GamePoolableObjects.DoorLocked:
                if (strParams == "jail")
                {
                    ScriptDoorLocked.SpawnJailDoorLocked(vPosX, vPosY);
                }
                else
                {
                    ScriptDoorLocked.SpawnWoodenDoorLocked(vPosX, vPosY);
                }
                break;
            case GamePoolableObjects.RandomDecor:
                if (strParams == "walkable")
                {
                    ScriptRandomDecor.SpawnRandomDecor_WALKABLE(vPosX, vPosY);
                }
                else
                {
                    ScriptRandomDecor.SpawnRandomDecor_NONWALKABLE(vPosX, vPosY);
                }
                break;
            case GamePoolableObjects.Chest:
                ScriptChest.SpawnChest(vPosX, vPosY);
                break;
            case GamePoolableObjects.WoodenBarrel:
                ScriptWoodenBarrel.SpawnWoodenBarrel(vPosX, vPosY);
                break;
            case GamePoolableObjects.WasteBarrel:
                ScriptWasteBarrel.SpawnBarrel(vPosX, vPosY);
                break;
            case GamePoolableObjects.WasteFloor:
                ScriptWasteBarrel.SpawnWasteFloor(vPosX, vPosY);
                break;
            case GamePoolableObjects.FishingSpot:
                ScriptFishingSpot.SpawnFishingSpot(vPosX, vPosY);
                break;
            case GamePoolableObjects.WoodTree:
                ScriptWoodTree.SpawnWoodTree(vPosX, vPosY);
                break;
            case GamePoolableObjects.StonePick:
                ScriptWoodTree.SpawnStonePick(vPosX, vPosY);
                break;
            case GamePoolableObjects.Bush:
                ScriptBush.SpawnBush(vPosX, vPosY);
                break;
        }
    }

    /// <summary>
    /// Reads the layouts from Resources/Layouts.txt (format described at its top) once; later calls
    /// keep the list already loaded.
    /// </summary>
    public static void LoadLayouts()
    {
        if (listZonesLayout.Count > 0)
        {
            return;
        }

        ZoneLayout layout = null;
        foreach (string rawLine in TextReaderUtil.LoadTextFileToList("Layouts"))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }

            string[] fields = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (fields[0] == "layout")
            {
                layout = new ZoneLayout() { listZoneLayoutNodes = new List<ZoneLayoutNode>() };
                SetFields(layout, fields);
                listZonesLayout.Add(layout);
            }
            else
            {
                ZoneLayoutNode node = new ZoneLayoutNode();
                SetFields(node, fields);
                layout.listZoneLayoutNodes.Add(node);
            }
        }
    }

    static List<Zone> listZones;
    static List<BigZone> listBigZones;

    /// <summary>
    /// Reads the zones and big zones (Resources/Zones.txt, BigZones.txt) and the behaviour lines
    /// (Resources/AIBehaviours.txt) once; the formats are described at the top of each file.
    /// </summary>
    public static void PrepareStaticGamePoolableUsageAndZonesPerma()
    {
        if (listZones != null)
        {
            return;
        }

        listZones = new List<Zone>();
        listBigZones = new List<BigZone>();
        LoadZonesFile("Zones");
        LoadZonesFile("BigZones");

        listAITextLines.Clear();
        string behaviourName = string.Empty;
        string moduleName = string.Empty;
        foreach (string line in TextReaderUtil.LoadTextFileToList("AIBehaviours"))
        {
            string val = line.Trim();
            if (val.Length == 0 || val.StartsWith("#"))
            {
                continue;
            }
            if (val.StartsWith("behaviour "))
            {
                behaviourName = val.Substring("behaviour ".Length);
            }
            else if (val.StartsWith("module "))
            {
                moduleName = val.Substring("module ".Length);
            }
            else
            {
                listAITextLines.Add(new AITextLine() { behaviour_name = behaviourName, module_name = moduleName, val = val });
            }
        }
    }

    /// <summary>
    /// "key C NODE + NODE" names what character C places; "zone"/"bigzone" lines with name=value
    /// fields start a map whose rows follow until "end", the first row at offset y +5 and the first
    /// column at offset x -5 from the centre.
    /// </summary>
    static void LoadZonesFile(string fileName)
    {
        Dictionary<char, string> dicKeys = new Dictionary<char, string>();
        Dictionary<Vector2, List<ZoneNode>> dicNodes = null;
        int row = 0;

        foreach (string line in TextReaderUtil.LoadTextFileToList(fileName))
        {
            if (dicNodes != null)
            {
                if (line.Trim() == "end")
                {
                    dicNodes = null;
                    continue;
                }
                for (int column = 0; column < line.Length; column++)
                {
                    if (!dicKeys.ContainsKey(line[column]))
                    {
                        continue;
                    }
                    Vector2 offset = new Vector2(column - 5, 5 - row);
                    List<ZoneNode> listNodes = new List<ZoneNode>();
                    foreach (string nodeText in dicKeys[line[column]].Split(new string[] { " + " }, System.StringSplitOptions.None))
                    {
                        listNodes.Add(ReadZoneNode(nodeText.Trim(), (int)offset.x, (int)offset.y));
                    }
                    dicNodes[offset] = listNodes;
                }
                row++;
                continue;
            }

            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] fields = line.Trim().Split(' ');
            if (fields[0] == "key")
            {
                dicKeys[line.Trim()[4]] = line.Trim().Substring(6);
                continue;
            }

            dicNodes = new Dictionary<Vector2, List<ZoneNode>>();
            row = 0;
            if (fields[0] == "zone")
            {
                Zone zone = new Zone() { dicListZoneNodes = dicNodes };
                SetFields(zone, fields);
                listZones.Add(zone);
            }
            else
            {
                BigZone bigZone = new BigZone() { dicListZoneNodes = dicNodes };
                SetFields(bigZone, fields);
                listBigZones.Add(bigZone);
            }
        }
    }

    /// <summary>
    /// "tile TILENAME", "special POOLOBJECT [text]" or a transport kind.
    /// </summary>
    static ZoneNode ReadZoneNode(string nodeText, int offsetX, int offsetY)
    {
        string[] words = nodeText.Split(new char[] { ' ' }, 3);
        ZoneNode zoneNode = new ZoneNode()
        {
            zone_node_type = (ZoneNodeType)System.Enum.Parse(typeof(ZoneNodeType), words[0]),
            offsetX = offsetX,
            offsetY = offsetY,
            specialStrParams = words.Length > 2 ? words[2] : string.Empty
        };
        if (zoneNode.zone_node_type == ZoneNodeType.tile)
        {
            zoneNode.code = (int)System.Enum.Parse(typeof(TileName), words[1]);
        }
        else if (zoneNode.zone_node_type == ZoneNodeType.special)
        {
            zoneNode.code = (int)System.Enum.Parse(typeof(GamePoolableObjects), words[1]);
        }
        return zoneNode;
    }

    /// <summary>
    /// Sets the properties named by "name=value" fields; enums take their names, positions "x,y".
    /// </summary>
    static void SetFields(object obj, string[] fields)
    {
        for (int i = 1; i < fields.Length; i++)
        {
            string[] nameValue = fields[i].Split('=');
            System.Reflection.PropertyInfo property = obj.GetType().GetProperty(nameValue[0]);
            object value;
            if (property.PropertyType.IsEnum)
            {
                value = System.Enum.Parse(property.PropertyType, nameValue[1]);
            }
            else if (property.PropertyType == typeof(Vector2))
            {
                string[] xy = nameValue[1].Split(',');
                value = new Vector2(int.Parse(xy[0]), int.Parse(xy[1]));
            }
            else
            {
                value = System.Convert.ChangeType(nameValue[1], property.PropertyType, System.Globalization.CultureInfo.InvariantCulture);
            }
            property.SetValue(obj, value);
        }
    }

    /// <summary>
    /// Writes the hero back into the save before the world map loads, so the level's loot, HP and
    /// experience last.
    /// </summary>
    public static void DoIfPlayerIsOnPortal()
    {
        _inst._MainPlayer.SavePlayer();
        DataManager.SavePlayerData();
    }

    // Shadows are off (GBalancingLibrary.SHADOWS_ENABLED), so there is nothing to refresh.
    public void RefreshShadows()
    {
    }

    public static void ChangeSpriteSortingLayer(SpriteRenderer spriteRenderer, string sortingLayerName)
    {
        spriteRenderer.sortingLayerName = sortingLayerName;
    }

    public static void ChangeSpriteSortingLayer(SpriteRenderer spriteRenderer, string sortingLayerName, int sortingOrder)
    {
        spriteRenderer.sortingLayerName = sortingLayerName;
        spriteRenderer.sortingOrder = sortingOrder;
    }

    /// <summary>
    /// Stops every pooled sound player; each one recycles itself on its next Update.
    /// </summary>
    public static void StopAllAudios()
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(GamePoolableObjects.SoundPlayer.ToString()))
        {
            go.GetComponent<SoundPlayerScript>().audioSource.Stop();
        }
    }

    /////	TOASTS

    public ScriptGameToast SpawnGameToast(string text, Color color, bool lastForever, float secondsToLast)
    {
        return ScriptGameToast.SpawnGameToast(text, color, lastForever, secondsToLast);
    }

    /// <summary>
    /// Follows goToAttachTo for two seconds.
    /// </summary>
    public ScriptMiniGameToast SpawnMiniGameToast(GameObject goToAttachTo, string text, Color color)
    {
        ScriptMiniGameToast toast = GamePoolableManager.Spawn<ScriptMiniGameToast>(GamePoolableObjects.MiniGameToast);
        toast.Init(text, goToAttachTo, color, false, 2f);
        return toast;
    }

    /// <summary>
    /// Stays at position for two seconds, outlined in black.
    /// </summary>
    public ScriptMiniGameToast SpawnMiniGameToast(Vector3 position, string text, Color color)
    {
        return SpawnMiniGameToast(position, text, color, Color.black);
    }

    public ScriptMiniGameToast SpawnMiniGameToast(Vector3 position, string text, Color color, Color outlineTextColor)
    {
        ScriptMiniGameToast toast = GamePoolableManager.Spawn<ScriptMiniGameToast>(GamePoolableObjects.MiniGameToast);
        toast.Init(text, position, color, false, 2f, outlineTextColor);
        return toast;
    }

    /// <summary>
    /// The MiniVarGameToast prefab carries a ScriptMiniGameToast too.
    /// </summary>
    public ScriptMiniGameToast SpawnMiniVarGameToast(Vector3 position, string text, Color color, Color outlineTextColor)
    {
        ScriptMiniGameToast toast = GamePoolableManager.Spawn<ScriptMiniGameToast>(GamePoolableObjects.MiniVarGameToast);
        toast.Init(text, position, color, false, 2f, outlineTextColor);
        return toast;
    }

    /////	CHARACTERS

    /// <summary>
    /// Spawns an entry of GClassLibrary.dicEnemies. Entries with a CalcSys configuration get the
    /// human body dressed that way; entries without one get the monster sprites of their name.
    /// </summary>
    public EnemyScript SpawnEnemy(string enemyName, int vPosX, int vPosY)
    {
        GEnemy gEnemy = GClassLibrary.dicEnemies[enemyName];
        bool hasHumanBody = gEnemy.CalcSys_H > 0;

        EnemyScript es = GamePoolableManager.Spawn<EnemyScript>(GamePoolableObjects.EnemyPlayer);
        es.Init(vPosX, vPosY, DeadPartScript.DeadPartType.human, gEnemy.Name, gEnemy.DialogueName, gEnemy.AIBehaviourName,
            gEnemy.InitialAggroChannel, gEnemy.LootChance, gEnemy.MaxHP, gEnemy.CustomLinage, hasHumanBody ? string.Empty : enemyName);

        if (hasHumanBody)
        {
            // Init clears the configuration and rolls a random one, so the entry's is set after it.
            es.CalcSys.dicCalcBodySysConfs[(int)CalcSysBodyType.Hair] = gEnemy.CalcSys_H;
            es.CalcSys.dicCalcBodySysConfs[(int)CalcSysBodyType.FaceAccesory] = gEnemy.CalcSys_A;
            es.CalcSys.dicCalcBodySysConfs[(int)CalcSysBodyType.Face] = gEnemy.CalcSys_F;
            es.CalcSys.dicCalcBodySysConfs[(int)CalcSysBodyType.Body] = gEnemy.CalcSys_B;
            es.CalcSys.dicCalcBodySysConfs[(int)CalcSysBodyType.Legs] = gEnemy.CalcSys_L;
            es.CalcSys.dicCalcBodySysConfs[(int)CalcSysBodyType.Weapon] = gEnemy.CalcSys_W;
            es.CalcSys.Init();
        }
        return es;
    }

    public EnemyScript SpawnEnemyOrc(int vPosX, int vPosY, string enemyName, string dialogueName, string aiBehaviourName, PlayerScript.AggroChannel aggroChannel, int lootChance, int customMaxHP, GClass customLinage, string monsterNameForAltCalcSysIfApplies)
    {
        EnemyScript es = GamePoolableManager.Spawn<EnemyScript>(GamePoolableObjects.EnemyPlayer);
        es.Init(vPosX, vPosY, DeadPartScript.DeadPartType.orc, enemyName, dialogueName, aiBehaviourName, aggroChannel, lootChance, customMaxHP, customLinage, monsterNameForAltCalcSysIfApplies);
        return es;
    }

    /////	ITEMS AND TILES

    public PickableFloorWeaponScript SpawnPickableFloorWeapon(int vPosX, int vPosY, string itemName, int quantity)
    {
        PickableFloorWeaponScript pickable = GamePoolableManager.Spawn<PickableFloorWeaponScript>(GamePoolableObjects.PickableFloorWeapon);
        Vector2 worldPos = TileManagerScript.ConvertVirtualPosToWorldSpaceV2(vPosX, vPosY);
        pickable.transform.position = new Vector3(worldPos.x, worldPos.y, pickable.transform.position.z);
        pickable.Init(itemName, quantity);
        return pickable;
    }

    public TileScript SpawnTile(TileName tileName, List<TileProperty> properties, int vPosX, int vPosY, int zIndex)
    {
        TileScript tile = GamePoolableManager.Spawn<TileScript>(GamePoolableObjects.Tile);
        tile.Init(tileName, properties, vPosX, vPosY, zIndex);
        // The grid learns what the tile blocks.
        if (properties != null)
        {
            TileManagerScript.GetCreateListOfTiles(vPosX, vPosY).AddRange(properties);
            TileManagerScript.UpdateVirtualPosTileInfo(vPosX, vPosY);
        }
        return tile;
    }

    /////	PROJECTILES

    public BulletScript SpawnBullet(GameObject owner, Vector3 pos, Vector2 target, float speed, float secLifeSpan, int totalATK, int range, bool isCriticalHit,
                                    WeaponAttackMode wepAttackModeUsed, bool isCrippleHit, CrippleType crippleIntention)
    {
        BulletScript bullet = GamePoolableManager.Spawn<BulletScript>(GamePoolableObjects.Bullet);
        bullet.Init(owner, pos, target, speed, secLifeSpan, totalATK, range, isCriticalHit, wepAttackModeUsed, isCrippleHit, crippleIntention);
        return bullet;
    }

    /// <summary>
    /// Init aims from the current position, so the missile is placed first.
    /// </summary>
    public ScriptMissile SpawnMissile(PlayerScript caster, Vector2 startPos, Vector2 target, float speed, int aoeATK, bool willBeCritical)
    {
        ScriptMissile missile = GamePoolableManager.Spawn<ScriptMissile>(GamePoolableObjects.Missile);
        missile.transform.position = new Vector3(startPos.x, startPos.y, missile.transform.position.z);
        missile.Init(caster, target, speed, aoeATK, willBeCritical, caster.aggroChannel);
        return missile;
    }

    public ScriptArrow Spawn_Arrow(PlayerScript caster, Vector2 startPos, Vector2 target, float speed, int aoeATK, bool willBeCritical, bool willMiss)
    {
        ScriptArrow arrow = GamePoolableManager.Spawn<ScriptArrow>(GamePoolableObjects.Arrow);
        arrow.transform.position = new Vector3(startPos.x, startPos.y, arrow.transform.position.z);
        arrow.Init(caster, target, speed, aoeATK, willBeCritical, willMiss, caster.aggroChannel);
        return arrow;
    }

    public ScriptFragGrenade Spawn_FragGrenade(Vector2 startPos, Vector2 worldSpaceTouch, bool initedByPlayer, int totalATK, PlayerScript.AggroChannel aggroChannel)
    {
        ScriptFragGrenade grenade = GamePoolableManager.Spawn<ScriptFragGrenade>(GamePoolableObjects.FragGrenade);
        grenade.transform.position = new Vector3(startPos.x, startPos.y, grenade.transform.position.z);
        grenade.Init(worldSpaceTouch, totalATK, initedByPlayer, aggroChannel);
        return grenade;
    }

    /////	EFFECTS

    public GameObject SpawnEffectsPunchHit(float worldPosX, float worldPosY)
    {
        return SpawnEffect(GamePoolableObjects.EffectsPunchHit, worldPosX, worldPosY);
    }

    public GameObject SpawnEffectBloodHit(float worldPosX, float worldPosY)
    {
        return SpawnEffect(GamePoolableObjects.EffectsBloodHit, worldPosX, worldPosY);
    }

    public GameObject SpawnGunShootEffect(float worldPosX, float worldPosY)
    {
        return SpawnEffect(GamePoolableObjects.GunShootEffect1, worldPosX, worldPosY);
    }

    public GameObject SpawnEffectsGunShootMiss(float worldPosX, float worldPosY)
    {
        return SpawnEffect(GamePoolableObjects.VFX_GunShotMiss, worldPosX, worldPosY);
    }

    public GameObject SpawnBloodCriticalHit(float worldPosX, float worldPosY)
    {
        return SpawnEffect(GamePoolableObjects.CriticalHitBlood1, worldPosX, worldPosY);
    }

    public GameObject Spawn_VFX_Explosion(float worldPosX, float worldPosY)
    {
        return SpawnEffect(GamePoolableObjects.VFX_Explosion, worldPosX, worldPosY);
    }

    public GameObject Spawn_VFX_FireEffect1(float worldPosX, float worldPosY)
    {
        return SpawnEffect(GamePoolableObjects.VFX_FireEffect1, worldPosX, worldPosY);
    }

    /// <summary>
    /// Places a pooled effect and restarts whichever effect script its prefab carries; one that
    /// recycles itself when its particles stop needs no restart.
    /// </summary>
    private GameObject SpawnEffect(GamePoolableObjects effectType, float worldPosX, float worldPosY)
    {
        GameObject go = GamePoolableManager.GetPrefabInst(effectType);
        go.transform.position = new Vector3(worldPosX, worldPosY, go.transform.position.z);

        EffectScript effect = go.GetComponent<EffectScript>();
        if (effect != null)
        {
            effect.Init();
        }
        EffectWithAnimatorEndStateScript effectWithEndState = go.GetComponent<EffectWithAnimatorEndStateScript>();
        if (effectWithEndState != null)
        {
            effectWithEndState.Init();
        }
        return go;
    }

    public BloodSpawnScript SpawnBloodSpawn(float worldPosX, float worldPosY, float bloodFloorDurationSeconds)
    {
        BloodSpawnScript blood = GamePoolableManager.Spawn<BloodSpawnScript>(GamePoolableObjects.BloodSpawn);
        blood.transform.position = new Vector3(worldPosX, worldPosY, blood.transform.position.z);
        blood.Init(bloodFloorDurationSeconds);
        return blood;
    }

    public BloodStepScript SpawnBloodStep(float worldPosX, float worldPosY, float angle, bool isLeftStep)
    {
        BloodStepScript step = GamePoolableManager.Spawn<BloodStepScript>(GamePoolableObjects.BloodStep);
        step.transform.position = new Vector3(worldPosX, worldPosY, step.transform.position.z);
        step.Init(isLeftStep, angle);
        return step;
    }

    public DeadPartScript SpawnDeadBodyPart(DeadPartScript.DeadPartType type, float worldPosX, float worldPosY)
    {
        DeadPartScript part = GamePoolableManager.Spawn<DeadPartScript>(GamePoolableObjects.DeadPart);
        part.transform.position = new Vector3(worldPosX, worldPosY, part.transform.position.z);
        part.Init(type);
        return part;
    }

    public ScriptDeadPartNew SpawnDeadBodyPartNew(float worldPosX, float worldPosY, string helmet_spr_texture_name, string helmet_spr_sprite_name,
                                                  string face_spr_texture_name, string face_spr_sprite_name, float timeDuration, float secsToStartDissapearing)
    {
        ScriptDeadPartNew part = GamePoolableManager.Spawn<ScriptDeadPartNew>(GamePoolableObjects.DeadPartNew);
        part.transform.position = new Vector3(worldPosX, worldPosY, part.transform.position.z);
        part.Init(helmet_spr_texture_name, helmet_spr_sprite_name, face_spr_texture_name, face_spr_sprite_name, timeDuration, secsToStartDissapearing);
        return part;
    }
}
