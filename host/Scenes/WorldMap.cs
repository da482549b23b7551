// The start (host): stands in for Unity's scene file scene_world_map_old - the 3D world map. The map controller
// (SceneControlWorldMap) with the tiles' root (tile x sits at (x - 500) * 0.461 on x and z, the root scaled 100),
// the character on it and the perspective main camera that follows it; the GUI rides in front of the camera:
// status bars, conditions, gold, game log, heart beat, the walk arrows and action buttons (3D box colliders,
// OnMouseDown), the view tabs and their views (mini map, stats, action rows, scavenge = the settings, town shop,
// inventory), the notice and the timed overlay; the service buttons the action rows call, the encounter roll and
// the 3D touch manager.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    public static class WorldMap
    {
        // The GUI's plane sits this far in front of the camera (field of view 60), so one GUI unit is 100 pixels of
        // the 1080 x 1920 screen and (0, 0) is its centre.
        const float GuiDistance = 16.6277f;

        [SceneBuilder("scene_world_map_old")]
        public static void Build()
        {
            Host.Build.Persistent();

            // The controller first: its Awake loads the saved run that every other script reads.
            var goControl = Host.Build.Go("SceneControlWorldMap");
            var control = goControl.AddComponent<SceneControlWorldMap>();
            control.audioSource_Steps = goControl.AddComponent<AudioSource>();
            control.soundStep = Host.Build.Clip("Snd_step", 0.2f);

            // Tile 500 is at the root's origin; the character and the camera move in the root's local units.
            // (Scales are set once the children are in, so their own scales stay 1 as in a scene file.)
            var goTiles = Host.Build.Go("WorldMapTiles", null, 500 * ScriptWorldMapTile.TILE_SPACING, 0.152f, 500 * ScriptWorldMapTile.TILE_SPACING);
            control.goWorldMapTiles = goTiles;

            var goChar = Host.Build.Go("Character", goTiles);
            control.goToMove = goChar;
            control.goRootBodyChar = Host.Build.Go("Body", goChar);
            control.calcSys = CalcSys(control.goRootBodyChar);

            // Behind the character, looking along +z (the stand-in's 3D box colliders are axis-aligned, so the
            // GUI's plane is kept square to the world axes).
            var goCamera = Host.Build.Go("Main Camera", goTiles, 0, 0, -0.2f, "MainCamera");
            goCamera.AddComponent<Camera>().orthographic = false;

            var services = Host.Build.Go("Services");
            Service(services, "Rest", ScriptWorldMapInvSlotButton.Type.Rest);
            Service(services, "Meal", ScriptWorldMapInvSlotButton.Type.Meal);
            Service(services, "MoveOn", ScriptWorldMapInvSlotButton.Type.MoveOnIntoANewWorldMapTile);
            Service(services, "DrinkWater", ScriptWorldMapInvSlotButton.Type.DrinkWaterFromInventory);
            Service(services, "EatFood", ScriptWorldMapInvSlotButton.Type.EatFoodFromInventory);

            Host.Build.Go("Encounter").AddComponent<ScriptWorldMapEncounter>();
            Host.Build.Go("TouchManager").AddComponent<ScriptTouchManager>().enable3DCheck = true;

            // GUI units are world units at the GUI's distance: the GUI is scaled 0.01 under the root's 100 (set at the end).
            var gui = Host.Build.Go("GUI", goCamera, 0, 0, GuiDistance / 100);

            var heartBeat = Host.Build.Go("HeartBeat", gui, 0, 0, -0.5f).AddComponent<ScriptWorldMapHearthBeat>();
            var srBeat = Host.Build.Go("Overlay", heartBeat.gameObject).AddComponent<SpriteRenderer>();
            heartBeat.goSprOverlay = srBeat.gameObject;
            heartBeat.goSprOverlay_Transform = srBeat.transform;
            heartBeat.goSprOverlay_SpriteRenderer = srBeat;
            heartBeat.acBeatOpacity = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.5f), new Keyframe(1, 0));

            var goCoins = Host.Build.Go("Coins", gui, 4.31f, 5.55f);
            var gold = goCoins.AddComponent<ScriptGUIWorldMapEyeVisScore>();
            gold.txtScore = goCoins.AddComponent<Text>();
            gold.soundChock = Host.Build.Clip("soundChock");

            var notice = Host.Build.Go("Notice", gui, 0, 0, -2).AddComponent<ScriptWorldMapNotice>();
            notice.txtTile = Host.Build.Text("Title", notice.gameObject, "", 0, 1);
            notice.txtContent = Host.Build.Text("Content", notice.gameObject, "");
            notice.goCloseDel = Closer("BtnOk", notice.gameObject, 0, -2);
            notice.gameObject.SetActive(false);

            var overlay = Host.Build.Go("OverlayCooldowned", gui, 0, 0, -1.5f).AddComponent<ScriptWorldMapOverlayCooldownedText>();
            overlay.srFadeInEffect = Host.Build.Go("Fade", overlay.gameObject).AddComponent<SpriteRenderer>();
            overlay.acFadeInEffect = AnimationCurve.EaseInOut(0, 0, 1, 1);
            overlay.txtMessage = Host.Build.Text("Message", overlay.gameObject, "");
            overlay.gameObject.SetActive(false);

            // Decoration: status bars, conditions and the game log (hidden in the town and inventory views).
            var goDecoration = Host.Build.Go("Decoration", gui);
            var goBars = Host.Build.Go("StatusBars", goDecoration, -3.2f, 8.8f);
            goBars.AddComponent<ScriptGUIWorldMapRootStatusBars>();
            foreach (ScriptGUIWorldMapStatusBar.BarType type in Enum.GetValues(typeof(ScriptGUIWorldMapStatusBar.BarType)))
            {
                StatusBar(goBars, type, -0.5f * (int)type);
            }

            var conditions = Host.Build.Go("Conditions", goDecoration, 2.5f, 8.8f).AddComponent<ScriptWorldMapConditionsContainer>();
            conditions.prefabRow = EngineHost.LoadPrefab("WorldMapConditionRow");
            conditions.transRootForRows = Host.Build.Go("Rows", conditions.gameObject).transform;

            var goLog = Host.Build.Go("GameLog", goDecoration, 0, 4.6f);
            goLog.AddComponent<ScriptWorldMapGameLog>().txtLog = goLog.AddComponent<Text>();

            // World navigation: the walk arrows and the map's action buttons, tapped through 3D box colliders.
            var goNav = Host.Build.Go("WorldNav", gui);
            Arrow(goNav, "MoveUp", 0, 2.2f, "GUI_WorldMap_MoveUp");
            Arrow(goNav, "MoveDown", 0, -2.2f, "GUI_WorldMap_MoveDown");
            Arrow(goNav, "MoveLeft", -2.2f, 0, "GUI_WorldMap_MoveLeft");
            Arrow(goNav, "MoveRight", 2.2f, 0, "GUI_WorldMap_MoveRight");
            ActionButton(goNav, "BtnScavenge", 1.5f, ScriptGUIWorldMapActionButton.Type.Scavenge);
            ActionButton(goNav, "BtnEnter", 0, ScriptGUIWorldMapActionButton.Type.Enter);
            ActionButton(goNav, "BtnRest", -1.5f, ScriptGUIWorldMapActionButton.Type.Rest);

            var goIcons = Host.Build.Go("Icons", gui);

            // The views, one shown at a time by the tabs.
            var goViewMiniMap = Host.Build.Go("ViewMiniMap", gui);

            var goViewStats = Host.Build.Go("ViewStats", gui, 0, -3.5f);
            Stats(goViewStats, true).isWorldMap = true;

            var goViewFight = Host.Build.Go("ViewFight", gui, 0, -3.5f);
            var actions = Host.Build.Go("ActionRows", goViewFight).AddComponent<ScriptWorldMapGameActionContainer>();
            actions.prefabRow = EngineHost.LoadPrefab("WorldMapActionRow");
            actions.transRootForRows = Host.Build.Go("Rows", actions.gameObject).transform;
            var hint = Host.Build.Go("Hint", goViewFight, 0, 0.4f, -0.5f).AddComponent<ScriptWorldMapHint>();
            hint.secsToLast = 5;
            hint.txtDesc = Host.Build.Text("Text", hint.gameObject, "SWIPE FOR MORE ACTIONS");
            hint.arrSrArrows = new[]
            {
                Host.Build.Go("ArrowUp", hint.gameObject, 0, 0.5f).AddComponent<SpriteRenderer>(),
                Host.Build.Go("ArrowDown", hint.gameObject, 0, -0.5f).AddComponent<SpriteRenderer>(),
            };
            var goEncounter = Host.Build.Go("BtnEncounter", goViewFight, 4, -4);
            var encounter = goEncounter.AddComponent<ScriptWorldMapActionButton>();
            Host.Build.Button(goEncounter, () => encounter.ClicForEncounter());

            // Scavenge: the settings (closing them goes back to the fight view, as closing the town does).
            var goViewScavenge = Host.Build.Go("ViewScavenge", gui);
            var settings = Host.Build.Go("Settings", goViewScavenge).AddComponent<ScriptWorldMapSettingsView>();
            settings.goMonedasGUI = goCoins;
            settings.delMouseClose = Closer("BtnCloseSettings", settings.gameObject, 4.6f, -3);
            settings.toggleSound = Host.Build.Toggle(Host.Build.Go("ToggleSound", settings.gameObject, -2.5f, -4), true, v => settings.ClicUI_ToggleSound(v));
            settings.toggleMusic = Host.Build.Toggle(Host.Build.Go("ToggleMusic", settings.gameObject, 2.5f, -4), true, v => settings.ClicUI_ToggleMusic(v));
            Host.Build.Button(Host.Build.Go("BtnSaveAndContinue", settings.gameObject, -2.5f, -6), () => settings.ClicUI_SaveAndContinue());
            Host.Build.Button(Host.Build.Go("BtnSaveAndQuit", settings.gameObject, 2.5f, -6), () => settings.ClicUI_SaveAndQuit());

            // Town: the tile's shop stock above the player's items; the town script comes after both roots, so
            // the shop root has registered itself when the town's OnEnable redraws it.
            var goViewTown = Host.Build.Go("ViewTown", gui);
            var townViewer = ItemStats(goViewTown);
            var rootShop = InvRoot(goViewTown, "RootShop", 4.2f, ScriptWorldMapInventoryRoot.InvRootType.EntityItems, true, townViewer, -2.7f);
            InvRoot(goViewTown, "RootPlayer", 0, ScriptWorldMapInventoryRoot.InvRootType.PlayerItems, true, townViewer, 2.7f);
            var town = Host.Build.Go("Town", goViewTown).AddComponent<ScriptWorldMapTownView>();
            town.overlayCooldowned = overlay;
            town.notice = notice;
            town.delMouseCloseTown = Closer("BtnCloseTown", goViewTown, 4.6f, 6.8f);
            town.transMonedasGUI = goCoins.transform;
            town.viewerInst = townViewer;
            town.rootEntityInventory = rootShop;

            var goViewInventory = Host.Build.Go("ViewInventory", gui);
            InvRoot(goViewInventory, "RootInventory", 3.5f, ScriptWorldMapInventoryRoot.InvRootType.PlayerItems, false, ItemStats(goViewInventory), 0);

            foreach (var go in new[] { goDecoration, goNav, goIcons, goViewMiniMap, goViewStats, goViewFight, goViewScavenge, goViewTown, goViewInventory })
            {
                go.SetActive(false);
            }

            // The tabs last: the fight tab (selected at start) shows its view from its Awake, after the others
            // have hidden every selection frame.
            var goTabs = Host.Build.Go("Tabs", gui, 0, -8.6f);
            var views = new[]
            {
                ScriptWorldMapGUIButtonChangeView.WorldMapView.WorldMap, ScriptWorldMapGUIButtonChangeView.WorldMapView.Stats,
                ScriptWorldMapGUIButtonChangeView.WorldMapView.Scavenge, ScriptWorldMapGUIButtonChangeView.WorldMapView.Town,
                ScriptWorldMapGUIButtonChangeView.WorldMapView.Inventory, ScriptWorldMapGUIButtonChangeView.WorldMapView.Fight,
            };
            for (int i = 0; i < views.Length; i++)
            {
                var goTab = Host.Build.Go("Tab" + views[i], goTabs, -4.5f + 1.8f * i, 0);
                goTab.AddComponent<BoxCollider>().size = new Vector3(1.7f, 1, 0.1f);
                var tab = goTab.AddComponent<ScriptWorldMapGUIButtonChangeView>();
                tab.worldMapView = views[i];
                tab.initSelected = views[i] == ScriptWorldMapGUIButtonChangeView.WorldMapView.Fight;
                tab.goSelectedBorder = Host.Build.Go("Selected", goTab);
                tab.goRootGUIDecoration = goDecoration;
                tab.goRootWorldNav = goNav;
                tab.goIcons = goIcons;
                tab.goViewMiniMap = goViewMiniMap;
                tab.goViewStats = goViewStats;
                tab.goViewFight = goViewFight;
                tab.goViewScavenge = goViewScavenge;
                tab.goViewTown = goViewTown;
                tab.goViewInventory = goViewInventory;
            }

            gui.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            goTiles.transform.localScale = new Vector3(100, 100, 100);
        }

        /// <summary>The character's body sprites (weapon, hair, accessory, face, body, legs) and the alternative
        /// (monster) pair, as CalcSysScript reads them.</summary>
        static CalcSysScript CalcSys(GameObject parent)
        {
            var calcSys = Host.Build.Go("CalcSys", parent).AddComponent<CalcSysScript>();
            calcSys.goRootHuman = Host.Build.Go("Human", calcSys.gameObject);
            calcSys.moveTransform = Host.Build.Go("Move", calcSys.goRootHuman).transform;
            var goMove = calcSys.moveTransform.gameObject;
            calcSys.SR_Legs = Host.Build.Go("Legs", goMove).AddComponent<SpriteRenderer>();
            calcSys.SR_Body = Host.Build.Go("Body", goMove).AddComponent<SpriteRenderer>();
            calcSys.SR_Face = Host.Build.Go("Face", goMove).AddComponent<SpriteRenderer>();
            calcSys.SR_Accesory = Host.Build.Go("Accesory", goMove).AddComponent<SpriteRenderer>();
            calcSys.SR_Helmet = Host.Build.Go("Helmet", goMove).AddComponent<SpriteRenderer>();
            calcSys.SR_Weapon = Host.Build.Go("Weapon", goMove).AddComponent<SpriteRenderer>();
            calcSys.goRootAlt = Host.Build.Go("Alt", calcSys.gameObject);
            calcSys.srRootAlt_1 = Host.Build.Go("Alt1", calcSys.goRootAlt).AddComponent<SpriteRenderer>();
            calcSys.srRootAlt_2 = Host.Build.Go("Alt2", calcSys.goRootAlt).AddComponent<SpriteRenderer>();
            calcSys.goRootAlt.SetActive(false);
            return calcSys;
        }

        static void Service(GameObject parent, string name, ScriptWorldMapInvSlotButton.Type type)
        {
            Host.Build.Go(name, parent).AddComponent<ScriptWorldMapInvSlotButton>().btnType = type;
        }

        static BoxCollider Collider(GameObject go, float w, float h)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(w, h, 0.1f);
            return box;
        }

        /// <summary>A close or OK button: tapped through its 3D box collider, it calls what the view subscribed.</summary>
        static ScriptMouseDownDel Closer(string name, GameObject parent, float x, float y)
        {
            var go = Host.Build.Go(name, parent, x, y);
            Collider(go, 1.5f, 1);
            return go.AddComponent<ScriptMouseDownDel>();
        }

        static void Arrow(GameObject parent, string name, float x, float y, string tag)
        {
            var go = Host.Build.Go(name, parent, x, y, 0, tag);
            Collider(go, 1, 1);
            go.AddComponent<ScriptButtonGameWorld>();
        }

        static void ActionButton(GameObject parent, string name, float y, ScriptGUIWorldMapActionButton.Type type)
        {
            var go = Host.Build.Go(name, parent, 4.2f, y);
            Collider(go, 1, 1);
            var button = go.AddComponent<ScriptGUIWorldMapActionButton>();
            button.type = type;
            button.goAvailable = Host.Build.Go("Available", go);
        }

        static void StatusBar(GameObject parent, ScriptGUIWorldMapStatusBar.BarType type, float y)
        {
            var go = Host.Build.Go(type.ToString(), parent, 0, y);
            var bar = go.AddComponent<ScriptGUIWorldMapStatusBar>();
            bar.barType = type;
            bar.txtType = Host.Build.Text("Type", go, "");
            bar.goRootBar = Host.Build.Go("Bar", go, 1.2f, 0);
            bar.goGreen = Host.Build.Go("Green", bar.goRootBar);
            bar.goYellow = Host.Build.Go("Yellow", bar.goRootBar);
            bar.goRed = Host.Build.Go("Red", bar.goRootBar);
            bar.goSprRedArrow = Host.Build.Go("RedArrow", go, 2.4f, 0);
        }

        /// <summary>The stat values ScriptPlayerStats writes, in two columns (the level only where it is shown).</summary>
        static ScriptPlayerStats Stats(GameObject parent, bool withLevel)
        {
            var stats = Host.Build.Go("PlayerStats", parent).AddComponent<ScriptPlayerStats>();
            var go = stats.gameObject;
            if (withLevel) stats.txtVal_LVL = Host.Build.Text("LVL", go, "", -2.5f, 0);
            stats.txtVal_STR = Host.Build.Text("STR", go, "", -2.5f, -0.6f);
            stats.txtVal_DEX = Host.Build.Text("DEX", go, "", -2.5f, -1.2f);
            stats.txtVal_INT = Host.Build.Text("INT", go, "", -2.5f, -1.8f);
            stats.txtVal_RAD = Host.Build.Text("RAD", go, "", -2.5f, -2.4f);
            stats.txtVal_LCK = Host.Build.Text("LCK", go, "", -2.5f, -3.0f);
            stats.txtVal_AGI = Host.Build.Text("AGI", go, "", -2.5f, -3.6f);
            stats.txtVal_ATK = Host.Build.Text("ATK", go, "", 2.5f, 0);
            stats.txtVal_DEF = Host.Build.Text("DEF", go, "", 2.5f, -0.6f);
            stats.txtVal_CRT = Host.Build.Text("CRT", go, "", 2.5f, -1.2f);
            stats.txtVal_SPD = Host.Build.Text("SPD", go, "", 2.5f, -1.8f);
            stats.txtVal_RNG = Host.Build.Text("RNG", go, "", 2.5f, -2.4f);
            stats.txtVal_MHP = Host.Build.Text("MHP", go, "", 2.5f, -3.0f);
            return stats;
        }

        /// <summary>The item's detail panel (hidden until an item's stats are asked for), over its view.</summary>
        static ScriptWorldMapViewItemStats ItemStats(GameObject parent)
        {
            var viewer = Host.Build.Go("ItemStats", parent, 0, 0, -1).AddComponent<ScriptWorldMapViewItemStats>();
            var go = viewer.gameObject;
            viewer.srSprite = Host.Build.Go("Icon", go, -3, 3).AddComponent<SpriteRenderer>();
            viewer.txtItemTitle = Host.Build.Text("Title", go, "", 0, 3);
            viewer.goCloseDel = Closer("BtnCloseStats", go, 4, 3.5f);
            var stats = Stats(go, false);
            stats.isWorldMap = true;
            stats.isItemStatViewer = true;
            viewer.stats = stats;
            go.SetActive(false);
            return viewer;
        }

        /// <summary>An inventory grid (8 slots, 4 a row, spawned from the pool under Slots), its page buttons and
        /// the selected item's panel at panelX (with the shop's or the inventory's buttons).</summary>
        static ScriptWorldMapInventoryRoot InvRoot(GameObject parent, string name, float y, ScriptWorldMapInventoryRoot.InvRootType type, bool isShop,
            ScriptWorldMapViewItemStats viewer, float panelX)
        {
            var go = Host.Build.Go(name, parent, 0, y);
            var root = go.AddComponent<ScriptWorldMapInventoryRoot>();
            root.type = type;
            root.IsShop = isShop;
            root.itemStatViewerInst = viewer;
            root.transToSpawnInvSlotsAt = Host.Build.Go("Slots", go, -2.865f, 0).transform;
            PageButton(go, "BtnPrevPage", -4.75f, -1, root);
            root.goNextPageButton = PageButton(go, "BtnNextPage", 4.75f, 1, root);

            var panel = Host.Build.Go("SelectedItem", go, panelX, -3.3f - y);
            root.goSelectedItemContent = panel;
            root.txtItemTitle = Host.Build.Text("Title", panel, "");
            root.txtItemDescription = Host.Build.Text("Description", panel, "", 0, -0.7f);
            if (isShop)
            {
                root.txtItemCost = Host.Build.Text("Cost", panel, "", 0, -1.4f);
                root.goBuyButton = InvButton(panel, "BtnBuy", -1.7f, ScriptWorldMapInvSlotButton.Type.Buy);
                root.goSellButton = InvButton(panel, "BtnSell", 0, ScriptWorldMapInvSlotButton.Type.Sell);
                root.goStatsButton = InvButton(panel, "BtnStats", 1.7f, ScriptWorldMapInvSlotButton.Type.Stats);
            }
            else
            {
                root.goEquipButton = InvButton(panel, "BtnEquip", -3.6f, ScriptWorldMapInvSlotButton.Type.Equip);
                root.goUnequipButton = InvButton(panel, "BtnUnequip", -1.8f, ScriptWorldMapInvSlotButton.Type.Unequip);
                root.goUseButton = InvButton(panel, "BtnUse", 0, ScriptWorldMapInvSlotButton.Type.Use);
                root.goDropButton = InvButton(panel, "BtnDrop", 1.8f, ScriptWorldMapInvSlotButton.Type.Drop);
                root.goStatsButton = InvButton(panel, "BtnStats", 3.6f, ScriptWorldMapInvSlotButton.Type.Stats);
            }
            return root;
        }

        static GameObject InvButton(GameObject parent, string name, float x, ScriptWorldMapInvSlotButton.Type type)
        {
            var go = Host.Build.Go(name, parent, x, -2.6f);
            Collider(go, 1.5f, 0.9f);
            go.AddComponent<ScriptWorldMapInvSlotButton>().btnType = type;
            return go;
        }

        static GameObject PageButton(GameObject parent, string name, float x, int navMod, ScriptWorldMapInventoryRoot root)
        {
            var go = Host.Build.Go(name, parent, x, -0.955f);
            var button = go.AddComponent<ScriptWorldMapNavInventoryPageButton>();
            button.NavMod = navMod;
            button.sr_img = go.AddComponent<SpriteRenderer>();
            button.boxCollider = Collider(go, 0.6f, 1.5f);
            button.root = root;
            return go;
        }
    }
}
