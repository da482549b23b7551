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
    /// Dialogue (ScriptDialogue, DialogueLibrary) and the scripted events (ScriptEvent on the behaviour data): the
    /// opening fight, the jail and demon-sign story of a new run with its saviour, and the world map's encounters.
    /// In the jail the hero starts at 1004,995 with the camera on him: one tile is 184 pixels on screen, so
    /// `tap 724 960` is one step to the right.
    /// </summary>
    public class DialogueAndEventsTests : IClassFixture<NewRunSave>
    {
        const string Map = "scene_world_map_old";
        const string Panel = "Main Camera/Root GUI/Dialogue/Panel/";
        const string Said = Panel + "TxtDialogue";
        const string EndTurn = "tap Main Camera/Root GUI/BottomGUI/BtnEndTurn";
        const string BlackScreen = "Main Camera/Root GUI/BlackScreen";
        const string AtkMode = "Main Camera/Root GUI/BottomGUI/ATKModeGUI/TxtATKMode_1";
        const string Log = "Main Camera/Root GUI/GameLog/TxtLog";
        const float Tile = 0.216f;

        /// <summary>A new run: class selection's continue opens the jail, where the demon sign comes and talks.</summary>
        static readonly string[] NewRunInJail = { "tap BtnClass_LightCrawlers", "tap BtnContinue", "wait 5" };

        /// <summary>The pact: "Finally my lord...", "Speak now monster...", "I SHALL BE ONE WITH THE SHADOWS"; then the
        /// saviour comes, shoots the jail guard and opens the jail.</summary>
        static readonly string[] Pact = { Answer(3), "wait 13", Answer(2), "wait 10", Answer(1), "wait 4" };

        /// <summary>Out through the open jail door, next to the saviour, and his talk button.</summary>
        static readonly string[] TalkToTheSaviour =
            { "tap 1093 960", "wait 3", "tap 724 960", "wait 3", "tap 724 960", "wait 3", "tap BtnStartDialogue", "wait 3" };

        readonly NewRunSave newRun;

        public DialogueAndEventsTests(NewRunSave newRun)
        {
            this.newRun = newRun;
        }

        // ---- the opening fight

        [Fact]
        public void OpeningFightShowsTheGoSignFightsTurnsTheScreenBlackAndEndsInTheIntroMessage()
        {
            var commands = new List<string> { "tap BtnNewGame" };
            for (int i = 0; i < 8; i++) commands.AddRange(new[] { "wait 0.25", "tree Main Camera/Root GUI/GoSign" });
            commands.AddRange(new[] { "show", "tree " + BlackScreen, "tap 724 960", "wait 1" });
            // walk right towards the bad bots, then let the turns run until the fight is over
            for (int i = 0; i < 10; i++) commands.AddRange(new[] { "tap 909 960", "wait 2" });
            commands.AddRange(new[] { "tap 1277 407", "wait 3" });
            for (int i = 0; i < 40; i++) commands.AddRange(new[] { EndTurn, "wait 3", "tree " + BlackScreen });
            commands.Add("show");

            string output = new HostRun().Play("scene_menu", commands.ToArray());

            string[] shows = Shows(output);
            Assert.Equal("scene_gameplay", SceneOf(shows[0]));
            Assert.True(Enemies(shows[0]) >= 3, shows[0]);
            // the event dressed the hero in the Darian set: a rifle with its three modes
            Assert.Equal("Single", Text(shows[0], AtkMode));
            // the go sign blinks, then goes away
            int sign = output.IndexOf("sprite=spr_gui_go", StringComparison.Ordinal);
            Assert.True(sign >= 0, "the go sign was never shown");
            Assert.True(output.IndexOf("error: Main Camera/Root GUI/GoSign is not active", sign, StringComparison.Ordinal) > sign);
            // no black screen while the fight goes on; it comes once the bad bots are down
            int fightOn = output.IndexOf("error: " + BlackScreen + " is not active", StringComparison.Ordinal);
            int black = output.IndexOf("BlackScreen [", StringComparison.Ordinal);
            Assert.True(fightOn >= 0 && fightOn < black, "the black screen is not first off, then on");
            Assert.Contains("sprite=spr_black_screen", output.Substring(black));
            Assert.Equal("scene_intro_msg", SceneOf(shows.Last()));
        }

        // ---- the jail story

        [Fact]
        public void JailStoryTypesTheDemonsTalkThePactEnablesSpellsAndTheSaviourKillsTheGuardAndOpensTheJail()
        {
            var commands = NewRunInJail.Concat(new[]
            {
                "tree DoorLocked(Clone)(Clone)", "show", "tree Main Camera/Root GUI/TopSpellBalls",
                Answer(3), "wait 1", "show", "wait 12", "show",
                Answer(2), "wait 10", "show",
                Answer(1), "wait 4", "show", "tree Main Camera/Root GUI/TopSpellBalls", "tree DoorLocked(Clone)(Clone)", "tree EnemyPlayer(Clone)(Clone)",
            }).ToArray();

            string output = new HostRun().Play("scene_class_selection", commands);

            string[] shows = Shows(output);
            Assert.Equal("Hello stranger", Text(shows[0], Said));
            Assert.Equal("Finally my lord, I've been waiting my whole life to  meet you", Text(shows[0], Panel + "Answer3/TxtAnswer3"));
            Assert.Equal(2, Enemies(shows[0]));
            // the text types out a letter at a time: after a second only the start of the next line is there
            string typing = Text(shows[1], Said);
            Assert.True(typing.Length > 5 && typing.Length < 40 && "I can give you the power you have ever wanted.".StartsWith(typing, StringComparison.Ordinal), typing);
            Assert.Null(Text(shows[1], Panel + "Answer1/TxtAnswer1"));
            Assert.Equal("I can make you FREE.", Text(shows[2], Said));
            Assert.Equal("Speak now monster, what is there in for you.", Text(shows[2], Panel + "Answer2/TxtAnswer2"));
            Assert.Equal("I SHALL BE ONE WITH THE SHADOWS", Text(shows[3], Panel + "Answer1/TxtAnswer1"));
            // the talk is over; the saviour shot the guard
            Assert.Null(Text(shows[4], Said));
            Assert.Contains("Enemy have killed Enemy", Text(shows[4], Log));
            Assert.Equal(1, Enemies(shows[4]));
            // the one left is the saviour, on his tile (1008,995)
            Assert.Equal(1008 * Tile, Pos(Roots(output, "EnemyPlayer(Clone)(Clone)").Last()).x, 2);
            // spell balls: none before the pact, three after it
            string[] balls = Subtrees(output, "TopSpellBalls");
            Assert.DoesNotContain("SkillEnabled", balls[0]);
            Assert.Equal(3, Regex.Matches(balls[1], @"SkillEnabled_\d .*sprite=spr_gui_spell_on").Count);
            string[] door = Subtrees(output, "DoorLocked(Clone)(Clone)");
            Assert.Contains("sprite=spr_custom_jailbar_1\n", door[0] + "\n");
            Assert.Contains("sprite=spr_custom_jailbar_1_open", door[1]);
        }

        [Fact]
        public void SavioursTalkGivesAndEquipsAShotgunAndThenHeFollowsTheHero()
        {
            var commands = NewRunInJail.Concat(Pact).Concat(new[] { "show" }).Concat(TalkToTheSaviour).Concat(new[]
            {
                "show",
                Answer(2), "wait 4", "show",                          // "Give me a shotgun, now!"
                Answer(2), "wait 10", Answer(3), "wait 10", "show",  // "Now we are talking...", "Wait, what is a Juggernaut?"
                Answer(1), "wait 1", "show",                          // "I trust you ..., let's go."
                "tree MainPlayer", "tree EnemyPlayer(Clone)(Clone)",
                "tap 724 960", "wait 3", "tap 724 960", "wait 3",
                "tree MainPlayer", "tree EnemyPlayer(Clone)(Clone)", "show",
            }).ToArray();

            string output = new HostRun().Play("scene_class_selection", commands);

            string[] shows = Shows(output);
            Assert.Equal("Punch", Text(shows[0], AtkMode));
            Assert.Equal("Quick!!! Let's go!! Juggernauts are coming!!", Text(shows[1], Said));
            Assert.Equal("I hope you know how to use it... Take this Shotgun… let's go!!", Text(shows[2], Said));
            Assert.Equal("I trust you, you can explain me further later on, let's go.", Text(shows[3], Panel + "Answer1/TxtAnswer1"));
            // the talk is over and the hero holds the shotgun with its ten shells
            Assert.Null(Text(shows[4], Said));
            Assert.Equal("x10", Text(shows[4], "Main Camera/Root GUI/BottomGUI/EquippedWeaponInfo/TxtBullets"));
            Assert.Equal("Single", Text(shows[4], AtkMode));
            Assert.Matches(@"\n +Weapon \[[^\n]*sprite=sp_calsys_w_", Subtrees(output, "MainPlayer")[0]);
            // the hero walks on and the saviour keeps at his side
            string[] hero = Roots(output, "MainPlayer");
            string[] saviour = Roots(output, "EnemyPlayer(Clone)(Clone)");
            Assert.NotEqual(Pos(hero[0]), Pos(hero[1]));
            Assert.NotEqual(Pos(saviour[0]), Pos(saviour[1]));
            Assert.True(TilesApart(Pos(hero[1]), Pos(saviour[1])) <= 1, hero[1] + "\n" + saviour[1]);
            Assert.DoesNotContain("shoots You", Text(shows[5], Log));
        }

        [Fact]
        public void SaviourExplodesClosesTheTalkAndLeavesHisLootOnTheFloor()
        {
            var commands = NewRunInJail.Concat(Pact).Concat(TalkToTheSaviour).Concat(new[]
            {
                Answer(3), "wait 4", Answer(2), "wait 3", "show",     // "Raku estof marsenkai…", "Ritu macalo bandela…"
                "tree EnemyPlayer(Clone)(Clone)",
                Answer(1), "wait 1", "show",                          // "MACANTO PARTE MASELA FANDELA!!!"
            }).Concat(Enumerable.Range(1, 6).Select(n => "tree PickableFloorWeapon(Clone)(Clone)#" + n)).ToArray();

            string output = new HostRun().Play("scene_class_selection", commands);

            string[] shows = Shows(output);
            Assert.Equal("Are you OK???", Text(shows[0], Said));
            var saviourAt = Pos(Roots(output, "EnemyPlayer(Clone)(Clone)").Single());
            // the dialogue is closed (the bottom bar is back), the saviour is gone
            Assert.Null(Text(shows[1], Said));
            Assert.Equal("Punch", Text(shows[1], AtkMode));
            Assert.Equal(0, Enemies(shows[1]));
            // his shotgun, helmet, armour and legs lie where he stood
            var dropped = Subtrees(output, "PickableFloorWeapon(Clone)(Clone)")
                .Where(t => Pos(t) == saviourAt)
                .Select(t => Regex.Match(t, @"sprite=(\S+)").Groups[1].Value).OrderBy(s => s, StringComparer.Ordinal).ToArray();
            Assert.Equal(new[] { "spr_items_calc_sys_body_6", "spr_items_calc_sys_helm_8", "spr_items_calc_sys_legs_6", "spr_items_calc_sys_wep_2" }, dropped);
        }

        [Fact]
        public void AnAggroEndingTurnsTheSaviourHostile()
        {
            var commands = NewRunInJail.Concat(Pact).Concat(TalkToTheSaviour).Concat(new[]
            {
                Answer(2), "wait 4", "show",                          // "Give me a shotgun, now!"
                Answer(1), "wait 1", "show",                          // "Time to die."
                EndTurn, "wait 3", EndTurn, "wait 3", "show",
            }).ToArray();

            string output = new HostRun().Play("scene_class_selection", commands);

            string[] shows = Shows(output);
            Assert.Equal("Time to die.", Text(shows[0], Panel + "Answer1/TxtAnswer1"));
            Assert.Null(Text(shows[1], Said));
            Assert.DoesNotMatch("shoots You|You evaded", Text(shows[1], Log));
            Assert.Matches("Enemy shoots You|You evaded a shoot", Text(shows[2], Log));
        }

        [Fact]
        public void ATapOnTheTextMakesItTypeFaster()
        {
            var commands = NewRunInJail.Concat(new[]
            {
                Answer(3), "wait 0.4", "show",                        // "I can give you the power you have ever wanted."
                "tap " + Panel + "SpeedUp", "wait 0.4", "show",
            }).ToArray();

            string output = new HostRun().Play("scene_class_selection", commands);

            string[] shows = Shows(output);
            string before = Text(shows[0], Said), after = Text(shows[1], Said);
            const string line = "I can give you the power you have ever wanted.";
            Assert.StartsWith(before, line, StringComparison.Ordinal);
            Assert.StartsWith(after, line, StringComparison.Ordinal);
            Assert.True(after.Length < line.Length, after);
            // the same time again types at least half as many letters more than it did before the tap
            Assert.True(after.Length - before.Length >= 1.5 * before.Length, before + " | " + after);
        }

        // ---- the world map's encounters

        [Fact]
        public void TalkingToAStrangerFromNextToHimAndLeavingGoesBackToTheMapWithoutHisRow()
        {
            var commands = new List<string> { "show", "click Option2#1", "wait 1", "show", "tap BtnStartDialogue", "wait 0.5", "show" };
            for (int i = 0; i < 4; i++) commands.AddRange(new[] { "tap 724 960", "wait 1" });
            commands.AddRange(new[] { "tap BtnStartDialogue", "wait 4", "show", Answer(3), "wait 2", "show" });
            // the other stranger's fight starts and stays: leaving the first talk did not leave a way out behind
            commands.AddRange(new[] { "click Option1#1", "wait 3", "show" });

            string output = PlayTalk(out HostRun run, new[] { 1, 2, 3, 8, 9 },
                d => SetRows(d, Opt(RowType.YouSeePeople, 1, "GangLeader_Encounter_1"), Opt(RowType.YouSeePeople, 1, "GangLeader_Encounter_1")),
                commands.ToArray());

            string[] shows = Shows(output);
            const string stranger = "Description: There is a stranger staring at you.";
            Assert.Equal(2, Count(shows[0], stranger));
            Assert.Equal(1, Enemies(shows[1]));
            // from afar the talk button only says so
            Assert.Contains("Far!", shows[2]);
            Assert.Null(Text(shows[2], Said));
            Assert.Equal("Ah, hello there. I was just passing by and saw you from afar.", Text(shows[3], Said));
            Assert.Equal("I'll just go now.", Text(shows[3], Panel + "Answer3/TxtAnswer3"));
            Assert.Equal(Map, SceneOf(shows[4]));
            Assert.Equal(1, Count(shows[4], stranger));
            Assert.Contains("You tried to talk and succeed, you were able to approach.", shows[4]);
            Assert.Equal("scene_gameplay", SceneOf(shows[5]));
            Assert.Equal(1, Enemies(shows[5]));
            PlayerData d = Saves.Read(run.DataDir);
            Assert.True(d.dicNamedVariables.ContainsKey(d.worldMapPosX + "-" + d.worldMapPosY + "-1-DEL"));
            Assert.Equal(0, d.experience);
        }

        [Fact]
        public void AttackingAStrangerFightsHimAndAfterTheKillGoesBackToTheMapWithoutHisRow()
        {
            var run = NewRun(d => SetRows(d, Opt(RowType.YouSeePeople, 1, "GangLeader_Encounter_1")));
            var commands = new List<string> { "click Option1#1", "wait 1", "show" };
            for (int i = 0; i < 4; i++) commands.AddRange(new[] { "tap 724 960", "wait 1" });
            for (int i = 0; i < 6; i++)
                commands.AddRange(new[] { "tap EnemyPlayer(Clone)(Clone)", "wait 2", "tap EnemyPlayer(Clone)(Clone)", "wait 2", "show", EndTurn, "wait 3" });
            commands.Add("show");

            string output = run.Play(Map, commands.ToArray());

            string[] shows = Shows(output);
            Assert.Equal("scene_gameplay", SceneOf(shows[0]));
            Assert.Equal(1, Enemies(shows[0]));
            // the level stays while he stands, and ends with him
            Assert.Contains(shows, s => SceneOf(s) == "scene_gameplay" && Enemies(s) == 1 && Text(s, Log).Contains("You hits Enemy"));
            Assert.Equal(Map, SceneOf(shows.Last()));
            Assert.DoesNotContain("There is a stranger staring at you.", shows.Last());
            PlayerData d = Saves.Read(run.DataDir);
            Assert.True(d.experience > 0);
            Assert.True(d.dicNamedVariables.ContainsKey(d.worldMapPosX + "-" + d.worldMapPosY + "-1-DEL"));
            Assert.Contains("2: You got yourself into a direct conflict.", d.listWorldMapGameLog);
        }

        // ---- the rules these rest on

        [Fact]
        public void RefusingThePactLeavesTheSpellsOffYetTheSaviourStillComesAndOpensTheJail()
        {
            var commands = NewRunInJail.Concat(new[]
            {
                Answer(1), "wait 5", "show",                          // "Who are you?"
                Answer(2), "wait 4", "show",                          // "No, leave me alone."
                "tree Main Camera/Root GUI/TopSpellBalls", "tree DoorLocked(Clone)(Clone)",
                "tap 724 960", "wait 2", "tap 724 960", "wait 2", "tap 724 960", "wait 2", "tap 724 776", "wait 2", "tree MainPlayer",
            }).ToArray();

            string output = new HostRun().Play("scene_class_selection", commands);

            string[] shows = Shows(output);
            Assert.Equal("No, leave me alone.", Text(shows[0], Panel + "Answer2/TxtAnswer2"));
            Assert.Null(Text(shows[1], Said));
            Assert.DoesNotContain("SkillEnabled", Subtrees(output, "TopSpellBalls").Single());
            Assert.Contains("Enemy have killed Enemy", Text(shows[1], Log));
            Assert.Contains("sprite=spr_custom_jailbar_1_open", Subtrees(output, "DoorLocked(Clone)(Clone)").Single());
            // the hero walks out through the jail door (1007,995)
            Assert.True(Pos(Roots(output, "MainPlayer").Single()).x / Tile > 1006.5f, output);
        }

        [Fact]
        public void AGroupTalkTurnedIntoAFightEndsOnlyWhenTheWholeGroupIsGone()
        {
            var commands = new List<string> { "click Option2#1", "wait 1", "show" };
            for (int i = 0; i < 4; i++) commands.AddRange(new[] { "tap 724 960", "wait 1" });
            // the group's talker is the first of the two; "Time to die bitch." turns the talk into a fight
            commands.AddRange(new[] { "tap BtnStartDialogue#1", "wait 4", "show", Answer(2), "wait 1" });
            for (int i = 0; i < 8; i++)
                commands.AddRange(new[] { "tap EnemyPlayer(Clone)(Clone)#1", "wait 2", "tap EnemyPlayer(Clone)(Clone)#1", "wait 2", "show", EndTurn, "wait 3" });
            commands.Add("show");

            string output = PlayTalk(out HostRun run, new[] { 2, 3, 8, 9, 10 },
                d => SetRows(d, Opt(RowType.YouSeePeople, 2, "GangLeader_Encounter_1")), commands.ToArray());

            string[] shows = Shows(output);
            Assert.Equal(2, Enemies(shows[0]));
            Assert.Equal("I wanted to get close so I could kick your ass. Time to die bitch.", Text(shows[1], Panel + "Answer2/TxtAnswer2"));
            // one down, one standing: still in the level
            Assert.Contains(shows, s => SceneOf(s) == "scene_gameplay" && Enemies(s) == 1 && Text(s, Log).Contains("You have killed Enemy"));
            Assert.Equal(Map, SceneOf(shows.Last()));
            PlayerData d = Saves.Read(run.DataDir);
            Assert.True(d.experience > 0);
        }

        // ---- helpers

        static string Answer(int n) => "tap " + Panel + "Answer" + n;

        HostRun NewRun(Action<PlayerData> change)
        {
            var run = new HostRun();
            File.WriteAllBytes(run.SavePath, newRun.Bytes);
            Saves.Edit(run.DataDir, change);
            return run;
        }

        /// <summary>Plays commands on the world map whose first step is a "Try Talk". The game fails such a talk one time
        /// in four (it becomes a fight), so the seeds are tried in turn until a run starts with the pacific approach.</summary>
        string PlayTalk(out HostRun run, int[] seeds, Action<PlayerData> rows, params string[] commands)
        {
            foreach (int seed in seeds)
            {
                run = NewRun(rows);
                string output = run.Play(Map, seed, commands);
                if (output.Contains("Pacific Approach success")) return output;
            }
            throw new Xunit.Sdk.XunitException("no seed gave a successful talk: " + string.Join(",", seeds));
        }

        static PlayerData.WorldMapActionOption Opt(RowType type, int count, string dialogue)
        {
            return new PlayerData.WorldMapActionOption { rowType = type, param_int = count, param_str = dialogue };
        }

        /// <summary>Puts these action rows on the character's tile.</summary>
        static void SetRows(PlayerData d, params PlayerData.WorldMapActionOption[] rows)
        {
            var pos = new PlayerData.VPos(d.worldMapPosX, d.worldMapPosY);
            var tile = d.dicWorldMapTiles[pos];
            tile.listOptionsToShow = rows.ToList();
            d.dicWorldMapTiles[pos] = tile;
        }

        /// <summary>Each `show` of a run: from its "scene:" line up to the next one (trees in between included).</summary>
        static string[] Shows(string output)
        {
            return Regex.Split(output, @"(?m)^(?=scene: )").Where(s => s.StartsWith("scene: ", StringComparison.Ordinal)).ToArray();
        }

        static string SceneOf(string show) => show.Substring(7, show.IndexOf('\n') - 7).Trim();

        /// <summary>The text shown at exactly this path, or null when it is not on screen.</summary>
        static string Text(string show, string path)
        {
            Match m = Regex.Match(show, "(?m)^" + Regex.Escape(path) + ": (.*)$");
            return m.Success ? m.Groups[1].Value.TrimEnd('\r') : null;
        }

        /// <summary>The characters on screen other than the hero (each shows its level).</summary>
        static int Enemies(string show) => Regex.Matches(show, @"(?m)^(.*/)?EnemyPlayer\(Clone\)\(Clone\)/txtLevel: ").Count;

        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        /// <summary>The first line of each `tree` printed for an object of this name.</summary>
        static string[] Roots(string output, string name)
        {
            return output.Split('\n').Where(l => l.StartsWith(name + " [", StringComparison.Ordinal)).ToArray();
        }

        /// <summary>Each `tree` printed for an object of this name, with everything under it.</summary>
        static string[] Subtrees(string output, string name)
        {
            string[] lines = output.Split('\n');
            var trees = new List<string>();
            for (int i = 0; i < lines.Length; i++)
            {
                if (!lines[i].StartsWith(name + " [", StringComparison.Ordinal)) continue;
                var block = new List<string> { lines[i] };
                while (i + 1 < lines.Length && lines[i + 1].StartsWith(" ", StringComparison.Ordinal)) block.Add(lines[++i]);
                trees.Add(string.Join("\n", block));
            }
            return trees.ToArray();
        }

        /// <summary>The world position (x, y) printed on a tree's first line.</summary>
        static (float x, float y) Pos(string tree)
        {
            Match m = Regex.Match(tree, @"\] \((-?[\d.]+), (-?[\d.]+), ");
            return (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
        }

        static int TilesApart((float x, float y) a, (float x, float y) b)
        {
            return (int)Math.Round(Math.Max(Math.Abs(a.x - b.x), Math.Abs(a.y - b.y)) / Tile);
        }
    }
}
