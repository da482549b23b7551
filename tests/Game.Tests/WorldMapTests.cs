/*
 * Drives the world map scene through HostRun command scripts ("tap", "click", "wait", "show",
 * "tree") and checks both the text the run prints and the save it leaves behind. Each test copies
 * the one save made by the NewRunSave fixture into its own run, may edit it with Saves.Edit,
 * plays, and then reads the result back with Saves.Read. Values, Subtree and ShopStock pick paths,
 * object blocks and shop quantities out of the printed text. Where a test plays twice on one run,
 * the second play starts from the save the first one wrote, which is how persistence is checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using RowType = ScriptWorldMapActionRow.RowType;

namespace Game.Tests
{
    /// <summary>A new run saved by the game's own flow (class selection, continue), made once and copied into each test's
    /// save folder: the character stands on tile (500, 500) of a freshly generated world map.</summary>
    public sealed class NewRunSave
    {
        /// <summary>
        /// Raw bytes of the save file. As an xUnit class fixture, it is built once and shared by
        /// every test in WorldMapTests.
        /// </summary>
        public byte[] Bytes { get; }

        /// <summary>
        /// Plays class selection, taps continue and waits 2 s so the game writes its save. The file
        /// is read only after Play returns.
        /// </summary>
        public NewRunSave()
        {
            var run = new HostRun();
            run.Play("scene_class_selection", "tap BtnContinue", "wait 2");
            Bytes = File.ReadAllBytes(run.SavePath);
        }
    }

    /// <summary>
    /// Each test starts from the fixture's new run, so changes made by one test never reach
    /// another.
    /// </summary>
    public class WorldMapTests : IClassFixture<NewRunSave>
    {
        /// <summary>
        /// The map scene that every test plays.
        /// </summary>
        const string Map = "scene_world_map_old";
        /// <summary>
        /// Path prefix of the map's GUI objects in the printed "path: text" lines.
        /// </summary>
        const string Gui = "WorldMapTiles/Main Camera/GUI/";
        /// <summary>
        /// Every action row is a clone with the same name, so this one prefix matches all rows, and
        /// Values returns their texts in screen order.
        /// </summary>
        const string RowPath = Gui + "ViewFight/ActionRows/Rows/WorldMapActionRow(Clone)/";
        /// <summary>
        /// Inventory item used by the equip, shop and fight tests. It is the one tapped as Item#3,
        /// as the title asserts show.
        /// </summary>
        const string Pistol = "9mm Pistol - Common";

        readonly NewRunSave newRun;

        /// <summary>
        /// xUnit passes in the shared fixture instance.
        /// </summary>
        public WorldMapTests(NewRunSave newRun)
        {
            this.newRun = newRun;
        }

        // ---- opening the map

        [Fact]
        public void OpeningTheMapShowsTheTileCharacterBarsLogAndRowsAndRecordsTheTile()
        {
            // Only two rows are put on the tile. The output expects four, because the game adds
            // the water and food rows on top of the saved ones.
            var run = NewRun(d => SetRows(d, Opt(RowType.YouFeelLikeMovingOn), Opt(RowType.YouSeeAPileOfRubble, 2)));
            PlayerData before = Saves.Read(run.DataDir);
            var here = new PlayerData.VPos(500, 500);
            // The start tile is not yet discovered in the save; opening the map must record it,
            // which is checked at the end.
            Assert.False(before.dicDiscoveredWorldMapTiles.ContainsKey(here));

            // The 0.2 s wait lets the scene build before it is printed. The trees print objects
            // with their children indented below them.
            string output = run.Play(Map, "wait 0.2", "show", "tree WorldMapTiles", "tree HeartBeat");

            // The floor sprite name carries the tile's saved theme number. For theme 3, the
            // expected sprite is t_tile_theme3_floor_regular.
            int theme = (int)before.dicWorldMapTiles[here].themeToLoad;
            Assert.Contains("Floor [tag=Untagged, layer=Default] (230.5, 0.152, 230.5) sprite=t_tile_theme" + theme + "_floor_regular", output);
            Assert.Contains("sprite=sp_calsys_b_", Subtree(output, "Character"));
            // On a new run every bar is full, so each shows its green part and no red arrow.
            foreach (string bar in new[] { "HP", "Hunger", "Thirst", "Rest", "Temperature", "Stamina" })
            {
                Assert.Contains(Gui + "Decoration/StatusBars/" + bar + "/Type: " + bar, output);
                Assert.Contains("Green", Subtree(output, bar));
                Assert.DoesNotContain("RedArrow", Subtree(output, bar));
            }
            // No heart beat overlay while the stats are full; the conditions test expects one when
            // thirst is 10.
            Assert.DoesNotContain("Overlay", Subtree(output, "HeartBeat"));
            Assert.Contains(Gui + "Decoration/GameLog: 1: You wake up in the middle of nowhere.", output);
            // With no suffix, Values takes only the exact path, so this gives one number per row.
            Assert.Equal(new[] { "1", "2", "3", "4" }, Values(output, RowPath + "Number"));
            Assert.Equal(new[]
            {
                "You think it's time to move on.", "You see a medium pile of rubble.",
                "You have water supplies in your inventory.", "You have food supplies in your inventory.",
            }, Values(output, RowPath + "Description"));
            Assert.Equal(new[] { "Move On", "Search", "Drink", "Eat" }, Values(output, RowPath + "Option1/Text"));
            Assert.True(Saves.Read(run.DataDir).dicDiscoveredWorldMapTiles[here]);
        }

        // ---- survival clock

        [Fact]
        public void TheSurvivalClockChangesEachStatOnItsTimerAndQuittingSavesThem()
        {
            // Every counter at 0 makes the first tick change every stat. Temperature and stamina
            // start at 50 so that their gains stay below the cap and show up.
            var run = NewRun(d =>
            {
                d.stat_temperature = 50;
                d.stat_stamina = 50;
                d.checkFoodTicks = 0;
                d.checkWaterTicks = 0;
                d.checkTicks_Rest = 0;
                d.checkTicks_Temperature = 0;
                d.checkTicks_Stamina = 0;
            });

            // Two ticks of 0.5 s: the first changes every stat whose counter ran out, the second only counts down.
            run.Play(Map, "wait 1.1");

            PlayerData d = Saves.Read(run.DataDir);
            // Hunger, thirst and rest each drop by 5 from 100. Temperature gains 20 (50 to 70) and
            // stamina gains 10 (50 to 60). The values are read from the save written when the run
            // quits.
            Assert.Equal((95, 95, 95, 70, 60), (d.stat_hunger, d.stat_thirst, d.stat_rest, d.stat_temperature, d.stat_stamina));
            // Each counter is one below the value it was reset to on the first tick, since the
            // second tick only counts down.
            Assert.Equal((17, 13, 9, 13, 3), (d.checkFoodTicks, d.checkWaterTicks, d.checkTicks_Rest, d.checkTicks_Temperature, d.checkTicks_Stamina));
        }

        // ---- travel

        [Fact]
        public void AnArrowWalksTheCharacterAndAfterASecondTheMapReloadsOnTheNextTile()
        {
            // The hidden marker is set before travel and must be gone afterwards. The rows put on
            // tile (501, 500) give the reloaded map a known description.
            var run = NewRun(d =>
            {
                d.dicNamedVariables["WM_CT_Hidden"] = "";
                SetRows(d, new PlayerData.VPos(501, 500), Opt(RowType.YouThinkYouCanHide));
            });

            // Character and WorldNav are printed before the tap and 0.5 s into the walk to compare
            // them. The further 1 s wait lets the map reload before the final show.
            string output = run.Play(Map, "tree Character", "tree WorldNav", "tap MoveRight", "wait 0.5", "tree Character", "tree WorldNav",
                "wait 1", "show");

            // Captures the x coordinate from each printed Character line, in order: before the
            // tap, then during the walk.
            string[] walk = Regex.Matches(output, @"^Character \[.*\((\S+),", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal("230.5", walk[0]);
            // Printed numbers use '.', so they are parsed with the invariant culture. Moving right
            // must raise x above the start of 230.5.
            Assert.True(float.Parse(walk[1], System.Globalization.CultureInfo.InvariantCulture) > 230.5f, output);
            // While walking, the map's action buttons show as unavailable.
            string[] nav = output.Split("WorldNav [").Skip(1).ToArray();
            // Before the walk WorldNav has three "Available" children; during the walk it has
            // none.
            Assert.Equal(3, Regex.Matches(nav[0], @"Available \[").Count);
            Assert.DoesNotContain("Available [", nav[1]);
            string shown = HostRun.LastShow(output);
            Assert.Contains("scene: " + Map, shown);
            Assert.Contains(RowPath + "Description: You think you can hide in this place.", shown);
            Assert.DoesNotContain("HIDDEN", shown);
            PlayerData d = Saves.Read(run.DataDir);
            // The save holds the new tile, which is also marked discovered.
            Assert.Equal((501, 500), (d.worldMapPosX, d.worldMapPosY));
            Assert.True(d.dicDiscoveredWorldMapTiles.ContainsKey(new PlayerData.VPos(501, 500)));
            Assert.False(d.dicNamedVariables.ContainsKey("WM_CT_Hidden"));
        }

        [Fact]
        public void TheLeftArrowTakesTheCharacterToTheTileWestAndAtTheMapsEdgeHeStays()
        {
            // Starts one tile east of 500, with known rows on tile 500. The first left tap reaches
            // 500. The second must leave the character on 500 without any exception in the output.
            var run = NewRun(d =>
            {
                d.worldMapPosX = 501;
                SetRows(d, new PlayerData.VPos(500, 500), Opt(RowType.YouThinkYouCanHide));
            });

            string output = run.Play(Map, "tap MoveLeft", "wait 1.5", "show", "tap MoveLeft", "wait 1.5", "show");

            Assert.Contains(RowPath + "Description: You think you can hide in this place.", HostRun.LastShow(output));
            Assert.DoesNotContain("Exception", output);
            PlayerData d = Saves.Read(run.DataDir);
            Assert.Equal((500, 500), (d.worldMapPosX, d.worldMapPosY));
        }

        [Fact]
        public void TheMapMusicLoopsPastTheEndOfItsClip()
        {
            // Calm keeps stat changes out of the long wait.
            var run = NewRun(Calm);

            // Waits 61 s, past the end of the 60 s clips, before the second tree.
            string output = run.Play(Map, "wait 0.5", "tree", "show", "wait 61", "tree");

            // the music of the map and the dungeon music of the sound manager, each a 60 s clip
            int[] players = output.Split("scene: ").Select(part => Regex.Matches(part, @"^SoundPlayer\(Clone\)\(Clone\) \[", RegexOptions.Multiline).Count).ToArray();
            Assert.Equal(2, players[0]);
            Assert.Equal(2, players[1]);
        }

        [Fact]
        public void MovingOnCostsSixtyStaminaAndWithoutItSaysNotEnoughStamina()
        {
            // Both tiles get a move-on row. The first move takes stamina from 100 to 40; at 501, a
            // second move needs 60 and is refused.
            var run = NewRun(d =>
            {
                Calm(d);
                SetRows(d, Opt(RowType.YouFeelLikeMovingOn));
                SetRows(d, new PlayerData.VPos(501, 500), Opt(RowType.YouFeelLikeMovingOn));
            });

            // "Option1#1" is the Option1 button of the first row shown.
            string output = run.Play(Map, "click Option1#1", "wait 1.5", "show", "click Option1#1", "wait 1.5", "show");

            Assert.DoesNotContain("error", output);
            // Everything before the last show, which covers the first move and its show.
            string first = output.Substring(0, output.LastIndexOf("scene: ", StringComparison.Ordinal));
            Assert.Contains("You decided it was time to move and started walking east...", first);
            Assert.DoesNotContain("NOT ENOUGH STAMINA", first);
            string last = HostRun.LastShow(output);
            Assert.Contains(Gui + "Notice/Title: NOT ENOUGH STAMINA", last);
            Assert.Contains(Gui + "Notice/Content: You are too tired. Wait until you have more stamina.", last);
            PlayerData d = Saves.Read(run.DataDir);
            Assert.Equal(501, d.worldMapPosX);
            // Stamina 40 shows that only one move was paid for. Position 501 shows the refused
            // move did not happen.
            Assert.Equal(40, d.stat_stamina);
        }

        // ---- action rows

        [Fact]
        public void HidingShowsTheHiddenConditionKeepsItAfterAReloadAndUnhidingRemovesIt()
        {
            var run = NewRun(d => SetRows(d, Opt(RowType.YouThinkYouCanHide)));

            // The second Play reopens the map from the save written by the first one, so the
            // hidden state must come from the save.
            string hidden = run.Play(Map, "click Option1#1", "wait 0.3", "show");
            string reopened = run.Play(Map, "wait 0.3", "show", "click Option1#1", "wait 0.3", "show");

            Assert.Contains(RowPath + "Option1/Text: Unhide", hidden);
            Assert.Contains(RowPath + "Description: You are currently hidden.", hidden);
            Assert.Contains(Gui + "Decoration/Conditions/Rows/WorldMapConditionRow(Clone)/Green: HIDDEN", hidden);
            // The log begins with "1: You wake up…", so hiding is entry 2 and unhiding is entry 3.
            Assert.Contains("2: You hid inside a situable place.", hidden);
            // The show right after reopening, before unhiding.
            string afterReload = reopened.Substring(0, reopened.LastIndexOf("scene: ", StringComparison.Ordinal));
            Assert.Contains(RowPath + "Option1/Text: Unhide", afterReload);
            Assert.Contains("Green: HIDDEN", afterReload);
            string unhidden = HostRun.LastShow(reopened);
            Assert.Contains(RowPath + "Option1/Text: Hide", unhidden);
            Assert.Contains(RowPath + "Description: You think you can hide in this place.", unhidden);
            Assert.DoesNotContain("HIDDEN", unhidden);
            Assert.Contains("3: You stopped hidding.", unhidden);
            // Unhiding removes the marker from the saved variables.
            Assert.DoesNotContain("WM_CT_Hidden", Saves.Read(run.DataDir).dicNamedVariables.Keys);
        }

        [Fact]
        public void EnteringADungeonSavesAndOpensTheLevelInTheTilesThemeAndTheRowStaysVisited()
        {
            var run = NewRun(d => SetRows(d, Opt(RowType.YouSeeADungeon)));
            // Read before play, to compare with the floor sprite of the level that the dungeon
            // opens.
            int theme = (int)Saves.Read(run.DataDir).dicWorldMapTiles[new PlayerData.VPos(500, 500)].themeToLoad;

            string output = run.Play(Map, "click Option1#1", "wait 1", "show", "tree");
            // Read between the plays, so it holds what entering the dungeon stored before the map
            // is reopened.
            PlayerData saved = Saves.Read(run.DataDir);
            string reopened = run.Play(Map, "wait 0.2", "show");

            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(output));
            Assert.Contains("sprite=t_tile_theme" + theme + "_floor_regular", output);
            // The key is built from the tile coordinates and the row's number. Its value "1" keeps
            // the row on the map, as the reopened description shows.
            Assert.Equal("1", saved.dicNamedVariables["500-500-1-VA"]);
            Assert.Contains("2: You entered a dungeon.", saved.listWorldMapGameLog);
            Assert.Equal((500, 500), (saved.worldMapPosX, saved.worldMapPosY));
            Assert.Contains(RowPath + "Description: You see a dungeon and you feel like exploring.", reopened);
        }

        [Fact]
        public void AttackingOrTalkingToPeopleStartsTheEncounterAndTheyDoNotComeBack()
        {
            // param_int is the number of people and param_str is the dialogue name. The first row
            // is a gang of two; the second row is a single person.
            var run = NewRun(d => SetRows(d,
                Opt(RowType.YouSeePeople, 2, "GangLeader_Encounter_1"),
                Opt(RowType.YouSeePeople, 1, "GangLeader_Encounter_1")));

            // Attacking removes the first row. When the map reopens, the single person's row is
            // shown first, so "Option2#1" is its talk button.
            string attack = run.Play(Map, "show", "click Option1#1", "wait 1", "show");
            string talk = run.Play(Map, "show", "click Option2#1", "wait 1", "show");

            Assert.Contains(RowPath + "Description: You see a gang of 2 persons.", attack);
            Assert.Equal(new[] { "Attack", "Try Talk", "Try Trade" },
                new[] { "Option1", "Option2", "Option3" }.Select(o => Values(attack, RowPath + o + "/Text").First()));
            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(attack));
            // One level text per enemy, so the count follows the row's param_int of 2.
            Assert.Equal(2, Regex.Matches(HostRun.LastShow(attack), @"^EnemyPlayer.*/txtLevel:", RegexOptions.Multiline).Count);

            // The reopened map before the talk scene starts.
            string mapAgain = talk.Substring(0, talk.LastIndexOf("scene: ", StringComparison.Ordinal));
            Assert.DoesNotContain("You see a gang of 2 persons.", mapAgain);
            Assert.Contains(RowPath + "Description: There is a stranger staring at you.", mapAgain);
            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(talk));
            Assert.Single(Regex.Matches(HostRun.LastShow(talk), @"^EnemyPlayer.*/txtLevel:", RegexOptions.Multiline));

            PlayerData d = Saves.Read(run.DataDir);
            // Both keys exist although the second action was clicked on the first row shown. So
            // the number in the key follows the row's place in the saved list, not its place on
            // screen.
            Assert.True(d.dicNamedVariables.ContainsKey("500-500-1-DEL"));
            Assert.True(d.dicNamedVariables.ContainsKey("500-500-2-DEL"));
            Assert.Contains("2: You got yourself into a direct conflict.", d.listWorldMapGameLog);
            Assert.Contains(d.listWorldMapGameLog, l => l.StartsWith("3: You tried to talk", StringComparison.Ordinal));
        }

        [Fact]
        public void ASuccessfulTradeOpensTheTownViewAndThePeopleLeave()
        {
            var run = NewRun(d => SetRows(d, Opt(RowType.YouSeePeople, 1, "GangLeader_Encounter_1")));

            // After the trade, the fight tab is tapped to see the map rows again.
            string output = run.Play(Map, "click Option3#1", "wait 0.2", "show", "tap TabFight", "show");

            string town = output.Substring(0, output.LastIndexOf("scene: ", StringComparison.Ordinal));
            // Non-empty quantities mean eight filled shop slots.
            Assert.Equal(8, Values(town, Gui + "ViewTown/RootShop/Slots/", "/Qty").Count(q => q.Length > 0));
            Assert.Contains(Gui + "ViewTown/RootPlayer/Slots/", town);
            Assert.DoesNotContain("ViewFight", town);
            // The trading person's row is gone from the map.
            Assert.DoesNotContain("stranger", HostRun.LastShow(output));
            PlayerData d = Saves.Read(run.DataDir);
            Assert.Contains("2: You tried to trade and succeed.", d.listWorldMapGameLog);
            Assert.True(d.dicNamedVariables.ContainsKey("500-500-1-DEL"));
        }

        [Fact]
        public void EatingLeftoversFillsHungerAndThirstMayMakeTheCharacterSickAndTheRowGoes()
        {
            // Both stats start low and must reach 100, so eating leftovers fills hunger and thirst
            // alike.
            var run = NewRun(d =>
            {
                Calm(d);
                d.stat_hunger = 30;
                d.stat_thirst = 40;
                SetRows(d, Opt(RowType.YouSeeFood));
            });

            // With this seed the sickness roll (30%) comes up.
            string output = run.Play(Map, 4, "show", "click Option1#1", "show", "wait 3.3", "show");

            Assert.Contains(RowPath + "Description: You see some food leftovers on the floor, they doesn't look very good though.", output);
            // The output opens with the first show, so searching from index 10 skips its header
            // and finds the show taken while eating.
            string eating = output.Substring(output.IndexOf("scene: ", 10, StringComparison.Ordinal));
            Assert.Contains(Gui + "OverlayCooldowned/Message: EATING...", eating);
            Assert.DoesNotContain("leftovers on the floor", eating);
            string after = HostRun.LastShow(output);
            Assert.DoesNotContain("EATING...", after);
            Assert.Contains(Gui + "Notice/Title: YOU GOT SICK", after);
            Assert.Contains(Gui + "Decoration/Conditions/Rows/WorldMapConditionRow(Clone)/Red: SICK", after);
            PlayerData d = Saves.Read(run.DataDir);
            // Hunger and thirst are read from the save after the cooldown, together with the
            // sickness marker and the row's removal key.
            Assert.Equal((100, 100), (d.stat_hunger, d.stat_thirst));
            Assert.True(d.dicNamedVariables.ContainsKey("WM_CT_Sick"));
            Assert.True(d.dicNamedVariables.ContainsKey("500-500-1-DEL"));
            Assert.Contains("2: You ate some leftovers.", d.listWorldMapGameLog);
            Assert.Contains("3: You got sick by eating leftovers.", d.listWorldMapGameLog);
        }

        [Fact]
        public void SearchingRubbleAddsTheItemsFoundAndSaysSoInTheNoticeAndTheLog()
        {
            // param_int 2 makes the search find two entries.
            var run = NewRun(d => SetRows(d, Opt(RowType.YouSeeAPileOfRubble, 2)));
            PlayerData before = Saves.Read(run.DataDir);

            // BtnOk closes the notice before the last show.
            string output = run.Play(Map, "click Option1#1", "show", "tap BtnOk", "show");

            string found = output.Substring(0, output.LastIndexOf("scene: ", StringComparison.Ordinal));
            Assert.Contains(Gui + "Notice/Title: ITEMS FOUND", found);
            // Captures the found-items list up to the final period.
            Match m = Regex.Match(found, "Notice/Content: You found (.+)\\.\n");
            Assert.True(m.Success, found);
            // Each comma-separated entry must read "Nx Name".
            var items = m.Groups[1].Value.Split(',').Select(s => Regex.Match(s, @"^(\d+)x (.+)$")).ToList();
            Assert.Equal(2, items.Count);
            Assert.All(items, i => Assert.True(i.Success));
            Assert.DoesNotContain("pile of rubble", found);
            Assert.DoesNotContain("Notice", HostRun.LastShow(output));
            PlayerData d = Saves.Read(run.DataDir);
            // Entries are grouped by name because one item can be found twice. Its saved count
            // must equal the count before the search plus the sum of the group.
            foreach (var group in items.GroupBy(i => i.Groups[2].Value))
            {
                // An item the run did not hold counts as 0.
                int had = before.dicOfItems.TryGetValue(group.Key, out int n) ? n : 0;
                Assert.Equal(had + group.Sum(i => int.Parse(i.Groups[1].Value)), d.dicOfItems[group.Key]);
            }
            Assert.Contains("2: You searched inside a pile of rubble for items and found " + m.Groups[1].Value + ".", d.listWorldMapGameLog);
            Assert.True(d.dicNamedVariables.ContainsKey("500-500-1-DEL"));
        }

        [Fact]
        public void RestingRestoresRestWarmthAndHpAndTheRowStaysAsVisited()
        {
            // Rest 20, temperature 50 and a lowered hp, so all three gains show up.
            var run = NewRun(d =>
            {
                Calm(d);
                d.stat_rest = 20;
                d.stat_temperature = 50;
                d.hp = 100;
                SetRows(d, Opt(RowType.YouSeeAPlaceYouCanRestAt));
            });

            // The stats tab is shown first to read max hp. The 3.2 s wait outlasts the resting
            // overlay.
            string output = run.Play(Map, "tap TabStats", "show", "tap TabFight", "click Option1#1", "show", "wait 3.2", "show");
            string reopened = run.Play(Map, "wait 0.2", "show");

            Assert.Contains(Gui + "OverlayCooldowned/Message: RESTING...", output);
            Assert.DoesNotContain("RESTING...", HostRun.LastShow(output));
            PlayerData d = Saves.Read(run.DataDir);
            // Rest rises from 20 to 100 and temperature from 50 to 80.
            Assert.Equal((100, 80), (d.stat_rest, d.stat_temperature));
            // Hp is back at the max hp shown on the stats tab.
            Assert.Equal(Values(output, Gui + "ViewStats/PlayerStats/MHP").First(), d.hp.ToString());
            Assert.Contains("2: You stopped to rest in a suitable place.", d.listWorldMapGameLog);
            // The row is kept, not deleted, so the reopened map shows it again.
            Assert.Equal("1", d.dicNamedVariables["500-500-1-VA"]);
            Assert.Contains(RowPath + "Description: At far you see a small cave, you feel you could safely rest there.", reopened);
        }

        [Fact]
        public void DrinkingAndEatingFromTheInventoryWaitForTheOverlayThenAddTwentyAndTheRowGoesWithTheLastItem()
        {
            // Thirst and hunger start at 50, so two drinks and two meals of 20 each give 90.
            var run = NewRun(d =>
            {
                Calm(d);
                d.stat_thirst = 50;
                d.stat_hunger = 50;
                SetRows(d, Opt(RowType.YouFeelLikeMovingOn));
            });

            // two bottles and two rations: the second drink takes the drink row away, so the second meal is row 2
            string output = run.Play(Map, "click Option1#2", "show", "wait 3.2", "click Option1#3", "show", "wait 3.2", "show",
                "click Option1#2", "wait 3.2", "show", "click Option1#2", "wait 3.2", "show");

            // Part 0 is what comes before the first show. Parts 1 to 5 follow the five show
            // commands in order.
            string[] shows = output.Split("scene: ");
            Assert.Contains(Gui + "OverlayCooldowned/Message: DRINKING WATER...", shows[1]);
            Assert.Contains(Gui + "OverlayCooldowned/Message: EATING FOOD...", shows[2]);
            // The log entry appears only in the show after the drinking cooldown.
            Assert.Contains("2: You drank some water.", shows[2]);
            Assert.Contains("3: You ate some food.", shows[3]);
            // After the second drink the water is used up, so only the move-on and eat rows are
            // left.
            Assert.Equal(new[] { "Move On", "Eat" }, Values(shows[4], RowPath + "Option1/Text"));
            Assert.Equal(new[] { "Move On" }, Values(shows[5], RowPath + "Option1/Text"));
            PlayerData d = Saves.Read(run.DataDir);
            Assert.Equal((90, 90), (d.stat_thirst, d.stat_hunger));
            // Both supplies are used up, so their keys are removed rather than kept at 0.
            Assert.False(d.dicOfItems.ContainsKey("Water Bottle") || d.dicOfItems.ContainsKey("Raw Fish"));
        }

        // ---- conditions, bars, heart beat, gold, hint, log

        [Fact]
        public void ConditionsBarsHeartBeatGoldAndLogShowTheSavedState()
        {
            // Hunger 50 should show yellow and thirst 10 red with an arrow. The gold, two
            // conditions and an extra log line are also checked on screen.
            var run = NewRun(d =>
            {
                Calm(d);
                d.stat_hunger = 50;
                d.stat_thirst = 10;
                d.dicOfItems["Gold"] = 42;
                d.dicNamedVariables["WM_CT_Sick"] = "";
                d.dicNamedVariables["WM_CT_Cripple_Eye"] = "";
                d.listWorldMapGameLog.Add("2: You found a road.");
            });

            string output = run.Play(Map, "wait 0.3", "show", "tree StatusBars", "tree HeartBeat");

            Assert.Contains(Gui + "Coins: x42", output);
            Assert.Contains("Conditions/Rows/WorldMapConditionRow(Clone)/Red: CRIPPLE EYE", output);
            Assert.Contains("Conditions/Rows/WorldMapConditionRow(Clone)/Red: SICK", output);
            // Log lines are joined with a printed "\n" escape.
            Assert.Contains(Gui + "Decoration/GameLog: 1: You wake up in the middle of nowhere.\\n2: You found a road.", output);
            string hp = Subtree(output, "HP"), hunger = Subtree(output, "Hunger"), thirst = Subtree(output, "Thirst");
            Assert.Contains("Green", hp);
            Assert.DoesNotContain("RedArrow", hp);
            Assert.Contains("Yellow", hunger);
            Assert.DoesNotContain("RedArrow", hunger);
            // The indent and bracket match the Red object itself, one level under the bar.
            Assert.Contains("      Red [", thirst);
            Assert.Contains("RedArrow", thirst);
            // With thirst at 10, the heart beat shows its overlay.
            Assert.Contains("  Overlay [", Subtree(output, "HeartBeat"));
        }

        [Fact]
        public void TheHintShowsAtMostThreeTimes()
        {
            var run = NewRun();
            const string hint = "ViewFight/Hint/Text: SWIPE FOR MORE ACTIONS";

            // Three round trips between stats and fight, for four shows in all.
            string output = run.Play(Map, "show", "tap TabStats", "tap TabFight", "show", "tap TabStats", "tap TabFight", "show",
                "tap TabStats", "tap TabFight", "show");

            string[] shows = output.Split("scene: ").Skip(1).ToArray();
            // The hint shows three times and not on the fourth. The saved counter stops at "3".
            Assert.Equal(new[] { true, true, true, false }, shows.Select(s => s.Contains(hint)));
            Assert.Equal("3", Saves.Read(run.DataDir).dicNamedVariables["WM_HINT_SwipeForActionRows"]);
        }

        // ---- view tabs

        [Fact]
        public void EachTabShowsItsViewAndHidesTheOthers()
        {
            var run = NewRun();
            // Maps each tab to the top-level GUI panels it must leave shown.
            var expected = new Dictionary<string, string[]>
            {
                ["TabWorldMap"] = new[] { "Decoration", "WorldNav", "Icons", "ViewMiniMap" },
                ["TabStats"] = new[] { "Decoration", "WorldNav", "Icons", "ViewStats" },
                ["TabScavenge"] = new[] { "Decoration", "WorldNav", "Icons", "ViewScavenge" },
                ["TabTown"] = new[] { "Icons", "ViewTown" },
                ["TabInventory"] = new[] { "Icons", "ViewInventory" },
                ["TabFight"] = new[] { "Decoration", "WorldNav", "Icons", "ViewFight" },
            };

            // Commands and trees both follow expected.Keys, which keeps each tree paired with its
            // tab. Only the stats tab is also printed, for the level and max hp asserts.
            string output = run.Play(Map, expected.Keys.SelectMany(t => t == "TabStats" ? new[] { "tap " + t, "tree GUI", "show" } : new[] { "tap " + t, "tree GUI" }).ToArray());

            string[] trees = output.Split("GUI [").Skip(1).ToArray();
            Assert.Equal(expected.Count, trees.Length);
            var panels = new[] { "Decoration", "WorldNav", "Icons", "ViewMiniMap", "ViewStats", "ViewFight", "ViewScavenge", "ViewTown", "ViewInventory" };
            foreach (var (tab, tree) in expected.Keys.Zip(trees))
            {
                // Two spaces of indent mean a direct child of GUI.
                var shown = panels.Where(p => tree.Contains("\n  " + p + " [")).ToArray();
                Assert.Equal(expected[tab], shown);
                // The tapped tab's line at four spaces must be followed right away by a Selected
                // child at six, and each tree has exactly one Selected.
                Assert.Matches(@"\n {4}" + tab + @" \[.*\n {6}Selected \[", tree);
                Assert.Single(Regex.Matches(tree, "Selected \\["));
            }
            Assert.Contains(Gui + "ViewStats/PlayerStats/LVL: 1", output);
            Assert.Contains(Gui + "ViewStats/PlayerStats/MHP: ", output);
        }

        // ---- inventory

        [Fact]
        public void TappingASlotShowsTheItemAndEquipStatsDropAndUnequipAreSaved()
        {
            var run = NewRun();
            const string panel = Gui + "ViewInventory/RootInventory/SelectedItem/";

            // Selects the pistol, equips it, opens and closes its stats, then drops one. The
            // selected-item panel is printed before and after the equip.
            string first = run.Play(Map, "tap TabInventory", "tap Item#3", "show", "tree SelectedItem",
                "tap BtnEquip", "tree SelectedItem", "tree Slots", "tap BtnStats", "show", "tap BtnCloseStats", "tap BtnDrop", "show");
            PlayerData equipped = Saves.Read(run.DataDir);
            // The second play reopens the map, so the Unequip button has to come from the saved
            // equipment.
            string second = run.Play(Map, "tap TabInventory", "tap Item#3", "tree SelectedItem", "tap BtnUnequip", "tree SelectedItem");
            PlayerData unequipped = Saves.Read(run.DataDir);

            Assert.Contains(panel + "Title: " + Pistol, first);
            Assert.Contains(panel + "Description: One of the most common semi-automatic pistols in the world.", first);
            // Part 0 is the panel before the equip and part 1 is the panel after it.
            string[] panels = first.Split("SelectedItem [").Skip(1).ToArray();
            Assert.Contains("BtnEquip [", panels[0]);
            Assert.DoesNotContain("BtnUnequip [", panels[0]);
            Assert.Contains("BtnDrop [", panels[0]);
            Assert.Contains("BtnStats [", panels[0]);
            Assert.Contains("BtnUnequip [", panels[1]);
            Assert.DoesNotContain("BtnEquip [", panels[1]);
            Assert.Contains("sprite=spr_items_slot_equipped", Subtree(first, "Slots"));
            Assert.Contains(Gui + "ViewInventory/ItemStats/Title: " + Pistol, first);
            Assert.Contains(Gui + "ViewInventory/ItemStats/PlayerStats/ATK: ", first);
            Assert.DoesNotContain("ItemStats/Title", HostRun.LastShow(first));
            // The third slot shows 9 after the drop, matching the saved count.
            Assert.Equal("9", Values(HostRun.LastShow(first), Gui + "ViewInventory/RootInventory/Slots/", "/Qty").ElementAt(2));
            Assert.Equal(Pistol, equipped.dicEquippedItems[(int)CalcSysBodyType.Weapon]);
            Assert.Equal(9, equipped.dicOfItems[Pistol]);

            Assert.Contains("BtnUnequip [", second.Split("SelectedItem [")[1]);
            Assert.Contains("BtnEquip [", second.Split("SelectedItem [")[2]);
            // Unequipping removes the weapon key instead of leaving an empty value.
            Assert.False(unequipped.dicEquippedItems.ContainsKey((int)CalcSysBodyType.Weapon));
        }

        [Fact]
        public void TheNextAndPreviousPageButtonsTurnTheInventoryPages()
        {
            // Five more items fill the first page and spill onto a second one.
            var run = NewRun(d =>
            {
                foreach (string item in new[] { "Steel Helmet", "Steel Legs", "Steel Armor", "Blood Legs", "Priest Helmet" })
                    d.dicOfItems[item] = 1;
            });
            const string slots = Gui + "ViewInventory/RootInventory/Slots/";

            string output = run.Play(Map, "tap TabInventory", "show", "tap BtnNextPage", "show", "tree RootInventory",
                "tap BtnPrevPage", "show", "tree RootInventory");

            string[] shows = output.Split("scene: ").Skip(1).ToArray();
            string[] trees = output.Split("RootInventory [").Skip(1).ToArray();
            // The first page has all eight slots filled. The second page holds two single items
            // and six empty slots.
            Assert.Equal(8, Values(shows[0], slots, "/Qty").Count(q => q.Length > 0));
            Assert.Equal(new[] { "1", "1", "", "", "", "", "", "" }, Values(shows[1], slots, "/Qty"));
            Assert.Contains("sprite=spr_items_calc_sys_helm_15", trees[0]);
            // The last page has no next-page button, and the button is back after returning to
            // page one.
            Assert.DoesNotContain("BtnNextPage [", trees[0]);
            Assert.Equal(Values(shows[0], slots, "/Qty"), Values(shows[2], slots, "/Qty"));
            Assert.Contains("BtnNextPage [", trees[1]);
        }

        // ---- town shop

        [Fact]
        public void BuyingWithoutEnoughGoldSaysImpossibleAndChangesNothing()
        {
            // With no gold, any buy must fail.
            var run = NewRun(d => d.dicOfItems.Remove("Gold"));
            const string shop = Gui + "ViewTown/RootShop/";

            string output = run.Play(Map, "tap TabTown", "tap Item#1", "show", "tap BtnBuy", "show");

            string selected = output.Substring(0, output.LastIndexOf("scene: ", StringComparison.Ordinal));
            // The selected item must cost more than 0, so a failure cannot come from a free item.
            Assert.True(int.Parse(Values(selected, shop + "SelectedItem/Cost").Single()) > 0, selected);
            string after = HostRun.LastShow(output);
            Assert.Contains(Gui + "Notice/Title: IMPOSSIBLE", after);
            Assert.Contains(Gui + "Notice/Content: Not enough gold...", after);
            Assert.Equal(Values(selected, shop + "Slots/", "/Qty"), Values(after, shop + "Slots/", "/Qty"));
            PlayerData d = Saves.Read(run.DataDir);
            Assert.False(d.dicOfItems.ContainsKey("Gold"));
            // The item count stays at four, so nothing was added.
            Assert.Equal(4, d.dicOfItems.Count);
        }

        [Fact]
        public void BuyingPaysThePriceAndSellingGivesATenthWhileTheStockFollows()
        {
            var run = NewRun(d => d.dicOfItems["Gold"] = 5000);
            const string shop = Gui + "ViewTown/RootShop/";
            const string player = Gui + "ViewTown/RootPlayer/";

            // Item#1 is the first shop slot. Item#11 selects the pistol among the player's slots,
            // as the title assert checks.
            string output = run.Play(Map, "tap TabTown", "show", "tree RootShop", "tap Item#1", "show", "tap BtnBuy", "show",
                "tap Item#11", "show", "tap BtnSell", "show", "tree RootShop");

            string[] shows = output.Split("scene: ").Skip(1).ToArray();
            string bought = Values(shows[1], shop + "SelectedItem/Title").Single();
            int price = int.Parse(Values(shows[1], shop + "SelectedItem/Cost").Single());
            // Buying takes one from the first shop slot's quantity.
            Assert.Equal(int.Parse(Values(shows[0], shop + "Slots/", "/Qty").First()) - 1, int.Parse(Values(shows[2], shop + "Slots/", "/Qty").First()));
            Assert.Equal(Pistol, Values(shows[3], player + "SelectedItem/Title").Single());
            // The sell price is read from the shown cost, not computed.
            int sellPrice = int.Parse(Values(shows[3], player + "SelectedItem/Cost").Single());
            string[] stockTrees = output.Split("RootShop [").Skip(1).ToArray();
            // ShopStock returns 0 when the pistol is not on the shop's page, so stock that was not
            // there before must show 1 after the sale.
            Assert.Equal(ShopStock(shows[0], stockTrees[0], "spr_items_calc_sys_wep_3") + 1, ShopStock(shows[4], stockTrees[1], "spr_items_calc_sys_wep_3"));

            PlayerData d = Saves.Read(run.DataDir);
            // For example, a price of 300 and a sell price of 30 would leave 5000 − 300 + 30 =
            // 4730 gold.
            Assert.Equal(5000 - price + sellPrice, d.dicOfItems["Gold"]);
            Assert.Contains(Gui + "Coins: x" + (5000 - price), shows[2]);
            Assert.Contains(Gui + "Coins: x" + d.dicOfItems["Gold"], shows[4]);
            // Exactly one of the bought item, so the run held none before.
            Assert.Equal(1, d.dicOfItems[bought]);
            // Selling one pistol leaves 9.
            Assert.Equal(9, d.dicOfItems[Pistol]);
        }

        // ---- settings

        [Fact]
        public void SettingsTogglesAreSavedSaveAndContinueSaysSoAndSaveAndQuitQuitsOnOk()
        {
            var run = NewRun();

            // Four shows are asked for, but only three print, because OK after save-and-quit ends
            // the run before the last show.
            string output = run.Play(Map, "tap TabScavenge", "click ToggleSound", "click ToggleMusic", "click BtnSaveAndContinue", "show",
                "tap BtnOk", "show", "click BtnSaveAndQuit", "show", "tap BtnOk", "show");
            PlayerData off = Saves.Read(run.DataDir);
            // The second play turns only sound back on; music stays off from the saved setting.
            run.Play(Map, "tap TabScavenge", "click ToggleSound");
            PlayerData soundBack = Saves.Read(run.DataDir);

            string[] shows = output.Split("scene: ").Skip(1).ToArray();
            Assert.Equal(3, shows.Length);
            Assert.Contains(Gui + "Notice/Title: GAME SAVED", shows[0]);
            Assert.Contains(Gui + "Notice/Content: Game was saved, press OK to CONTINUE...", shows[0]);
            Assert.DoesNotContain("Notice", shows[1]);
            Assert.Contains(Gui + "Notice/Content: Game was saved, press OK to EXIT...", shows[2]);
            Assert.DoesNotContain("error", output);
            Assert.Equal((false, false), (off.setting_EnableSound, off.setting_EnableMusic));
            Assert.Equal((true, false), (soundBack.setting_EnableSound, soundBack.setting_EnableMusic));
        }

        // ---- encounter button and the way back

        [Fact]
        public void TheEncounterButtonStartsTheEncounterLevel()
        {
            var run = NewRun();

            // Eight rounds of a 0.1 s wait and a show catch both the jump to the level and the
            // return to the map.
            string output = run.Play(Map, new[] { "click BtnEncounter" }.Concat(Enumerable.Repeat(new[] { "wait 0.1", "show" }, 8).SelectMany(c => c)).ToArray());

            // Scene names in the order they were shown.
            string[] scenes = Regex.Matches(output, "^scene: (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
            Assert.Contains("scene_gameplay", scenes);
            // Nobody to fight (no group was chosen): the level sends the character straight back.
            Assert.Equal(Map, scenes.Last());
            PlayerData d = Saves.Read(run.DataDir);
            Assert.Equal((500, 500), (d.worldMapPosX, d.worldMapPosY));
        }

        [Fact]
        public void BackFromAnEncounterTheMapKeepsTheExperienceHpAndItemsOfTheFight()
        {
            // 40 pistols are held and one is equipped before attacking the single person.
            var run = NewRun(d =>
            {
                Calm(d);
                d.dicOfItems[Pistol] = 40;
                SetRows(d, Opt(RowType.YouSeePeople, 1, "GangLeader_Encounter_1"));
            });
            var commands = new List<string> { "tap TabInventory", "tap Item#3", "tap BtnEquip", "tap TabFight", "click Option1#1", "wait 1" };
            // Eighteen taps on the enemy, 1.5 s apart.
            for (int i = 0; i < 18; i++)
            {
                commands.Add("tap EnemyPlayer(Clone)(Clone)");
                commands.Add("wait 1.5");
            }
            commands.AddRange(new[] { "wait 2", "show", "tap TabInventory", "show", "tap TabStats", "show" });

            // With seed 4 the fight is won within the taps.
            string output = run.Play(Map, 4, commands.ToArray());

            // The first show already comes after the fight, back on the map.
            string[] shows = output.Split("scene: ").Skip(1).ToArray();
            Assert.StartsWith(Map, shows[0]);
            PlayerData d = Saves.Read(run.DataDir);
            Assert.True(d.experience > 0);
            // Hp is below the max shown on the stats tab but above 0: hurt, but alive.
            Assert.InRange(d.hp, 1, int.Parse(Values(shows[2], Gui + "ViewStats/PlayerStats/MHP").Single()) - 1);
            // Some pistols were used in the fight, but not all of them.
            Assert.InRange(d.dicOfItems[Pistol], 1, 39);
            // The inventory shows the saved count.
            Assert.Contains(d.dicOfItems[Pistol].ToString(), Values(shows[1], Gui + "ViewInventory/RootInventory/Slots/", "/Qty"));
        }

        // ---- the rules the clock rests on

        [Fact]
        public void AnEmptyStatCostsFivePercentOfMaxHpEveryTwentyOneTicks()
        {
            // An empty thirst stat and a hurt counter at 0 make the next tick take hp.
            var run = NewRun(d =>
            {
                Calm(d);
                d.stat_thirst = 0;
                d.checkTicks_HP_Hurt = 0;
            });

            string output = run.Play(Map, "tap TabStats", "show", "wait 1.5");

            int maxHp = int.Parse(Values(output, Gui + "ViewStats/PlayerStats/MHP").First());
            PlayerData d = Saves.Read(run.DataDir);
            // The loss uses integer division. With a max of 150, 150 × 5 / 100 = 7, so hp ends at
            // 143.
            Assert.Equal(maxHp - maxHp * 5 / 100, d.hp);
            // 18 is what is left of the counter's reset after the hurt, once the later ticks in
            // the wait have counted it down.
            Assert.Equal(18, d.checkTicks_HP_Hurt);
        }

        [Fact]
        public void TheGameIsOverOnlyWithAnEmptyStatAndNoHpLeft()
        {
            // No hp but full stats: the map must stay.
            var noHpOnly = NewRun(d => d.hp = 0);
            // Hp 1 with an empty hunger stat and the hurt counter at 0: the first hurt tick ends
            // the game.
            var both = NewRun(d =>
            {
                Calm(d);
                d.hp = 1;
                d.stat_hunger = 0;
                d.checkTicks_HP_Hurt = 0;
            });

            string alive = noHpOnly.Play(Map, "wait 1", "show");
            // The first show is still the map; by the second show, 0.5 s later, the game-over
            // scene is running.
            string dead = both.Play(Map, "wait 0.2", "show", "wait 0.5", "show");

            Assert.Contains("scene: " + Map, HostRun.LastShow(alive));
            Assert.Contains("scene: " + Map, dead.Substring(0, dead.LastIndexOf("scene: ", StringComparison.Ordinal)));
            Assert.Contains("scene: scene_gameover", HostRun.LastShow(dead));
        }

        [Fact]
        public void TheClockStandsStillWhileTheInventoryTownOrSettingsAreOpen()
        {
            // Every counter at 1 makes any tick that runs change a stat.
            var run = NewRun(d => d.checkFoodTicks = d.checkWaterTicks = d.checkTicks_Rest = d.checkTicks_Temperature = d.checkTicks_Stamina = 1);

            run.Play(Map, "tap TabInventory", "wait 1", "tap TabTown", "wait 1", "tap TabScavenge", "wait 1");

            PlayerData d = Saves.Read(run.DataDir);
            Assert.Equal((1, 1, 1, 1, 1), (d.checkFoodTicks, d.checkWaterTicks, d.checkTicks_Rest, d.checkTicks_Temperature, d.checkTicks_Stamina));
            // The stats stay at their new-run 100.
            Assert.Equal((100, 100, 100, 100), (d.stat_hunger, d.stat_thirst, d.stat_rest, d.stat_temperature));
        }

        // ---- helpers

        HostRun NewRun(Action<PlayerData> change = null)
        {
            // A fresh run with its own data folder.
            var run = new HostRun();
            // The fixture's save is copied in first, so the edit and the play both start from the
            // same new run.
            File.WriteAllBytes(run.SavePath, newRun.Bytes);
            // Edits the save file before the scene is played.
            if (change != null) Saves.Edit(run.DataDir, change);
            return run;
        }

        static PlayerData.WorldMapActionOption Opt(RowType type, int count = 0, string dialogue = null)
        {
            // count goes to param_int and dialogue to param_str. The defaults 0 and null are for
            // rows that need neither.
            return new PlayerData.WorldMapActionOption { rowType = type, param_int = count, param_str = dialogue };
        }

        /// <summary>Puts these action rows on the character's tile.</summary>
        static void SetRows(PlayerData d, params PlayerData.WorldMapActionOption[] rows)
        {
            // Uses the character's saved position.
            SetRows(d, new PlayerData.VPos(d.worldMapPosX, d.worldMapPosY), rows);
        }

        static void SetRows(PlayerData d, PlayerData.VPos pos, params PlayerData.WorldMapActionOption[] rows)
        {
            // The dictionary indexer throws KeyNotFoundException when pos has no tile. The tile is
            // written back after its list is replaced.
            var tile = d.dicWorldMapTiles[pos];
            tile.listOptionsToShow = rows.ToList();
            d.dicWorldMapTiles[pos] = tile;
        }

        /// <summary>Puts every survival counter far off, so the clock changes no stat during a test.</summary>
        static void Calm(PlayerData d)
        {
            // 10000 ticks is far beyond any test's play time.
            d.checkFoodTicks = d.checkWaterTicks = d.checkTicks_Rest = d.checkTicks_Temperature = d.checkTicks_Stamina = d.checkTicks_HP_Hurt = 10000;
        }

        /// <summary>The texts shown at the paths that start with prefix (and end with suffix), in screen order.</summary>
        static IEnumerable<string> Values(string output, string prefix, string suffix = "")
        {
            foreach (string line in output.Split('\n'))
            {
                // The first ": " splits a line into path and text. Lines without one are skipped.
                int colon = line.IndexOf(": ", StringComparison.Ordinal);
                if (colon < 0) continue;
                string path = line.Substring(0, colon);
                // With a suffix, any path between prefix and suffix counts, e.g. ".../Slots/3/Qty"
                // for "Slots/" and "/Qty". With no suffix, only the exact prefix path counts.
                if (path.StartsWith(prefix, StringComparison.Ordinal) && path.EndsWith(suffix, StringComparison.Ordinal)
                    && (suffix.Length > 0 || path == prefix))
                    yield return line.Substring(colon + 2);
            }
        }

        /// <summary>The last `tree` lines of the object named name and of everything under it.</summary>
        static string Subtree(string output, string name)
        {
            string[] lines = output.Split('\n');
            // The last printed block wins, so a later tree replaces an earlier one.
            int start = Array.FindLastIndex(lines, l => l.TrimStart().StartsWith(name + " [", StringComparison.Ordinal));
            // An empty result makes DoesNotContain pass for a missing object.
            if (start < 0) return "";
            int indent = lines[start].Length - lines[start].TrimStart().Length;
            var block = new List<string> { lines[start] };
            // Takes lines until the first one that is not indented deeper than the start line.
            for (int i = start + 1; i < lines.Length && lines[i].Length - lines[i].TrimStart().Length > indent; i++)
                block.Add(lines[i]);
            return string.Join("\n", block);
        }

        /// <summary>The shop's stock of the item drawn with this sprite (0 if the shop's page does not show it).</summary>
        static int ShopStock(string show, string tree, string sprite)
        {
            // Finds a numbered slot tagged WorldMapInvSlot whose Item line right below it ends
            // with this sprite. The slot number is captured.
            Match slot = Regex.Match(tree, @"\n +(\d+) \[tag=WorldMapInvSlot[^\n]*\n +Item \[[^\n]*sprite=" + Regex.Escape(sprite) + "\n");
            if (!slot.Success) return 0;
            // Single throws if the show has no quantity at that slot, or more than one.
            return int.Parse(Values(show, Gui + "ViewTown/RootShop/Slots/" + slot.Groups[1].Value + "/Qty").Single());
        }
    }
}
