using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using RowType = ScriptWorldMapActionRow.RowType;

namespace Game.Tests
{
    /// <summary>
    /// The dungeon level (scene_gameplay). Most tests enter the same dungeon from the world map of a new run: the tile
    /// the character stands on offers one "Enter" row, into layout 1001 with every seed 1000, which gives the entrance
    /// room 101 (the hero at 1004,995, the portal back at 1002,998, a Master Key at 1005,992), then rooms of rats (the
    /// first room's rats at 1014,998 and 1018,992, the 6th and 5th EnemyPlayer of the level) behind a one-tile opening
    /// at 1010,995-1011,995, and the exit room. On his turn the hero is at the screen's centre and a tile is 184.32
    /// pixels (a view 6 tiles wide): <see cref="TapTile"/>. From 1009,995 a rat is on screen and comes through the
    /// opening to 1010,995, next to him.
    /// </summary>
    public class DungeonTests : IClassFixture<NewRunSave>
    {
        const string Gui = "Main Camera/Root GUI/";
        const string LogLine = Gui + "GameLog/TxtLog: ";
        const string Bullets = Gui + "BottomGUI/EquippedWeaponInfo/TxtBullets: ";
        const string Modes = Gui + "BottomGUI/ATKModeGUI/";
        const string Pistol = "9mm Pistol - Common";
        const string FirstRat = "EnemyPlayer(Clone)(Clone)#6";
        const string EndTurn = "tap BtnEndTurn";
        const float Tile = 0.216f;
        const float TilePixels = 184.32f;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static readonly string[] EnterDungeon =
        {
            "tap BtnNewGame", "wait 2", "click WorldMapTiles/Main Camera/GUI/ViewFight/ActionRows/Rows/WorldMapActionRow(Clone)/Option1#1", "wait 2",
        };

        // Three taps two tiles to the right: the hero stops at 1009,995 once the first rat is on screen.
        static readonly string[] ToTheOpening = { TapTile(2, 0), "wait 2", TapTile(2, 0), "wait 2", TapTile(2, 0), "wait 2" };

        readonly NewRunSave newRun;

        public DungeonTests(NewRunSave newRun)
        {
            this.newRun = newRun;
        }

        // ---- the three ways into a level

        [Fact]
        public void NewRunOpensBeginOneWithTheHeroOnItsSpawnTileAndTheSavedItems()
        {
            var run = new HostRun();
            string output = run.Play("scene_class_selection", "tap BtnContinue", "wait 2", "show", "tree");

            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(output));
            // begin_1: its centre 1005,995 plus the spawn offset -1,0; the jail door, the guard and the exit of its rows
            Assert.Equal((1004, 995), TileOf(Last(output, "MainPlayer")));
            Assert.Equal((1007, 995), TileOf(Last(output, "DoorLocked(Clone)(Clone)")));
            Assert.Contains((1009, 996), All(output, "EnemyPlayer(Clone)(Clone)").Select(TileOf));
            Assert.Equal((1022, 995), TileOf(Last(output, "DoorPortal(Clone)(Clone)")));
            Assert.Contains("sprite=t_tile_theme" + (int)TileScript.Theme.ShelterDungeon + "_wall_general", output);
            PlayerData save = Saves.Read(run.DataDir);
            Assert.Equal(Gui + "TopGold/TxtGold: " + save.dicOfItems["Gold"], Line(output, Gui + "TopGold/TxtGold: "));
        }

