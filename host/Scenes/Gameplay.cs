// The start (host): stands in for Unity's scene file scene_gameplay - the dungeon level: the GameManagerScript and
// TurnsManagerScript objects, the main player, the main camera (ScriptCamera, ScreenManager) with its "Root GUI" and
// the level's GUI, with the names, tags, layers, components and inspector values the scripts read.
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host.Scenes
{
    public static class SceneGameplay
    {
        // GUI positions are local to "Root GUI", which ScreenManager scales with the camera's size so that the
        // screen always spans about x -0.47..0.47 and y -0.75..0.75 of it.

        [SceneBuilder("scene_gameplay")]
        public static void Build()
        {
            B.Persistent();

            var gm = B.Go("GameManager").AddComponent<GameManagerScript>();
            B.Go("TurnsManager").AddComponent<TurnsManagerScript>();

            var player = MainPlayer();
            gm._MainPlayer = player;
            gm.audioScreams = new[] { B.Clip("scream_1"), B.Clip("scream_2"), B.Clip("scream_3") };

            // Where levels start (tile 1004,995: one tile left of the centre of layout cell 0,0), so the camera,
            // which then follows the player in turn, starts on the player.
            var cam = B.MainCamera(216.864f, 214.92f, 1.5f);
            var camGo = cam.gameObject;
            B.Go("audioSource_General", camGo).AddComponent<AudioSource>();

            var sc = camGo.AddComponent<ScriptCamera>();
            sc.goLevelUpEffect = B.Go("LevelUpEffect", camGo, 0, 0, 5);
            Prefabs.Effects.Particles(sc.goLevelUpEffect, 1.5f);
            sc.goLevelUpEffect.SetActive(false);
            sc.audioLevelUp = B.Clip("audioLevelUp");

            var sm = camGo.AddComponent<ScreenManager>();
            sm.shadowOverlay = B.Sprite("ShadowOverlay", camGo, "spr_black_screen", 0, 0, 6);
            sm.srOverlay_RadDamage = B.Sprite("Overlay_RadDamage", camGo, "spr_rad_overlay", 0, 0, 5);
            sm.srOverlay_RadDamage.color = new Color(0, 1, 0, 0.5f);

            gm.goRaining = B.Go("Raining", camGo, 0, 0, 5);
            Prefabs.Effects.Particles(gm.goRaining, float.PositiveInfinity);
            gm.goRaining.SetActive(false);

            var gui = B.Go("Root GUI", camGo, 0, 0, 5);
            Gui(gui, player);
        }

        /// <summary>The main player: the character body, tagged MainPlayer on layer Player, and its spell runes
        /// (around it, on layer GUI_Gameplay, shown while casting).</summary>
        static PlayerScript MainPlayer()
        {
            var go = B.Go("MainPlayer", null, 0, 0, -4.7f, "MainPlayer", "Player");
            var ps = go.AddComponent<PlayerScript>();
            ps.isMainPlayer = true;
            Prefabs.Characters.Body(go, ps);

            var spellGo = B.Go("SpellSystem", go);
            var spell = spellGo.AddComponent<ScriptPlayerSpellSystem>();
            spell.owner = ps;
            spell.arrNotesSounds = new[] { B.Clip("note_1"), B.Clip("note_2"), B.Clip("note_3") };
            // A rune a little off the centre, inside the player's tile: a stroke from one rune to the opposite one
            // starts on the player.
            const float r = 0.08f;
            spell.arrButtons = new[]
            {
                Rune(spellGo, spell, CardinalDirections.North, 0, r),
                Rune(spellGo, spell, CardinalDirections.East, r, 0),
                Rune(spellGo, spell, CardinalDirections.South, 0, -r),
                Rune(spellGo, spell, CardinalDirections.West, -r, 0),
            };
            ps.spellSystem = spell;
            spellGo.SetActive(false);
            return ps;
        }

        static ScriptSpellSystemBtn Rune(GameObject parent, ScriptPlayerSpellSystem spell, CardinalDirections dir, float x, float y)
        {
            var go = B.Go("Rune_" + dir, parent, x, y, -1, null, "GUI_Gameplay");
            go.AddComponent<CircleCollider2D>().radius = 0.025f;
            var btn = go.AddComponent<ScriptSpellSystemBtn>();
            btn.spellSystem = spell;
            btn.btnDirection = dir;
            btn.sr = B.Sprite("Rune", go, "spr_rune");
            btn.goTorchLight = B.Sprite("Light", go, "spr_rune_light").gameObject;
            btn.goNote = B.Sprite("Note", go, "spr_rune_note").gameObject;
            return btn;
        }

        /// <summary>A touch target of the level's GUI: a box on layer GUI_Gameplay with the tag the touch manager
        /// compares.</summary>
        static GameObject Button(string name, GameObject parent, string tag, float x, float y, float w = 0.12f, float h = 0.08f)
        {
            var go = B.Go(name, parent, x, y, 0, tag, "GUI_Gameplay");
            B.Box(go, w, h);
            B.Sprite("Sprite", go, "spr_gui_" + name.ToLowerInvariant());
            return go;
        }

        static void Gui(GameObject gui, PlayerScript player)
        {
            var canvas = gui.AddComponent<GUICanvasScript>();
            canvas.imgHourGlass = B.Go("HourGlass", gui, 0, 0.6f).AddComponent<Image>();

            // ---- top: bars, turn dots, gold and slain count, spell points, game log, minimap

            TopBar(gui, "HPBar", ScriptGameplayTopBar.Type.HP, 0.72f);
            TopBar(gui, "StaminaBar", ScriptGameplayTopBar.Type.Stamina, 0.69f);
            TopBar(gui, "ExperienceBar", ScriptGameplayTopBar.Type.Experience, 0.66f);

            var turns = B.Go("TopTurnsBar", gui, 0, 0.7f);
            turns.AddComponent<ScriptTopTurnsBar>();
            for (int i = 1; i <= 6; i++)
            {
                var tps = B.Go("root_tps_of_" + i, turns);
                for (int x = 1; x <= i; x++) B.Sprite("sprTurnPoint_" + x, tps, "spr_bolita_green", (x - (i + 1) / 2f) * 0.03f, 0);
                tps.SetActive(false);
            }

            var goldGo = B.Go("TopGold", gui, 0.3f, 0.7f);
            var gold = goldGo.AddComponent<ScriptGUITopGold>();
            gold.txtShowGold = B.Text("TxtGold", goldGo, "0", 0, 0.02f);
            gold.txtShowSlayers = B.Text("TxtSlain", goldGo, "0", 0, -0.02f);
            gold.goAggroNotify = B.Sprite("AggroNotify", goldGo, "spr_gui_aggro", -0.1f, 0).gameObject;
            gold.goAggroNotify.SetActive(false);

            var balls = B.Go("TopSpellBalls", gui, 0, 0.64f).AddComponent<ScriptPlayerTopSpellBalls>();
            balls.spellSystem = player.spellSystem;
            balls.goSkillBackground_1 = B.Sprite("SkillBackground_1", balls.gameObject, "spr_gui_spell_bg", -0.04f, 0).gameObject;
            balls.goSkillBackground_2 = B.Sprite("SkillBackground_2", balls.gameObject, "spr_gui_spell_bg", 0, 0).gameObject;
            balls.goSkillBackground_3 = B.Sprite("SkillBackground_3", balls.gameObject, "spr_gui_spell_bg", 0.04f, 0).gameObject;
            balls.goSkillEnabled_1 = B.Sprite("SkillEnabled_1", balls.gameObject, "spr_gui_spell_on", -0.04f, 0).gameObject;
            balls.goSkillEnabled_2 = B.Sprite("SkillEnabled_2", balls.gameObject, "spr_gui_spell_on", 0, 0).gameObject;
            balls.goSkillEnabled_3 = B.Sprite("SkillEnabled_3", balls.gameObject, "spr_gui_spell_on", 0.04f, 0).gameObject;

            var logGo = B.Go("GameLog", gui, -0.2f, 0.58f);
            logGo.AddComponent<ScriptGameLog>().txtLog = B.Text("TxtLog", logGo, "");

            var bigMap = Map(gui, "BigMap", true, 0, 0);
            var miniMap = Map(gui, "MiniMap", false, 0.38f, 0.55f);
            miniMap.transformBigMap = bigMap.transform;
            B.Button(miniMap.gameObject, () => miniMap.ToggleMap());
            B.Button(bigMap.gameObject, () => miniMap.ToggleMap());

            // The upper part of the screen: touching it closes the open item wheel (not a GUI_Gameplay target).
            var upper = B.Go("ParteArribaPantallaDeJuego", gui, 0, 0.375f, 0, null, "UI");
            B.Box(upper, 0.94f, 0.75f).isTrigger = true;

            // ---- bottom: buttons, weapon, attack modes, quick slots, item wheel

            var bottom = B.Go("BottomGUI", gui);
            Button("BtnEndTurn", bottom, "GUI_EndTurn", 0.38f, -0.68f);
            Button("BtnEyeSwitchCamera", bottom, "GUI_EyeSwitchCamera", 0.38f, -0.58f);
            var melee = Button("BtnSwitchMeleeWep", bottom, "GUI_Btn_SwitchMeleeWep", -0.38f, -0.58f);
            melee.AddComponent<ScriptSwitchMeleeRangeWepSpriteChange>().sr = melee.transform.Find("Sprite").GetComponent<SpriteRenderer>();
            Button("BtnFindNearestExit", bottom, "GUI_Btn_FindNearestExit", -0.38f, -0.48f);

            var weaponGo = B.Go("EquippedWeaponInfo", bottom, -0.38f, -0.68f);
            var weapon = weaponGo.AddComponent<ScriptEquippedWeaponInfo>();
            weapon.goRootIcon = B.Go("RootIcon", weaponGo);
            weapon.srIcon = B.Sprite("Icon", weapon.goRootIcon, "spr_gui_fist");
            weapon.txtBullets = B.Text("TxtBullets", weaponGo, "", 0, -0.05f);

            var atkGo = B.Go("ATKModeGUI", bottom, 0.38f, -0.44f);
            var atk = atkGo.AddComponent<ScriptATKModeGUI>();
            atk.txt_ATKModes_Slot1 = B.Text("TxtATKMode_1", atkGo, "", -0.1f, 0.03f);
            atk.txt_ATKModes_Slot2 = B.Text("TxtATKMode_2", atkGo, "", -0.1f, 0);
            atk.txt_ATKModes_Slot3 = B.Text("TxtATKMode_3", atkGo, "", -0.1f, -0.03f);
            atk.goSwitchSpr = Button("BtnFATSSwitch", atkGo, "GUI_FATS_Switch", 0, 0, 0.08f, 0.1f);

            var slots = new[] { QuickSlot(bottom, "QuickSlot_1", -0.23f), QuickSlot(bottom, "QuickSlot_2", 0.23f) };
            var wheel = Wheel(gui, bottom);

            // ---- state GUIs: close button, FATS, dialogue, black screen, go sign, touch pointer

            var btnClose = Button("BtnClose", gui, "GUI_Gameplay_Cerrar", 0.38f, 0.45f);
            btnClose.SetActive(false);
            player.btnGUIClose = btnClose;

            var fatsGo = B.Go("FATSGUI", gui);
            var fats = fatsGo.AddComponent<ScriptFATSGUI>();
            fats.goOverlay = B.Sprite("Overlay", fatsGo, "spr_fats_overlay", 0, 0, 1).gameObject;
            fats.goOverlay.SetActive(false);
            fats.rootButtons = B.Go("RootButtons", fatsGo);
            Button("BtnFATSHand", fats.rootButtons, "GUI_FATS_Hand", -0.25f, -0.3f);
            Button("BtnFATSFoot", fats.rootButtons, "GUI_FATS_Foot", 0, -0.3f);
            Button("BtnFATSEyes", fats.rootButtons, "GUI_FATS_Eyes", 0.25f, -0.3f);
            Button("BtnFATSCancel", fats.rootButtons, "GUI_FATS_Cancel", 0, -0.42f);
            fats.rootButtons.SetActive(false);

            Dialogue(gui, bottom);

            var black = B.Go("BlackScreen", gui, 0, 0, -1);
            black.AddComponent<ScriptBlackScreen>().srBlackScreen = B.Sprite("Sprite", black, "spr_black_screen");
            black.SetActive(false);

            var goSign = B.Go("GoSign", gui, 0, 0.2f);
            goSign.AddComponent<ScriptGoSign>().goSpriteSign = B.Sprite("Sign", goSign, "spr_gui_go").gameObject;
            goSign.SetActive(false);

            // The pointer follows the finger: a GUI_Gameplay trigger (with a body, so it meets the GUI's colliders)
            // that the touch manager counts among what is under the finger.
            var pointer = B.Go("TouchPointer", gui, 0, 0, 0, null, "GUI_Gameplay");
            var pc = pointer.AddComponent<CircleCollider2D>();
            pc.isTrigger = true;
            pc.radius = 0.005f;
            pointer.AddComponent<Rigidbody2D>().isKinematic = true;
            pointer.AddComponent<ScriptTouchPointer>();
            pointer.SetActive(false);

            var tmGo = B.Go("TouchManager");
            var tm = tmGo.AddComponent<TouchManagerScript>();
            tm.audioSource = tmGo.AddComponent<AudioSource>();
            tm.audioFATS = B.Clip("audioFATS");
            tm.grabSound = B.Clip("grabSound");
            tm.soundSwitch = B.Clip("soundSwitch");
            tm.goTouchPointer = pointer;
            tm.btnClose = btnClose;
            tm.goParteArribaPantallaDeJuego = upper;
            tm.arrQuickSlots = slots;
            tm.transBolitaPreForStartInvDraggingReference = wheel.transform;
        }

        static void TopBar(GameObject gui, string name, ScriptGameplayTopBar.Type type, float y)
        {
            var go = B.Go(name, gui, -0.3f, y);
            var bar = go.AddComponent<ScriptGameplayTopBar>();
            bar.typeBar = type;
            bar.goRootBar = B.Sprite("RootBar", go, "spr_gui_bar_" + type.ToString().ToLowerInvariant()).gameObject;
            // The bar's right end (the bar is 0.2 wide, scaled on x by its fill), so its length reads off `tree`.
            B.Go("End", bar.goRootBar, 0.1f, 0);
        }

        static ScriptMap Map(GameObject gui, string name, bool isBig, float x, float y)
        {
            var go = B.Go(name, gui, x, y);
            var map = go.AddComponent<ScriptMap>();
            map.isBigMap = isBig;
            map.goBaseMapDot = EngineHost.LoadPrefab("MapDot");
            map.root_dots = B.Go("root_dots", go).transform;
            if (isBig) go.transform.localScale = new Vector3(3, 3, 1);
            return map;
        }

        /// <summary>A quick slot: the item it holds (sprite and count), the area an item is dropped on
        /// (GUI_Gameplay_Quickslot) and the area tapped to use it (GUI_Gameplay_BotLeft_ForUse). The touch manager
        /// tests the use area at the centre of the tile under the finger, so it is wider than a tile.</summary>
        static ScriptGameplayQuickSlot QuickSlot(GameObject parent, string name, float x)
        {
            var go = B.Go(name, parent, x, -0.68f);
            var slot = go.AddComponent<ScriptGameplayQuickSlot>();
            slot.leftBotItemSprite = B.Sprite("ItemSprite", go, "spr_items_empty_slot");
            slot.leftBotItemText = B.Text("ItemText", go, "", 0, -0.05f);
            var drop = B.Go("DropArea", go, 0, 0, 0, "GUI_Gameplay_Quickslot", "GUI_Gameplay");
            B.Box(drop, 0.12f, 0.1f).isTrigger = true;
            var use = B.Go("UseArea", go, 0, 0, 0, "GUI_Gameplay_BotLeft_ForUse", "GUI_Gameplay");
            B.Box(use, 0.18f, 0.16f).isTrigger = true;
            return slot;
        }

        /// <summary>The item wheel: its handle (Script_GUI_Gameplay_AgarraderaInicial, whose parent's parent is the
        /// part that slides up and down between the start and end marks), the rotating item slots (the top one is
        /// grabbed and dragged: ScriptItemGrabbed), the slot texts and the wheel's decorations.</summary>
        static Script_GUI_Gameplay_AgarraderaInicial Wheel(GameObject gui, GameObject bottom)
        {
            var start = B.Go("WheelStart", gui, 0, -0.75f);
            // Open, the top slot sits below the player (at the screen's centre), so an item dragged from it enters
            // the player's collider when dropped on it.
            var end = B.Go("WheelEnd", gui, 0, -0.5f);
            var quickStart = B.Go("WheelQuickStart", gui, 0, -0.6f);

            var slide = B.Go("Wheel", bottom, 0, -0.75f);
            var inner = B.Go("WheelInner", slide);
            var handle = B.Go("Agarradera", inner, 0, 0.05f, 0, null, "GUI_Gameplay");
            handle.AddComponent<CircleCollider2D>().radius = 0.13f;
            var w = handle.AddComponent<Script_GUI_Gameplay_AgarraderaInicial>();
            B.Sprite("Sprite", handle, "spr_gui_agarradera");
            w.transformParentStart = start;
            w.transformParentEnd = end;
            w.transformBarritaQuickStart = quickStart;

            w.textCurrentSlotText = B.Text("TxtSlotQty", slide, "", 0, 0.32f);
            w.textCurrentSlotRarity = B.Text("TxtSlotRarity", slide, "", 0, 0.36f);
            w.textCurrentSlotOnlyWorldMapLabel = B.Text("TxtSlotWorldMapOnly", slide, "", 0, 0.4f);

            w.rootItemsRotate = B.Go("ItemsRotate", slide, 0, 0.2f);
            w.itemUp_GOHolder = B.Go("SlotUp", w.rootItemsRotate, 0, 0.08f, 0, "GUI_Gameplay_AgarraderaInicial_Slot_Up", "GUI_Gameplay");
            B.Box(w.itemUp_GOHolder, 0.22f, 0.2f).isTrigger = true;
            w.itemUp_GOHolder.AddComponent<Rigidbody2D>().isKinematic = true;
            w.itemUp_Sprite_Bg = B.Sprite("Bg", w.itemUp_GOHolder, "spr_items_empty_slot");
            w.itemUp_Sprite = B.Sprite("Sprite", w.itemUp_GOHolder, "spr_items_coins");
            var grabbed = w.itemUp_GOHolder.AddComponent<ScriptItemGrabbed>();
            grabbed.srSprite = w.itemUp_Sprite;
            grabbed.srSlotBg = w.itemUp_Sprite_Bg;

            w.itemLeft_GOHolder = B.Go("SlotLeft", w.rootItemsRotate, -0.12f, 0, 0, "GUI_Gameplay_AgarraderaInicial_Slot_Left", "GUI_Gameplay");
            B.Box(w.itemLeft_GOHolder, 0.1f, 0.1f).isTrigger = true;
            w.itemLeft_Sprite_Bg = B.Sprite("Bg", w.itemLeft_GOHolder, "spr_items_empty_slot");
            w.itemLeft_Sprite = B.Sprite("Sprite", w.itemLeft_GOHolder, "spr_items_coins");

            w.itemRight_GOHolder = B.Go("SlotRight", w.rootItemsRotate, 0.12f, 0, 0, "GUI_Gameplay_AgarraderaInicial_Slot_Right", "GUI_Gameplay");
            B.Box(w.itemRight_GOHolder, 0.1f, 0.1f).isTrigger = true;
            w.itemRight_Sprite_Bg = B.Sprite("Bg", w.itemRight_GOHolder, "spr_items_empty_slot");
            w.itemRight_Sprite = B.Sprite("Sprite", w.itemRight_GOHolder, "spr_items_coins");

            w.itemDown_GOHolder = B.Go("SlotDown", w.rootItemsRotate, 0, -0.08f);
            w.itemDown_Sprite = B.Sprite("Sprite", w.itemDown_GOHolder, "spr_items_coins");

            w.bolitaPreRueda_Above = B.Sprite("BolitaAbove", slide, "spr_gui_bolita", 0, 0.1f).gameObject;
            w.bolitaPreRueda_Below = B.Sprite("BolitaBelow", slide, "spr_gui_bolita", 0, -0.1f).gameObject;
            w.goArrowDown = B.Sprite("ArrowDown", slide, "spr_gui_arrow_down", 0, 0.45f).gameObject;
            w.goArrowDown.SetActive(false);
            w.goRueda_Above_HiddenA = B.Sprite("RuedaAboveA", slide, "spr_gui_rueda_a", 0, 0.28f).gameObject;
            w.goRueda_Above_HiddenB = B.Sprite("RuedaAboveB", slide, "spr_gui_rueda_b", 0, 0.28f).gameObject;
            w.goRueda_Below_HiddenA = B.Sprite("RuedaBelowA", slide, "spr_gui_rueda_a", 0, 0.12f).gameObject;
            w.goRueda_Below_HiddenB = B.Sprite("RuedaBelowB", slide, "spr_gui_rueda_b", 0, 0.12f).gameObject;
            w.goRueda_Above_HiddenB.SetActive(false);
            w.goRueda_Below_HiddenB.SetActive(false);

            w.audioSource = handle.AddComponent<AudioSource>();
            w.soundBolaOpen = B.Clip("soundBolaOpen");
            w.soundBolaClose = B.Clip("soundBolaClose");
            w.soundSlide = B.Clip("soundSlide");
            return w;
        }

        /// <summary>The dialogue panel (hidden until a dialogue starts): both speakers' faces, the typed text, three
        /// answers and the touch areas ScriptDialogue's touch handling compares (speed up, answers, the blocker).
        /// The bottom GUI hides while it is open.</summary>
        static void Dialogue(GameObject gui, GameObject bottom)
        {
            var go = B.Go("Dialogue", gui);
            var d = go.AddComponent<ScriptDialogue>();
            d.audioSource = go.AddComponent<AudioSource>();
            d.arrSoundsKeyboard = new[] { B.Clip("keyboard_1", 0.05f), B.Clip("keyboard_2", 0.05f) };
            d.arrObjectstoDisableWhenDialogueActive = new[] { bottom };

            var panel = B.Go("Panel", go, 0, -0.35f);
            d.goRootGUI = panel;
            d.rootGUI = panel;
            var block = B.Go("BlockUI", panel, 0, 0, 0, "GUI_Gameplay_answer_BLOCK_UI", "GUI_Gameplay");
            B.Box(block, 0.94f, 0.8f).isTrigger = true;
            var speedup = B.Go("SpeedUp", panel, 0, 0.15f, 0, "GUI_Gameplay_dialogue_speedup", "GUI_Gameplay");
            B.Box(speedup, 0.94f, 0.3f).isTrigger = true;
            B.Sprite("Background", panel, "spr_gui_dialogue_bg");
            d.sr_Face1 = B.Sprite("Face1", panel, "sp_calsys_f_1_", -0.35f, 0.3f);
            d.sr_Hair1 = B.Sprite("Hair1", panel, "sp_calsys_h_1_", -0.35f, 0.3f);
            d.sr_Accesory1 = B.Sprite("Accesory1", panel, "sp_calsys_a_1_", -0.35f, 0.3f);
            d.sr_Face2 = B.Sprite("Face2", panel, "sp_calsys_f_1_", 0.35f, 0.3f);
            d.sr_Hair2 = B.Sprite("Hair2", panel, "sp_calsys_h_1_", 0.35f, 0.3f);
            d.sr_Accesory2 = B.Sprite("Accesory2", panel, "sp_calsys_a_1_", 0.35f, 0.3f);
            d.txtDialogue = B.Text("TxtDialogue", panel, "", 0, 0.15f);
            d.goRootAnswer1 = Answer(panel, 1, -0.05f, out d.txtDialogueAnswer1);
            d.goRootAnswer2 = Answer(panel, 2, -0.15f, out d.txtDialogueAnswer2);
            d.goRootAnswer3 = Answer(panel, 3, -0.25f, out d.txtDialogueAnswer3);
            panel.SetActive(false);
        }

        static GameObject Answer(GameObject panel, int n, float y, out Text txt)
        {
            var go = B.Go("Answer" + n, panel, 0, y, -0.1f, "GUI_Gameplay_answer_" + n, "GUI_Gameplay");
            B.Box(go, 0.9f, 0.08f).isTrigger = true;
            txt = B.Text("TxtAnswer" + n, go, "");
            go.SetActive(false);
            return go;
        }
    }
}
