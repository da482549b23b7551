using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests.ItemsFatsSpellsSlay
{
    /// <summary>
    /// A host run cut into named steps: each step's commands are typed in order and the blocks its show/tree commands
    /// printed are kept under the step's name (a tree of a missing or hidden object prints one "error: " block).
    /// </summary>
    public class StepRun
    {
        public string Output { get; }
        readonly Dictionary<string, List<string>> printed;

        protected StepRun(string scene, int? seed, params (string Step, string[] Commands)[] steps)
        {
            Output = new HostRun().Play(scene, seed, steps.SelectMany(s => s.Commands).ToArray());
            printed = HostRun.BlocksPerStep(Output, steps);
        }

        /// <summary>What the step's show/tree commands printed, one block each.</summary>
        public List<string> At(string step) => printed[step];

        // ---- shared command sequences

        public const string Answer1 = "tap Main Camera/Root GUI/Dialogue/Panel/Answer1";
        public const string Answer2 = "tap Main Camera/Root GUI/Dialogue/Panel/Answer2";
        public const string SlotUp = "tree Main Camera/Root GUI/BottomGUI/Wheel/ItemsRotate/SlotUp";
        public const string SpellBalls = "tree Main Camera/Root GUI/TopSpellBalls";
        public const string HpBar = "tree Main Camera/Root GUI/HPBar";

        /// <summary>The wheel opens by dragging its handle down from the top of the screen and closes by dragging it back.</summary>
        public static readonly string[] OpenWheel = { "drag 540 64 540 700", "wait 1" };
        public static readonly string[] CloseWheel = { "drag 540 384 540 64", "wait 2" };

        /// <summary>A long press on the open wheel's top slot, dragged onto the hero in the middle of the screen.</summary>
        public static readonly string[] DropTopSlotOnHero = { "drag 540 678 540 960 0.3", "wait 1" };

        /// <summary>A new game from the menu (the opening fight, layout 2001), then twelve steps right to the enemies.</summary>
        public static string[] OpeningFightWalk()
        {
            var c = new List<string> { "tap BtnNewGame", "wait 4" };
            for (int i = 0; i < 12; i++) c.AddRange(new[] { "tap 908 960", "wait 1.5" });
            return c.ToArray();
        }

        /// <summary>The trees of the first five active enemies (one "error: " block for each one missing).</summary>
        public static string[] Enemies() => Enumerable.Range(1, 5).Select(i => "tree EnemyPlayer(Clone)(Clone)#" + i).ToArray();

        public static string[] Concat(params string[][] parts) => parts.SelectMany(p => p).ToArray();
    }

    /// <summary>Class selection (the host's default seed), the jail talk with the Demon Sign answered "No" (no pact), then
    /// the item wheel opened, turned one item each way, its top item (the 9mm Pistol) dropped on the hero, and closed.</summary>
    public sealed class WheelRun : StepRun
    {
        public WheelRun() : base("scene_class_selection", null,
            ("refused the pact", new[] { "tap BtnClass_Erios", "tap BtnContinue", "wait 3", Answer1, "wait 8", Answer2, "wait 15", "show", SlotUp }),
            ("opened", Concat(OpenWheel, new[] { "show", SlotUp })),
            ("turned left", new[] { "drag 700 500 400 500", "wait 1", "show", SlotUp }),
            ("turned back", new[] { "drag 400 500 700 500", "wait 1", "show", SlotUp }),
            ("dropped on the hero", Concat(DropTopSlotOnHero, new[] { "show" })),
            ("closed", Concat(CloseWheel, new[] { "show", SlotUp })))
        {
        }
    }

    /// <summary>The opening fight with the pistol's FATS mode (seed 6): a tap on an enemy two tiles right and three down
    /// zooms in, Cancel closes, a second tap zooms in again and the hand button shoots.</summary>
    public sealed class FatsRun : StepRun
    {
        static readonly string[] Look = { "tree FATSGUI", SpellBalls, HpBar };

        public FatsRun() : base("scene_menu", 6,
            ("fats mode", Concat(OpeningFightWalk(), new[] { "wait 3", "tap BtnFATSSwitch", "wait 0.5", "show", "tree MainPlayer" }, Look, Enemies())),
            ("zoomed", Concat(new[] { "tap 909 407", "wait 2" }, Look)),
            ("cancelled", Concat(new[] { "tap BtnFATSCancel", "wait 2", "show" }, Look, Enemies())),
            ("zoomed again", Concat(new[] { "tap 909 407", "wait 2" }, Look)),
            ("hand shot", Concat(new[] { "tap BtnFATSHand", "wait 2", "show" }, Look, Enemies())))
        {
        }
    }

    /// <summary>Class selection, the jail talk with the demon pact taken, two steps right (the Saviour then stands two tiles
    /// right); the runes drawn and closed, a tap on the Saviour, the runes drawn again and the Saviour chosen, then 20 s.</summary>
    public sealed class SpellRun : StepRun
    {
        static readonly string[] DrawRunes = { "tap MainPlayer", "drag 540 892 540 1028 0.1", "wait 0.5" };
        static readonly string[] Look = { "tree MainPlayer", "tree EnemyPlayer(Clone)(Clone)", SpellBalls };

        public SpellRun() : base("scene_class_selection", null,
            ("pact", Concat(new[] { "tap BtnClass_Erios", "tap BtnContinue", "wait 3", Answer1, "wait 6", Answer1, "wait 10", Answer1, "wait 14",
                Answer1, "wait 15", "tap 909 960", "wait 2", "tap 909 960", "wait 2" }, Look)),
            ("runes drawn", Concat(DrawRunes, new[] { "show", "tree BtnClose" })),
            ("closed", new[] { "tap BtnClose", "wait 0.5", "show", "tree BtnClose", "tree MainPlayer", "tree Main Camera" }),
            ("saviour tapped after close", Concat(new[] { "tap 909 963", "wait 3", "show" }, Look)),
            ("cast", Concat(DrawRunes, new[] { "show", "tap 724 963", "wait 3", "show", "tree BtnClose" }, Look)),
            ("20 s later", new[] { "wait 20", SpellBalls }))
        {
        }
    }

    public class ItemWheelTests : IClassFixture<WheelRun>
    {
        readonly WheelRun run;

        public ItemWheelTests(WheelRun run)
        {
            this.run = run;
        }

        [Fact]
        public void WheelOpensByItsHandleTurnsBothWaysShowsTheCentreCountAndCloses()
        {
            Assert.Equal("", Ui.Text(run.At("refused the pact")[0], "TxtSlotQty"));

            List<string> opened = run.At("opened");
            Assert.Equal("x10", Ui.Text(opened[0], "TxtSlotQty"));
            Assert.Equal("Common", Ui.Text(opened[0], "TxtSlotRarity"));
            Assert.Contains("sprite=spr_items_calc_sys_wep_3", opened[1]);

            List<string> left = run.At("turned left");
            Assert.Equal("x5", Ui.Text(left[0], "TxtSlotQty"));
            Assert.Equal("W.M.Only", Ui.Text(left[0], "TxtSlotWorldMapOnly"));
            Assert.Equal("", Ui.Text(left[0], "TxtSlotRarity"));
            Assert.Contains("sprite=spr_items_coins", left[1]);
            Assert.DoesNotContain("spr_items_calc_sys_wep_3", left[1]);

            List<string> back = run.At("turned back");
            Assert.Equal("x10", Ui.Text(back[0], "TxtSlotQty"));
            Assert.Equal("Common", Ui.Text(back[0], "TxtSlotRarity"));
            Assert.Equal("", Ui.Text(back[0], "TxtSlotWorldMapOnly"));
            Assert.Contains("sprite=spr_items_calc_sys_wep_3", back[1]);

            string closed = run.At("closed")[0];
            Assert.Equal("", Ui.Text(closed, "TxtSlotQty"));
            Assert.Equal("", Ui.Text(closed, "TxtSlotRarity"));
        }

        [Fact]
        public void PistolDroppedOnTheHeroIsEquipped()
        {
            string before = run.At("turned back")[0];
            Assert.Equal("Punch", Ui.Text(before, "TxtATKMode_1"));
            Assert.Equal("", Ui.Text(before, "TxtBullets"));
            Assert.Empty(Ui.Toasts(before, "GameToast"));

            string after = run.At("dropped on the hero")[0];
            Assert.Contains("Equipped 9mm Pistol - Common", Ui.Toasts(after, "GameToast"));
            Assert.Equal("Single", Ui.Text(after, "TxtATKMode_1"));
            Assert.Equal("Burst", Ui.Text(after, "TxtATKMode_2"));
            Assert.Equal("FATS", Ui.Text(after, "TxtATKMode_3"));
            Assert.Equal("x10", Ui.Text(after, "TxtBullets"));
            // equipping leaves the pistol in the bag and the wheel where it was
            Assert.Equal("x10", Ui.Text(after, "TxtSlotQty"));
            Assert.Equal("FATS", Ui.Text(run.At("closed")[0], "TxtATKMode_3"));
        }
    }

    public class ItemUseTests
    {
        /// <summary>scene_test with seed 3: seven steps right and one back puts a Low Health Potion under the hero, who
        /// has lost HP on the way; dropped on him from the wheel it heals.</summary>
        [Fact]
        public void HealthPotionDroppedOnTheHeroRaisesHp()
        {
            var c = new List<string> { "wait 2" };
            for (int i = 0; i < 7; i++) c.AddRange(new[] { "tap 1000 960", "wait 1.5" });
            c.AddRange(new[] { "tap 909 960", "wait 1.5", "tap 724 960", "wait 1.5", "show", StepRun.HpBar });
            c.AddRange(StepRun.OpenWheel);
            c.AddRange(new[] { "show", StepRun.SlotUp });
            c.AddRange(StepRun.DropTopSlotOnHero);
            c.AddRange(new[] { "show", StepRun.HpBar });
            c.AddRange(StepRun.OpenWheel);
            c.AddRange(new[] { "show", StepRun.SlotUp });
            List<string> b = HostRun.Blocks(new HostRun().Play("scene_test", 3, c.ToArray()));
            Assert.True(b.Count == 8, string.Join("\n", b));

            Assert.EndsWith("You picked up 1 x Low Health Potion", Ui.Log(b[0]));
            Assert.Equal("x1", Ui.Text(b[2], "TxtSlotQty"));
            Assert.Contains("sprite=spr_items_health_potion", b[3]);

            Assert.Contains("Ahhhhhh....", Ui.Toasts(b[4], "GameToast"));
            float before = Ui.BarFill(b[1]), after = Ui.BarFill(b[5]);
            Assert.True(after > before + 0.01f, b[1] + "\n" + b[5]);
            // the one potion is used up
            Assert.DoesNotContain("spr_items_health_potion", b[7]);
        }

        /// <summary>The opening fight: the frag grenades (x100, the wheel's first item) dropped on quick slot 1, then, by
        /// the enemies, the slot tapped and a spot two tiles right and three down chosen: the grenade flies there and its
        /// blast hurts the enemies standing in it.</summary>
        [Fact]
        public void GrenadeOnAQuickSlotIsThrownAtTheChosenSpotAndItsBlastHurtsEnemies()
        {
            string[] c = StepRun.Concat(
                new[] { "tap BtnNewGame", "wait 4" }, StepRun.OpenWheel, new[] { "show", StepRun.SlotUp },
                new[] { "drag 540 678 275 90 0.3", "wait 1", "show" }, StepRun.CloseWheel,
                StepRun.OpeningFightWalk().Skip(2).ToArray(), new[] { "wait 3", "show", "tree MainPlayer" },
                new[] { "tap UseArea#1", "wait 0.5", "show" },
                new[] { "tap 909 407", "wait 0.5", "tree FragGrenade(Clone)(Clone)" },
                new[] { "wait 2.5", "show" });
            List<string> b = HostRun.Blocks(new HostRun().Play("scene_menu", c));
            Assert.True(b.Count == 8, string.Join("\n", b));

            Assert.Equal("", Ui.Text(b[0], "QuickSlot_1/ItemText"));
            Assert.Equal("x100", Ui.Text(b[0], "TxtSlotQty"));
            Assert.Contains("sprite=spr_items_frag_grenade", b[1]);
            Assert.Equal("x100", Ui.Text(b[2], "QuickSlot_1/ItemText"));
            Assert.Equal("", Ui.Text(b[2], "QuickSlot_2/ItemText"));

            string byEnemies = b[3];
            int enemies = Ui.EnemyCount(byEnemies);
            Assert.True(enemies > 1, byEnemies);
            Assert.Equal("", Ui.Log(byEnemies));
            Assert.Contains("SELECT ANYWHERE", Ui.Toasts(b[5], "GameToast"));

            // in flight from the hero towards the chosen tile
            float[] hero = Ui.Position(b[4]);
            float[] spot = { hero[0] + 2 * Ui.Tile, hero[1] - 3 * Ui.Tile };
            float[] grenade = Ui.Position(b[6]);
            Assert.Contains("sprite=spr_items_frag_grenade", b[6]);
            Assert.True(Ui.Distance(grenade, spot) < Ui.Distance(hero, spot), b[4] + "\n" + b[6]);

            string after = b[7];
            string log = Ui.Log(after);
            Assert.Matches(@"You does AOE damage Enemy .*loses \d+ HP", log);
            Assert.Contains("You have killed Enemy", log);
            Assert.Equal(enemies - 1, Ui.EnemyCount(after));
            Assert.Equal("x99", Ui.Text(after, "QuickSlot_1/ItemText"));
        }
    }

    public class FatsTests : IClassFixture<FatsRun>
    {
        readonly FatsRun run;

        public FatsTests(FatsRun run)
        {
            this.run = run;
        }

        [Fact]
        public void TapOnAnEnemyZoomsInAndTheHandButtonShootsAndCripplesIt()
        {
            List<string> start = run.At("fats mode");
            Assert.Equal("FATS", Ui.Text(start[0], "TxtATKMode_3"));
            Assert.Equal("x100", Ui.Text(start[0], "TxtBullets"));
            Assert.Equal(1, Lines(start[2]));   // FATSGUI shut
            float[] enemy = Target(start);

            List<string> zoomed = run.At("zoomed");
            Assert.Contains("Overlay [", zoomed[0]);
            foreach (string button in new[] { "BtnFATSHand", "BtnFATSFoot", "BtnFATSEyes", "BtnFATSCancel" })
                Assert.Contains(button + " [", zoomed[0]);
            // the camera (the top-centred spell balls) moved onto the enemy and the screen shows far less of the world
            Ui.Near(enemy[0], Ui.Position(zoomed[1])[0]);
            Assert.True(Ui.GuiSpan(zoomed) < Ui.GuiSpan(start.Skip(2).ToList()) / 2, zoomed[1] + "\n" + zoomed[2]);

            Assert.Contains("Overlay [", run.At("zoomed again")[0]);
            List<string> hand = run.At("hand shot");
            Assert.Matches(@"^1: You shoots Enemy .*loses \d+ HP and cripples hand \.\.\.$", Ui.Log(hand[0]));
            Assert.Contains("CRIPPLED", Ui.Toasts(hand[0], "MiniGameToast"));
            Assert.Equal("x99", Ui.Text(hand[0], "TxtBullets"));
            Assert.Equal(1, Lines(hand[1]));
            Ui.Near(Ui.Position(start[1])[0], Ui.Position(hand[2])[0]);   // back on the hero
            string target = EnemyAt(hand.Skip(4), enemy);
            Assert.Contains("sprite=spr_cripple_hand", target);
            Assert.DoesNotContain("spr_cripple_hand", string.Join("\n", hand.Skip(4).Where(t => t != target)));
        }

        [Fact]
        public void CancelClosesTheZoomAndChangesNothing()
        {
            List<string> start = run.At("fats mode");
            List<string> cancelled = run.At("cancelled");
            string show = cancelled[0];
            Assert.Equal("", Ui.Log(show));
            Assert.Equal("x100", Ui.Text(show, "TxtBullets"));
            Assert.DoesNotContain("CRIPPLED", show);
            Assert.Equal(1, Lines(cancelled[1]));
            // the camera is back on the hero at the normal size
            Ui.Near(Ui.Position(start[3])[0], Ui.Position(cancelled[2])[0]);
            Ui.Near(Ui.GuiSpan(start.Skip(2).ToList()), Ui.GuiSpan(cancelled.Skip(1).ToList()));
            // no enemy moved or got crippled
            Assert.Equal(start.Skip(5).Select(t => t.Split('\n')[0]), cancelled.Skip(4).Select(t => t.Split('\n')[0]));
            Assert.DoesNotContain("spr_cripple_", string.Join("\n", cancelled.Skip(4)));
        }

        /// <summary>A fresh opening fight where the foot button is used and three turns are ended: the crippled leg
        /// costs the enemy turns (seed 6). A cripple is a chance, not a given: with seed 1 the same shot only hurts.</summary>
        [Fact]
        public void FootShotCripplesTheLegAndTheEnemyLosesTurns()
        {
            string[] c = StepRun.Concat(StepRun.OpeningFightWalk(),
                new[] { "wait 3", "tap BtnFATSSwitch", "wait 0.5", "tap 909 407", "wait 2", "tap BtnFATSFoot", "wait 2", "show", "tree FATSGUI" },
                new[] { "tap BtnEndTurn", "wait 2", "show", "tap BtnEndTurn", "wait 2", "show", "tap BtnEndTurn", "wait 2", "show" });
            List<string> uncrippled = HostRun.Blocks(new HostRun().Play("scene_menu", 1, c));
            Assert.Matches(@"^1: You shoots Enemy .*loses \d+ HP \.\.\.$", Ui.Log(uncrippled[0]));
            Assert.DoesNotContain("crippled leg", string.Join("\n", uncrippled.Skip(2).Select(Ui.Log)));

            List<string> b = HostRun.Blocks(new HostRun().Play("scene_menu", 6, c));
            Assert.True(b.Count == 5, string.Join("\n", b));
            Assert.Matches(@"^1: You shoots Enemy .*loses \d+ HP and cripples foot \.\.\.$", Ui.Log(b[0]));
            Assert.Contains("CRIPPLED", Ui.Toasts(b[0], "MiniGameToast"));
            Assert.Equal(1, Lines(b[1]));
            Assert.DoesNotContain("crippled leg", Ui.Log(b[0]));
            Assert.Contains("An enemy lost 1 turn due to being in crippled leg state...", string.Join("\n", b.Skip(2).Select(Ui.Log)));
        }

        static int Lines(string tree) => tree.Split('\n').Length;

        /// <summary>The tile two right and three down of the hero (the `tap 909 407`; screen y counts up from the bottom), where an enemy must stand.</summary>
        static float[] Target(List<string> start)
        {
            float[] hero = Ui.Position(start[1]);
            float[] spot = { hero[0] + 2 * Ui.Tile, hero[1] - 3 * Ui.Tile };
            EnemyAt(start.Skip(5), spot);
            return spot;
        }

        static string EnemyAt(IEnumerable<string> trees, float[] spot)
        {
            string found = trees.FirstOrDefault(t => !t.StartsWith("error:", StringComparison.Ordinal) && Ui.Distance(Ui.Position(t), spot) < 0.05f);
            Assert.True(found != null, "no enemy at " + spot[0] + "," + spot[1] + ":\n" + string.Join("\n", trees.Select(t => t.Split('\n')[0])));
            return found;
        }
    }

    public class SpellTests : IClassFixture<SpellRun>
    {
        readonly SpellRun run;

        public SpellTests(SpellRun run)
        {
            this.run = run;
        }

        [Fact]
        public void SpellCastOnAnEnemyFliesTheHeroToItKillsItAndSpendsAPointThatComesBack()
        {
            List<string> pact = run.At("pact");
            Assert.Equal(3, Ui.SpellPoints(pact[2]));

            List<string> cast = run.At("cast");
            Assert.Contains("SELECT TARGET", Ui.Toasts(cast[0], "GameToast"));
            float[] saviour = Ui.Position(run.At("saviour tapped after close")[2]);
            float[] hero = Ui.Position(cast[3]);
            Assert.True(Ui.Distance(hero, saviour) < 0.01f, cast[3].Split('\n')[0] + " vs " + saviour[0]);
            Assert.StartsWith("error:", cast[4]);   // no enemy left
            Assert.StartsWith("error:", cast[2]);   // the close button went with the cast
            Assert.DoesNotContain("SELECT TARGET", cast[1]);
            Assert.Equal(2, Ui.SpellPoints(cast[5]));
            Assert.DoesNotContain("SkillEnabled_3", cast[5]);

            Assert.Equal(3, Ui.SpellPoints(run.At("20 s later")[0]));
        }

        [Fact]
        public void CloseButtonCancelsTheSpellAndKeepsThePoints()
        {
            List<string> drawn = run.At("runes drawn");
            Assert.Contains("SELECT TARGET", Ui.Toasts(drawn[0], "GameToast"));
            Assert.Contains("sprite=spr_gui_btnclose", drawn[1]);

            List<string> closed = run.At("closed");
            Assert.DoesNotContain("SELECT TARGET", closed[0]);
            Assert.StartsWith("error:", closed[1]);
            // the runes' shake stopped with them: the camera is back right on the hero
            Assert.Equal(Ui.Position(closed[2]).Take(2), Ui.Position(closed[3]).Take(2));

            // a tap on the Saviour two tiles away now only walks towards it: no cast, no point spent
            List<string> pact = run.At("pact");
            List<string> after = run.At("saviour tapped after close");
            Ui.Near(Ui.Position(pact[0])[0] + Ui.Tile, Ui.Position(after[1])[0]);
            Ui.Near(Ui.Position(pact[1])[0], Ui.Position(after[2])[0]);
            Assert.Equal(Ui.Log(drawn[0]), Ui.Log(after[0]));
            Assert.Equal(3, Ui.SpellPoints(after[3]));
        }
    }

    public class SlayTests
    {
        /// <summary>The opening fight: after the walk, two steps up-right to an enemy below-right of the hero, which is
        /// shot with single shots until its HP is low enough; the next tap on it slays it.</summary>
        [Fact]
        public void EnemyBroughtToLowHpIsSlainWithATap()
        {
            var c = new List<string>(StepRun.OpeningFightWalk());
            c.AddRange(new[] { "tap 724 591", "wait 1.5", "tap 724 591", "wait 1.5", "tap 724 776", "wait 1.5",
                "tap BtnFATSSwitch", "wait 0.5", "tap BtnFATSSwitch", "wait 0.5", "show" });
            for (int i = 0; i < 6; i++) c.AddRange(new[] { "tap 724 776", "wait 2", "show" });
            List<string> b = HostRun.Blocks(new HostRun().Play("scene_menu", c.ToArray()));
            Assert.True(b.Count == 7, string.Join("\n", b));

            Assert.Equal("0", Ui.Text(b[0], "TxtSlain"));
            int enemies = Ui.EnemyCount(b[0]);
            // while the enemy is healthy a tap shoots it
            for (int i = 1; i < 6; i++)
            {
                Assert.Equal("0", Ui.Text(b[i], "TxtSlain"));
                Assert.DoesNotContain("SLAYED", b[i]);
            }
            Assert.Contains("You shoots Enemy", Ui.Log(b[5]));
            Assert.Equal(enemies, Ui.EnemyCount(b[5]));

            string slain = b[6];
            Assert.Contains("SLAYED", Ui.Toasts(slain, "MiniGameToast"));
            Assert.Equal("1", Ui.Text(slain, "TxtSlain"));
            Assert.Equal(enemies - 1, Ui.EnemyCount(slain));
            // the slay is no shot: no bullet spent
            Assert.Equal(Ui.Text(b[5], "TxtBullets"), Ui.Text(slain, "TxtBullets"));
        }
    }

    /// <summary>Reading the host's show and tree blocks.</summary>
    static class Ui
    {
        public const float Tile = 0.216f;

        /// <summary>The text of the show line whose path ends with /NAME (e.g. "TxtSlotQty" or "QuickSlot_1/ItemText").</summary>
        public static string Text(string show, string name)
        {
            Match m = Regex.Match(show, @"(?m)^[^\n:]*/" + Regex.Escape(name) + @": ?(.*)$");
            Assert.True(m.Success, name + " not in:\n" + show);
            return m.Groups[1].Value.TrimEnd('\r');
        }

        public static string Log(string show) => Text(show, "GameLog/TxtLog");

        /// <summary>The texts of the active toasts named NAME(Clone)(Clone), wherever their pool put them.</summary>
        public static List<string> Toasts(string show, string name) =>
            Regex.Matches(show, @"(?m)(?:^|/)" + Regex.Escape(name) + @"\(Clone\)\(Clone\): (.*)$").Select(m => m.Groups[1].Value.TrimEnd('\r')).ToList();

        /// <summary>Active enemies, each showing its level text.</summary>
        public static int EnemyCount(string show) => Regex.Matches(show, @"EnemyPlayer\(Clone\)\(Clone\)/txtLevel: ").Count;

        /// <summary>The position of the object a tree block starts with.</summary>
        public static float[] Position(string tree)
        {
            Match m = Regex.Match(tree.Split('\n')[0], @"\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
            Assert.True(m.Success, tree);
            return new[] { 1, 2, 3 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
        }

        public static void Near(float expected, float actual) =>
            Assert.True(Math.Abs(expected - actual) < 0.005f, expected.ToString(CultureInfo.InvariantCulture) + " vs " + actual.ToString(CultureInfo.InvariantCulture));

        public static float Distance(float[] a, float[] b) => (float)Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[1] - b[1]) * (a[1] - b[1]));

        static float[] ChildPosition(string tree, string child) =>
            Position(tree.Split('\n').First(l => l.TrimStart().StartsWith(child + " [", StringComparison.Ordinal)).TrimStart());

        /// <summary>How far the HP bar's end sits right of its start (grows with HP).</summary>
        public static float BarFill(string hpBarTree) => ChildPosition(hpBarTree, "End")[0] - ChildPosition(hpBarTree, "RootBar")[0];

        /// <summary>Lit spell points in the TopSpellBalls tree.</summary>
        public static int SpellPoints(string tree) => Regex.Matches(tree, @"SkillEnabled_\d \[").Count;

        /// <summary>The height between the GUI's spell balls and HP bar (blocks [.., spell balls, HP bar] at 1 and 2): it
        /// shrinks in the world as the camera zooms in.</summary>
        public static float GuiSpan(List<string> look) => Math.Abs(Position(look[2])[1] - Position(look[1])[1]);
    }
}