        [Fact]
        public void MenusNewGameWithTheOpeningFightOpensLayout2001()
        {
            var run = new HostRun();
            string output = run.Play(null, "tap BtnNewGame", "wait 1", "show", "tree");

            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(output));
            Assert.Equal((1004, 995), TileOf(Last(output, "MainPlayer")));
            Assert.Contains("sprite=t_tile_theme" + (int)TileScript.Theme.Desert + "_floor_regular", output);
            // two good bots of zone 2101 and the three bad bots of zone 2102, through a three-tile opening
            var enemies = All(output, "EnemyPlayer(Clone)(Clone)").Select(TileOf).ToList();
            Assert.Equal(5, enemies.Count);
            Assert.Contains((1018, 998), enemies);
            Assert.Contains((1019, 995), enemies);
            Assert.Contains((1018, 992), enemies);
            foreach (int y in new[] { 994, 995, 996 })
                Assert.Contains(FloorLineAt(1010, y), output);
            Assert.DoesNotContain("DoorPortal", output);
            Assert.Contains(Bullets + "x100", output);
        }

        [Fact]
        public void TestSceneOpensLayout1014WithZonesPickedByItsSeeds()
        {
            var run = new HostRun();
            string output = run.Play("scene_test", "wait 1", "show", "tree");

            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(output));
            Assert.Equal((1004, 995), TileOf(Last(output, "MainPlayer")));
            Assert.Contains("sprite=t_tile_theme" + (int)TileScript.Theme.Catacombs + "_floor_regular", output);
            // with the default seed: entrance 101 (its portal), room 1 (its two rats), exit room 201 (its ladders)
            Assert.Equal(new[] { (1002, 998), (1030, 997) }, All(output, "DoorPortal(Clone)(Clone)").Select(TileOf).OrderBy(t => t).ToArray());
            Assert.Contains(At(1030, 997) + "0) sprite=t_tile_theme" + (int)TileScript.Theme.Catacombs + "_ladders_up", output);
            Assert.Equal(new[] { (1014, 998), (1018, 992) }, All(output, "EnemyPlayer(Clone)(Clone)").Select(TileOf).OrderBy(t => t).ToArray());
            foreach (int x in new[] { 1010, 1011, 1021, 1022 })
                Assert.Contains(FloorLineAt(x, 995), output);
        }

        // ---- moving

        [Fact]
        public void TapOnAFloorTileWalksThereStepByStepAndTapOnAWallMovesNothing()
        {
            var run = new HostRun();
            var commands = new List<string> { "wait 1", TapTile(0, 4) };
            for (int i = 0; i < 12; i++) commands.AddRange(new[] { "wait 0.25", "tree MainPlayer" });
            // the wall right above him (1004,1000)
            commands.AddRange(new[] { TapTile(0, 1), "wait 2", "tree MainPlayer" });
            string output = run.Play("scene_test", commands.ToArray());

            var tiles = All(output, "MainPlayer").Select(p => p.Y / Tile).ToList();
            Assert.Contains(tiles, y => y > 995.5f && y < 998.5f);
            for (int i = 1; i < tiles.Count; i++) Assert.True(tiles[i] >= tiles[i - 1] - 0.001f, "the hero went back down");
            Assert.Equal((1004, 999), TileOf(All(output, "MainPlayer")[11]));
            Assert.Equal((1004, 999), TileOf(Last(output, "MainPlayer")));
        }

        // ---- enemies, attacks, death

        [Fact]
        public void MonsterComesToTheHeroAndHitsIt()
        {
            var run = Dungeon();
            var commands = Concat(EnterDungeon, ToTheOpening, new[] { "tree " + FirstRat, "tree " + Gui + "HPBar" },
                Repeat(12, EndTurn, "wait 2"), new[] { "show", "tree MainPlayer", "tree " + FirstRat, "tree " + Gui + "HPBar" });
            string output = run.Play(null, commands);

            Assert.Equal((1009, 995), TileOf(Last(output, "MainPlayer")));
            var rat = All(output, "EnemyPlayer(Clone)(Clone)").Select(TileOf).ToList();
            Assert.Equal((1014, 998), rat[0]);
            Assert.Equal((1010, 995), rat[1]);
            string shown = HostRun.LastShow(output);
            Assert.Matches("Enemy hits You +and loses [0-9]+ HP", shown);
            var bar = BarLengths(output, "HPBar");
            Assert.Equal(2, bar.Length);
            Assert.True(bar[1] < bar[0] - 0.002f, "the HP bar did not shrink: " + bar[0] + " -> " + bar[1]);
        }

        [Fact]
        public void PunchKillsAnAdjacentEnemyWithBloodAndExperienceAndThePistolShootsTheNextOne()
        {
            var run = Dungeon(d => d.experience = 30);
            var commands = Concat(EnterDungeon, ToTheOpening, Repeat(12, EndTurn, "wait 2"),
                new[] { "tree LevelUpEffect", "tree " + Gui + "ExperienceBar", "tap " + FirstRat, "wait 2", "show", "tree BloodSpawn(Clone)(Clone)",
                    "tree LevelUpEffect", "tree " + Gui + "ExperienceBar" },
                // the pistol out, into the room: the second rat (1018,992) comes next to the hero
                new[] { "tap BtnSwitchMeleeWep", "wait 0.5", TapTile(2, 0), "wait 2", TapTile(2, 0), "wait 2", "show" },
                Repeat(8, EndTurn, "wait 2"), new[] { "tap EnemyPlayer(Clone)(Clone)#5", "wait 2", "show" });
            string output = run.Play(null, commands);

            string[] shows = Shows(output);
            string punched = shows[0];
            Assert.Matches("You hits Enemy +and loses [0-9]+ HP", punched);
            Assert.Contains("You have killed Enemy", punched);
            Assert.Matches(@"MiniVarGameToast\(Clone\)\(Clone\): -[0-9]+", punched);
            Assert.Equal((1010, 995), TileOf(Last(output, "BloodSpawn(Clone)(Clone)")));
            Assert.Contains("error: LevelUpEffect is not active", output);
            Assert.Single(All(output, "LevelUpEffect"));
            var expBar = BarLengths(output, "ExperienceBar");
            Assert.Equal(2, expBar.Length);
            Assert.NotEqual(expBar[0], expBar[1], 3);

            Assert.Contains(Bullets + "x10", shows[1]);
            Assert.DoesNotContain("You shoots", shows[1]);
            Assert.Matches("You shoots Enemy +and loses [0-9]+ HP", shows[2]);
            Assert.Contains(Bullets + "x9", shows[2]);
        }

        [Fact]
        public void HerosDeathOpensGameOver()
        {
            // the test scene loads no save, so its hero has 0 HP: the first hit kills him
            var run = new HostRun();
            var commands = Concat(new[] { "wait 1" }, ToTheOpening, new[] { "show" }, Repeat(12, EndTurn, "wait 2"), new[] { "show" });
            string output = run.Play("scene_test", commands);

            Assert.Contains("scene: scene_gameplay", Shows(output)[0]);
            Assert.Contains("scene: scene_gameover", HostRun.LastShow(output));
        }

        // ---- the level's GUI

        [Fact]
        public void TurnDotsAndHourglassFollowTheTurnsAndEndTurnGivesTheTurnAway()
        {
            var run = Dungeon();
            var commands = Concat(EnterDungeon, new[] { "tree TopTurnsBar" }, ToTheOpening, new[] { "tree TopTurnsBar", "tree HourGlass" },
                // one step up (1009,996): one of his two turns used
                new[] { TapTile(0, 1), "wait 0.5", "tree TopTurnsBar" },
                new[] { EndTurn, "tree TopTurnsBar", "tree HourGlass", "wait 2", "tree TopTurnsBar", "tree HourGlass", "tree " + FirstRat });
            string output = run.Play(null, commands);

            string[] bars = output.Split("TopTurnsBar [").Skip(1).ToArray();
            Assert.Equal(5, bars.Length);
            Assert.DoesNotContain("sprTurnPoint", bars[0]); // alone on screen: no dots
            Assert.Equal(new[] { "green", "green" }, Dots(bars[1]));
            Assert.Equal(new[] { "green", "red" }, Dots(bars[2]));
            Assert.Equal(new[] { "red", "red" }, Dots(bars[3]));
            Assert.Equal(new[] { "green", "green" }, Dots(bars[4]));
            string[] hourglass = Regex.Matches(output, "^(error: HourGlass is not active|HourGlass \\[.*)$", RegexOptions.Multiline).Select(m => m.Value).ToArray();
            Assert.Equal(3, hourglass.Length);
            Assert.StartsWith("error", hourglass[0]);
            Assert.StartsWith("HourGlass [", hourglass[1]); // the rat's turn
            Assert.StartsWith("error", hourglass[2]);
            Assert.Equal((1013, 998), TileOf(Last(output, "EnemyPlayer(Clone)(Clone)")));
        }

        [Fact]
        public void QuickerMonsterActsBeforeTheHero()
        {
            // seed 8000 gives the first room zone 4: a Calaco (an Erios, AGI 8) at 1018,994, the 5th EnemyPlayer; the
            // hero is a Metaphobos (AGI 6). The step to 1013,995 brings it on screen, and it comes two tiles before he goes on
            var run = Dungeon(d =>
            {
                d.playerLinage = GClass.Metaphobos;
                d.dicWorldMapTiles[new PlayerData.VPos(d.worldMapPosX, d.worldMapPosY + 1)].listIntSeeds[1] = 8000;
            });
            const string Calaco = "EnemyPlayer(Clone)(Clone)#5";
            var commands = Concat(EnterDungeon, new[] { "tree " + Calaco }, Repeat(5, TapTile(2, 0), "wait 2"), new[] { "tree MainPlayer", "tree " + Calaco });
            string output = run.Play(null, commands);

            var calaco = All(output, "EnemyPlayer(Clone)(Clone)").Select(TileOf).ToList();
            Assert.Equal((1018, 994), calaco[0]);
            Assert.Equal((1013, 995), TileOf(Last(output, "MainPlayer")));
            Assert.Equal((1016, 994), calaco[1]);
        }

        [Fact]
        public void TopOfTheGuiShowsHpGoldAndSlainAndTheMinimapOpensTheBigMap()
        {
            var run = Dungeon(d =>
            {
                d.hp = 1000;
                d.dicOfItems["Gold"] = 42;
                d.slayedEnemies = 7;
            });
            var commands = Concat(EnterDungeon, new[] { "show", "tree " + Gui + "HPBar", "tree " + Gui + "StaminaBar", "tree " + Gui + "MiniMap", "tree " + Gui + "BigMap",
                "click MiniMap", "wait 0.2", "tree " + Gui + "BigMap", "click BigMap", "wait 0.2", "tree " + Gui + "BigMap" });
            string output = run.Play(null, commands);

            Assert.Equal(Gui + "TopGold/TxtGold: 42", Line(output, Gui + "TopGold/TxtGold: "));
            Assert.Equal(Gui + "TopGold/TxtSlain: 7", Line(output, Gui + "TopGold/TxtSlain: "));
            // 1000 of 2000 HP: half the length of the full stamina bar
            Assert.Equal(0.5f, BarLengths(output, "HPBar")[0] / BarLengths(output, "StaminaBar")[0], 1);
            // the minimap: 21 x 21 dots, the hero's at its centre
            string mini = output.Substring(output.IndexOf("MiniMap [", StringComparison.Ordinal));
            mini = mini.Substring(0, mini.IndexOf("error:", StringComparison.Ordinal));
            Assert.Equal(441, Regex.Matches(mini, "sprite=spr_map_dot").Count);
            Assert.Equal(Last(mini, "MiniMap").X, Last(mini, "0,0").X, 3);
            string[] big = Regex.Matches(output, "^(error: " + Regex.Escape(Gui) + "BigMap is not active|BigMap \\[.*)$", RegexOptions.Multiline).Select(m => m.Value).ToArray();
            Assert.Equal(3, big.Length);
            Assert.StartsWith("error", big[0]);
            Assert.StartsWith("BigMap [", big[1]);
            Assert.StartsWith("error", big[2]);
        }

        [Fact]
        public void WeaponIconFollowsASwapToAnotherWeaponOfTheSameCount()
        {
            // the pistol equipped and ten of an M16 in the bag: the wheel opened, turned twice to the M16 and its top slot
            // dropped on the hero, so the count under the icon stays x10
            var run = Dungeon(d =>
            {
                d.dicOfItems["M16A4 - Common"] = 10;
                d.dicEquippedItems[(int)CalcSysBodyType.Weapon] = Pistol;
                d.weaponAttackMode = WeaponAttackMode.Single;
                d.weaponAttackMode_Slot = 1;
            });
            const string WeaponInfo = "tree " + Gui + "BottomGUI/EquippedWeaponInfo";
            var commands = Concat(EnterDungeon, new[] { WeaponInfo, "drag 540 64 540 700", "wait 1" }, Repeat(2, "drag 700 500 400 500", "wait 1"),
                new[] { "drag 540 678 540 960 0.3", "wait 1", "show", WeaponInfo });
            string output = run.Play(null, commands);

            string shown = HostRun.LastShow(output);
            Assert.Contains("Equipped M16A4 - Common", shown);
            Assert.Contains(Bullets + "x10", shown);
            Assert.Equal(new[] { "spr_items_calc_sys_wep_3", "spr_items_calc_sys_wep_1" },
                Regex.Matches(output, "^    Icon .* sprite=(\\w+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray());
        }

        // ---- buttons

        [Fact]
        public void EyeButtonCyclesTheVisibleRange()
        {
            var run = new HostRun();
            var commands = new List<string> { "wait 1", "tree MainPlayer", "tree " + Gui + "HPBar" };
            for (int i = 0; i < 4; i++) commands.AddRange(new[] { "tap BtnEyeSwitchCamera", "wait 0.2", "tree " + Gui + "HPBar" });
            string output = run.Play("scene_test", commands.ToArray());

            float heroY = Last(output, "MainPlayer").Y;
            float[] heights = All(output, "HPBar").Select(p => p.Y - heroY).ToArray();
            // 6 tiles wide, then 8, 12, 4 and 6 again: the GUI keeps its place on screen as the view zooms
            float[] expected = { 1, 8 / 6f, 12 / 6f, 4 / 6f, 1 };
            Assert.Equal(5, heights.Length);
            for (int i = 0; i < 5; i++) Assert.Equal(expected[i], heights[i] / heights[0], 2);
        }

        [Fact]
        public void MeleeButtonPutsThePistolAwayAndBackModeButtonCyclesItsModesAndFindNearestExitWalksOutOrSaysItCannot()
        {
            var run = Dungeon(d =>
            {
                d.dicEquippedItems[(int)CalcSysBodyType.Weapon] = Pistol;
                d.weaponAttackMode = WeaponAttackMode.Single;
                d.weaponAttackMode_Slot = 1;
            });
            var commands = Concat(EnterDungeon, new[] { "show", "tree BtnSwitchMeleeWep", "tap BtnSwitchMeleeWep", "wait 0.5", "show", "tree BtnSwitchMeleeWep",
                "tap BtnSwitchMeleeWep", "wait 0.5", "show", "tap BtnFATSSwitch", "wait 0.3", "tap BtnFATSSwitch", "wait 0.3",
                "tap BtnFindNearestExit", "wait 0.3", "tree MainPlayer", "wait 3", "show" });
            string output = run.Play(null, commands);

            string[] shows = Shows(output);
            Assert.Contains(Bullets + "x10", shows[0]);
            Assert.Contains(Modes + "TxtATKMode_1: Single", shows[0]);
            Assert.Contains(Modes + "TxtATKMode_2: Burst", shows[0]);
            Assert.Contains(Modes + "TxtATKMode_3: FATS", shows[0]);
            Assert.Contains(Bullets, shows[1]);
            Assert.DoesNotContain(Bullets + "x", shows[1]);
            Assert.Contains(Modes + "TxtATKMode_1: Punch", shows[1]);
            Assert.Contains(Modes + "TxtATKMode_2: None", shows[1]);
            Assert.Equal(new[] { "spr_icon_change_to_melee", "spr_icon_change_to_gun" },
                Regex.Matches(output, "^  Sprite .* sprite=(spr_icon_change_to_\\w+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray());
            Assert.Contains(Bullets + "x10", shows[2]);
            // the exit button: a step toward the portal (1002,998), then out to the world map
            Assert.NotEqual((1004, 995), TileOf(Last(output, "MainPlayer")));
            Assert.Contains("scene: scene_world_map_old", shows[3]);
            PlayerData save = Saves.Read(run.DataDir);
            Assert.Equal(Pistol, save.dicEquippedItems[(int)CalcSysBodyType.Weapon]);
            Assert.Equal(WeaponAttackMode.FATS, save.weaponAttackMode);
            Assert.Equal(3, save.weaponAttackMode_Slot);

            // the opening fight's level has no exit
            string fight = new HostRun().Play(null, "tap BtnNewGame", "wait 3", "tap BtnFindNearestExit", "show", "wait 1", "tree MainPlayer");
            Assert.Contains("Can't find a path to home...", HostRun.LastShow(fight));
            Assert.Equal((1004, 995), TileOf(Last(fight, "MainPlayer")));
        }

        // ---- leaving

        [Fact]
        public void HeroOnTheExitReturnsToTheWorldMapWithHpItemsAndExperienceSaved()
        {
            // 3200 HP is above an Erios's own 2800 and within the 3400 that the armor's STR raises it to
            var run = Dungeon(d =>
            {
                d.playerLinage = GClass.Erios;
                d.hp = 3200;
                d.experience = 30;
                d.dicOfItems["Commander Armor"] = 1;
                d.dicEquippedItems[(int)CalcSysBodyType.Body] = "Commander Armor";
            });
            int keys = Saves.Read(run.DataDir).dicOfItems["Master Key"];
            // onto the Master Key (1005,992), back to 1004,995, onto the portal (1002,998)
            var commands = Concat(EnterDungeon, new[] { TapTile(1, -3), "wait 3", TapTile(-1, 3), "wait 3", TapTile(-2, 3), "wait 3", "show" });
            string output = run.Play(null, commands);

            Assert.Contains("scene: scene_world_map_old", HostRun.LastShow(output));
            PlayerData save = Saves.Read(run.DataDir);
            Assert.Equal(3200, save.hp);
            Assert.Equal(30, save.experience);
            Assert.Equal(keys + 1, save.dicOfItems["Master Key"]);
            Assert.Equal(10, save.dicOfItems[Pistol]);
        }

        // ---- the game log

        [Fact]
        public void GameLogShowsTheLastFourLines()
        {
            // punches at a rat too far away (the view widened to 12 tiles to reach it): each one is logged, on every
            // frame the finger is down
            var run = new HostRun();
            var commands = Concat(new[] { "wait 1" }, ToTheOpening, Repeat(2, "tap BtnEyeSwitchCamera", "wait 0.2"),
                Repeat(5, "tap EnemyPlayer(Clone)(Clone)#2", "wait 0.5"), new[] { "show" });
            string output = run.Play("scene_test", commands);

            const string tooFar = "You tried to melee attack but it is too far away... Try getting closer!";
            string[] lines = Line(HostRun.LastShow(output), LogLine).Substring(LogLine.Length).Split("\\n");
            Assert.Equal(ScriptGameLog.MAX_QTY_LINES, lines.Length);
            int first = int.Parse(lines[0].Substring(0, lines[0].IndexOf(':')), Inv);
            Assert.True(first > 1, "the oldest lines are not dropped: " + lines[0]);
            Assert.Equal(Enumerable.Range(first, 4).Select(n => n + ": " + tooFar), lines);
        }

        // ---- faults in the rules

        [Fact]
        public void PistolInBurstModeFiresAndTheTurnsGoOn()
        {
            var run = Dungeon(d =>
            {
                d.dicEquippedItems[(int)CalcSysBodyType.Weapon] = Pistol;
                d.weaponAttackMode = WeaponAttackMode.Single;
                d.weaponAttackMode_Slot = 1;
            });
            var commands = Concat(EnterDungeon, new[] { "tap BtnFATSSwitch", "wait 0.3" }, ToTheOpening, Repeat(12, EndTurn, "wait 2"),
                new[] { "tap " + FirstRat, "wait 3", "show", TapTile(-1, 0), "wait 2", "tree MainPlayer" });
            string output = run.Play(null, commands);

            Assert.Contains("You shoots Enemy", HostRun.LastShow(output));
            Assert.Equal((1008, 995), TileOf(Last(output, "MainPlayer")));
        }

        [Fact]
        public void CriticalShotKillsAMonsterLikeAnyKill()
        {
            // seed 6000 gives the first room zone 3: a zombie and a bat (1017,993, the 5th EnemyPlayer); with --seed 10 the
            // pistol's second shot on the bat is a critical kill
            var run = Dungeon(d => d.dicWorldMapTiles[new PlayerData.VPos(d.worldMapPosX, d.worldMapPosY + 1)].listIntSeeds[1] = 6000);
            const string Bat = "EnemyPlayer(Clone)(Clone)#5";
            var commands = Concat(EnterDungeon, new[] { "tap BtnSwitchMeleeWep", "wait 0.5" }, ToTheOpening,
                new[] { "show", "tree " + Bat, "tree " + Gui + "ExperienceBar", "tap " + Bat, "wait 3", "tap " + Bat, "wait 3", "show",
                    "tree DeadPartNew(Clone)(Clone)", "tree " + Gui + "ExperienceBar" });
            string output = run.Play(null, 10, commands);

            Assert.Equal((1017, 993), TileOf(Last(output, "EnemyPlayer(Clone)(Clone)")));
            string[] shows = Shows(output);
            string killed = shows[1];
            Assert.Contains("doing a critical hit", killed);
            Assert.Single(Regex.Matches(killed, "You have killed Enemy"));
            Assert.DoesNotContain("Exception", output);
            Assert.Equal(Regex.Matches(shows[0], "/txtLevel: ").Count - 1, Regex.Matches(killed, "/txtLevel: ").Count);
            Assert.Contains("sprite=sp_calsys_h_1_blood", output);
            var expBar = BarLengths(output, "ExperienceBar");
            Assert.Equal(2, expBar.Length);
            Assert.True(expBar[1] > expBar[0] + 0.001f, "no experience: " + expBar[0] + " -> " + expBar[1]);
        }

        [Fact]
        public void PunchIsNeverACriticalHit()
        {
            // the new run's level-1 LightCrawlers punches for 4 x his STR of 10, cut at random to 70-100%, plus 3 for his
            // level: 31 to 43 HP; with --seed 16 the crit draw would pass and make the punch on the first rat 2.5 times that
            var run = Dungeon();
            var commands = Concat(EnterDungeon, ToTheOpening, Repeat(12, EndTurn, "wait 2"), new[] { "tap " + FirstRat, "wait 2", "show" });
            string output = run.Play(null, 16, commands);

            string punched = HostRun.LastShow(output);
            Match hit = Regex.Match(punched, "You hits Enemy +and loses ([0-9]+) HP");
            Assert.True(hit.Success, punched);
            Assert.InRange(int.Parse(hit.Groups[1].Value, Inv), 31, 43);
        }

        [Fact]
        public void HpOrbIsTakenOnlyByTheHero()
        {
            // with --seed 3 the punched rat leaves an HP orb next to the hero; with the item wheel open a tap on the orb
            // walks nowhere, so the finger's pointer is all that touches it
            var run = Dungeon();
            const string Orb = "GameplayOrb(Clone)(Clone)";
            var commands = Concat(EnterDungeon, ToTheOpening, Repeat(12, EndTurn, "wait 2"),
                new[] { "tap " + FirstRat, "wait 2", "tree " + Orb, "tree " + Gui + "HPBar", "drag 540 64 540 700", "wait 1",
                    "tap " + Orb, "wait 2", "tree " + Orb, "tree MainPlayer", "tree " + Gui + "HPBar" });
            string output = run.Play(null, 3, commands);

            Assert.Equal(2, All(output, Orb).Count);
            Assert.Equal((1009, 995), TileOf(Last(output, "MainPlayer")));
            var bar = BarLengths(output, "HPBar");
            Assert.Equal(2, bar.Length);
            Assert.Equal(bar[0], bar[1], 3);
        }

        // ---- helpers

        /// <summary>A run whose save is the fixture's new run, offering from its tile the dungeon described above.</summary>
        HostRun Dungeon(Action<PlayerData> change = null)
        {
            var run = new HostRun();
            File.WriteAllBytes(run.SavePath, newRun.Bytes);
            Saves.Edit(run.DataDir, d =>
            {
                var here = new PlayerData.VPos(d.worldMapPosX, d.worldMapPosY);
                var tile = d.dicWorldMapTiles[here];
                tile.listOptionsToShow = new List<PlayerData.WorldMapActionOption> { new PlayerData.WorldMapActionOption { rowType = RowType.YouSeeADungeon } };
                d.dicWorldMapTiles[here] = tile;
                // the "Enter" row reads the tile north of the character's
                var northPos = new PlayerData.VPos(d.worldMapPosX, d.worldMapPosY + 1);
                d.dicWorldMapTiles.TryGetValue(northPos, out var north);
                north.layoutID = 1001;
                north.listIntSeeds = new List<int> { 1000, 1000, 1000, 1000, 1000 };
                d.dicWorldMapTiles[northPos] = north;
                change?.Invoke(d);
            });
            return run;
        }

        /// <summary>A tap on the tile dx, dy from the hero, who is at the screen's centre on his turn.</summary>
        static string TapTile(int dx, int dy) =>
            string.Format(Inv, "tap {0:0} {1:0}", 540 + dx * TilePixels, 960 + dy * TilePixels);

        static string[] Repeat(int times, params string[] commands) => Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();

        static string[] Concat(params string[][] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>Every `show` block of the output, in order.</summary>
        static string[] Shows(string output) => output.Split("scene: ").Skip(1).Select(s => "scene: " + s).ToArray();

        /// <summary>The first line starting with the prefix.</summary>
        static string Line(string output, string prefix) =>
            output.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(prefix, StringComparison.Ordinal));

        /// <summary>The world positions `tree` printed for the object's lines (name at any depth), in order.</summary>
        static List<(float X, float Y)> All(string output, string name)
        {
            var list = new List<(float X, float Y)>();
            foreach (Match m in Regex.Matches(output, "^ *" + Regex.Escape(name) + @" \[[^\]]*\] \(([-0-9.]+), ([-0-9.]+), [-0-9.]+\)", RegexOptions.Multiline))
                list.Add((float.Parse(m.Groups[1].Value, Inv), float.Parse(m.Groups[2].Value, Inv)));
            return list;
        }

        static (float X, float Y) Last(string output, string name)
        {
            var all = All(output, name);
            Assert.True(all.Count > 0, "no " + name + " in the output");
            return all[all.Count - 1];
        }

        static (int, int) TileOf((float X, float Y) p) => ((int)Math.Round(p.X / Tile), (int)Math.Round(p.Y / Tile));

        /// <summary>How `tree` prints the world position of tile x, y (its z left out).</summary>
        static string At(int x, int y) => string.Format(Inv, "({0:0.###}, {1:0.###}, ", Math.Round(x * Tile, 3), Math.Round(y * Tile, 3));

        /// <summary>The tree line of a walkable tile at x, y.</summary>
        static string FloorLineAt(int x, int y) => "SpawnedTile [tag=Tile, layer=Default] " + At(x, y) + "0)";

        /// <summary>The lengths of a top bar (from its centre to its right end) in each `tree` of it.</summary>
        static float[] BarLengths(string output, string bar)
        {
            // the bar is the tree's first line, so not indented (an enemy's HPBar is)
            return Regex.Matches(output, "^" + Regex.Escape(bar) + @" \[[^\]]*\] \(([-0-9.]+),.*\n.*\n *End \[[^\]]*\] \(([-0-9.]+),", RegexOptions.Multiline)
                .Select(m => float.Parse(m.Groups[2].Value, Inv) - float.Parse(m.Groups[1].Value, Inv)).ToArray();
        }

        /// <summary>The colours of the shown turn dots, first to last.</summary>
        static string[] Dots(string treeOfBar) =>
            Regex.Matches(treeOfBar, @"sprTurnPoint_\d+ .* sprite=spr_bolita_(\w+)").Select(m => m.Groups[1].Value).ToArray();
    }
}
