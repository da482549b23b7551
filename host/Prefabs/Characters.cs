// The start (host): stands in for Unity's prefab file Resources/Prefabs/EnemyPlayer (tagged EnemyPlayer, its
// GamePoolableObjects name) and for the character body the scene's main player shares with it: the children,
// components and inspector values that PlayerScript, EnemyScript and CalcSysScript read.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Prefabs
{
    /// <summary>
    /// Both builders lay out one shared character body: BuildEnemyPlayer hands its EnemyScript to
    /// Body, which takes a PlayerScript, so every child and inspector value Body sets also exists
    /// on each enemy.
    /// </summary>
    public static class Characters
    {
        /// <summary>What PlayerScript reads of every character: two BoxCollider2D on the root (index 0 the body
        /// trigger, index 1 the solid one, as Init takes them), a Rigidbody2D, the guns' AudioSource (the first one),
        /// CardinalContacts/*, RootSprite, RootBody/RootGun/wep_calcsys_1..19, the CalcSys body,
        /// FlameThrowerSys/Collision, the fishing rod, wood and stone hit effects, the slay poses and the smoke.</summary>
        public static void Body(GameObject root, PlayerScript ps)
        {
            // The trigger box must be added before the solid one, because Init takes them by
            // index, so swapping these two lines would swap their roles. Both are 0.2 x 0.2 and
            // differ only in isTrigger.
            Build.Box(root, 0.2f, 0.2f).isTrigger = true;
            Build.Box(root, 0.2f, 0.2f);
            root.AddComponent<Rigidbody2D>();
            // This AudioSource sits on the root itself; the step AudioSource made further down
            // sits on the CalcSys child, not here.
            root.AddComponent<AudioSource>();

            var contacts = Build.Go("CardinalContacts", root);
            // Each contact point sits c = 0.08 out from the centre, with the diagonals at (±0.08,
            // ±0.08), so all eight lie inside the 0.2-unit boxes, whose edges are 0.1 out.
            const float c = 0.08f;
            Build.Go("Top", contacts, 0, c);
            Build.Go("TopRight", contacts, c, c);
            Build.Go("Right", contacts, c, 0);
            Build.Go("BottomRight", contacts, c, -c);
            Build.Go("Bottom", contacts, 0, -c);
            Build.Go("BottomLeft", contacts, -c, -c);
            Build.Go("Left", contacts, -c, 0);
            Build.Go("TopLeft", contacts, -c, c);

            Build.Sprite("RootSprite", root, "spr_char_shadow");

            var rootBody = Build.Go("RootBody", root);
            var rootGun = Build.Go("RootGun", rootBody);
            // i runs from 1 to 19 inclusive, giving wep_calcsys_1 to wep_calcsys_19, all at the
            // same offset (0.07, 0.01) under RootGun.
            for (int i = 1; i <= 19; i++) Build.Go("wep_calcsys_" + i, rootGun, 0.07f, 0.01f);

            var calcGo = Build.Go("CalcSys", rootBody);
            var calc = calcGo.AddComponent<CalcSysScript>();
            // Both part roots hang under Move, so moving moveTransform shifts the human and the
            // alternative body together.
            var move = Build.Go("Move", calcGo);
            var human = Build.Go("RootHuman", move);
            calc.SR_Legs = Build.Sprite("Legs", human, "sp_calsys_l_1_");
            calc.SR_Body = Build.Sprite("Body", human, "sp_calsys_b_1_");
            calc.SR_Face = Build.Sprite("Face", human, "sp_calsys_f_1_");
            calc.SR_Accesory = Build.Sprite("Accesory", human, "sp_calsys_a_1_");
            calc.SR_Helmet = Build.Sprite("Helmet", human, "sp_calsys_h_1_");
            calc.SR_Weapon = Build.Sprite("Weapon", human, "sp_calsys_w_1_");
            // Unlike Build.CalcSysPreview, this alternative root stays active and carries two
            // sprites of its own.
            var alt = Build.Go("RootAlt", move);
            calc.srRootAlt_1 = Build.Sprite("Alt_1", alt, "spr_mons_alt_1");
            calc.srRootAlt_2 = Build.Sprite("Alt_2", alt, "spr_mons_alt_2");
            calc.goRootHuman = human;
            calc.goRootAlt = alt;
            calc.moveTransform = move.transform;
            // The links run both ways: calc.playerScript points to the character, and ps.calcSys,
            // set below, points back.
            calc.playerScript = ps;
            calc.audioSourceStep = calcGo.AddComponent<AudioSource>();
            calc.soundStep = Build.Clip("Snd_step");
            ps.calcSys = calc;

            var flameSys = Build.Go("FlameThrowerSys", root);
            // Collision sits 0.25 to the right of FlameThrowerSys, so its 0.4-wide box spans x
            // 0.05 to 0.45 there, just ahead of the body rather than over it.
            var flameCol = Build.Go("Collision", flameSys, 0.25f, 0);
            Build.Box(flameCol, 0.4f, 0.15f).isTrigger = true;
            var flame = flameCol.AddComponent<FlameThrowerScript>();
            flame.owner = ps;
            flame.goScriptHolder = flameSys;
            flame.goCollision = flameCol;
            flame.goPs = Build.Go("PS_Flame", flameSys);
            Effects.Particles(flame.goPs, 0.5f);
            flame.soundFlame = Build.Clip("soundFlame");

            // The fishing rod, axe and pickaxe visuals are each deactivated right after being
            // built, so a new character shows none of them.
            ps.goRootFishingRod = Build.Sprite("FishingRod", root, "spr_fishing_rod").gameObject;
            ps.goRootFishingRod.SetActive(false);
            ps.goRootWoodCutHitVFX = Build.Sprite("WoodCutHitVFX", root, "spr_axe").gameObject;
            ps.goRootWoodCutHitVFX.SetActive(false);
            ps.goRootPickStoneHitVFX = Build.Sprite("PickStoneHitVFX", root, "spr_pickaxe").gameObject;
            ps.goRootPickStoneHitVFX.SetActive(false);

            ps.goRootSlay = Build.Go("RootSlay", root);
            ps.arrGOSlayPoses = new GameObject[4];
            // Pose offsets follow from i: even i gives x 0.2 and odd i gives -0.2, while i below 2
            // gives y 0.2; so poses 1 to 4 sit at (0.2, 0.2), (-0.2, 0.2), (0.2, -0.2) and (-0.2,
            // -0.2).
            for (int i = 0; i < 4; i++)
                ps.arrGOSlayPoses[i] = Build.Go("SlayPose_" + (i + 1), ps.goRootSlay, i % 2 == 0 ? 0.2f : -0.2f, i < 2 ? 0.2f : -0.2f);

            var smoke = Build.Go("PS_Smoke", root);
            ps.ps_Smoke = Effects.Particles(smoke, 0.5f);

            // The markers of a crippled hand, eye or foot, shown while the character has that cripple.
            var cripple = Build.Go("Cripple", root).AddComponent<ScriptPlayerCripple>();
            // All three markers sit at the same spot, 0.1 above the centre.
            cripple.player = ps;
            cripple.goPS_Hand = Build.Sprite("PS_Hand", cripple.gameObject, "spr_cripple_hand", 0, 0.1f).gameObject;
            cripple.goPS_Eyes = Build.Sprite("PS_Eyes", cripple.gameObject, "spr_cripple_eyes", 0, 0.1f).gameObject;
            cripple.goPS_Foot = Build.Sprite("PS_Foot", cripple.gameObject, "spr_cripple_foot", 0, 0.1f).gameObject;

            // slayableCurve starts at 1, dips to 0.4 at the halfway key and returns to 1;
            // curveWoodcutHit eases from 0 to 1 over the same span.
            ps.slayableCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0.4f), new Keyframe(1, 1));
            ps.curveWoodcutHit = AnimationCurve.EaseInOut(0, 0, 1, 1);
            // These clips are blank placeholders with Build.Clip's default one-second length.
            ps.soundStep = Build.Clip("soundStep");
            ps.soundGun = Build.Clip("soundGun");
            ps.soundMeleeHit = Build.Clip("soundMeleeHit");
            ps.soundCriticalHit = Build.Clip("soundCriticalHit");
            ps.soundMissileLaunch = Build.Clip("soundMissileLaunch");
            ps.soundUzi = Build.Clip("soundUzi");
            ps.soundThrowGrenade = Build.Clip("soundThrowGrenade");
            ps.soundSniperShot = Build.Clip("soundSniperShot");
            ps.soundShotgun = Build.Clip("soundShotgun");
            ps.soundAssaultRifle = Build.Clip("soundAssaultRifle");
            ps.soundArrowMiss = Build.Clip("soundArrowMiss");
        }

        /// <summary>An enemy: the body, plus its level label, HP bar, Calaco animation module and talk button.</summary>
        [PrefabBuilder("EnemyPlayer")]
        public static void BuildEnemyPlayer(GameObject root)
        {
            root.tag = "EnemyPlayer";
            root.layer = LayerMask.NameToLayer("Enemies");
            var enemy = root.AddComponent<EnemyScript>();
            enemy.isEnemyPlayer = true;
            Body(root, enemy);

            // Labels stack above the centre: the HP bar at 0.13, the level text at 0.16 and the
            // talk button at 0.2.
            enemy.txtUILevel = Build.Text("txtLevel", root, "", 0, 0.16f);

            var hpBar = Build.Go("HPBar", root, 0, 0.13f).AddComponent<HPBarScript>();
            hpBar.owner = enemy;
            enemy.sr_HPBackground = Build.Sprite("HPBackground", hpBar.gameObject, "spr_hpbar_bg");
            hpBar.goTransformRootBar = Build.Sprite("RootBar", hpBar.gameObject, "spr_hpbar").transform;
            // The bar sprite is scaled to 0.2 by 0.02, the same width as the body boxes.
            hpBar.goTransformRootBar.localScale = new Vector3(0.2f, 0.02f, 1);

            var calacoGo = Build.Go("CalacoAnimModule", root);
            var calaco = calacoGo.AddComponent<CalacoAnimModuleScript>();
            calaco.enemyScript = enemy;
            calaco.animator = calacoGo.AddComponent<Animator>();
            calaco.sr_1 = Build.Sprite("Calaco", calacoGo, "spr_mons_calaco_1");
            enemy.calacoAnimModuleScript = calaco;
            // The module is deactivated only after its fields are wired, so
            // enemy.calacoAnimModuleScript still points at it while it is hidden.
            calacoGo.SetActive(false);

            var talk = Build.Go("BtnStartDialogue", root, 0, 0.2f, 0, "GUI_Gameplay_Start_Dialogue", "GUI_Gameplay");
            var btn = talk.AddComponent<ScriptEnemyBtnStartDialogue>();
            btn.owner = enemy;
            btn.colliderTouch = talk.AddComponent<CircleCollider2D>();
            // The talk button is touched through this 0.06-radius circle on the GUI_Gameplay
            // layer, apart from the body colliders.
            btn.colliderTouch.radius = 0.06f;
            btn.srShow = talk.AddComponent<SpriteRenderer>();
            btn.srShow.sprite = Build.Blank("spr_talk");
        }
    }
}
