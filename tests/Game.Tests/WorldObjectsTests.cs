using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One walk through the first dungeon of a fixed run (class selection with seed 4, then the world map's
    /// third "Enter" with seed 9), played once and shared by the world-object tests. The entrance room holds
    /// every world object of the level: a Master Key on the floor (1005,992), a bush (1006,993), a locked
    /// wooden door (1008,992), a waste barrel (1009,991), a waste floor (1009,993), a wooden barrel (1006,997),
    /// a tree (1006,999), a stone (1008,999), a chest (1009,998) and a fishing spot (1009,997). The hero starts
    /// at 1004,995 with the camera on him: one tile is 184 pixels on screen, so `tap 724 776` is one tile right
    /// and one down. After the walk the hero leaves by the portal (1002,992) and enters the same dungeon again.
    /// </summary>
    public sealed class DungeonWalk
    {
        const string EnterThirdDungeon = "click WorldMapTiles/Main Camera/GUI/ViewFight/ActionRows/Rows/WorldMapActionRow(Clone)/Option1#3";

        static readonly (string Step, string[] Commands)[] Walk =
        {
            ("entered", new[] { "tap BtnNewGame", "wait 5", EnterThirdDungeon, "wait 5", "show", "tree Bush(Clone)(Clone)" }),
            ("onto the key", new[] { "tap 724 407", "wait 2", "show" }),
            ("onto the bush", new[] { "tap 724 1144", "wait 2", "tree Bush(Clone)(Clone)" }),
            ("next to the door", new[] { "tap 724 776", "wait 2", "tree DoorLocked(Clone)(Clone)", "tap 724 960", "wait 2", "tree MainPlayer" }),
            // open the item wheel by its handle and turn it twice, to the Master Key
            ("wheel on the key", new[] { "drag 540 64 540 700", "wait 1", "drag 800 500 300 500", "wait 1", "drag 800 500 300 500", "wait 1",
                "show", "tree Main Camera/Root GUI/BottomGUI/Wheel/ItemsRotate/SlotUp" }),
            // long press on the wheel's top slot, drag it onto the door
            ("key dropped on the door", new[] { "drag 540 678 724 960 0.4", "wait 1", "show", "tree DoorLocked(Clone)(Clone)" }),
            ("through the door", new[] { "tap 540 1700", "wait 1", "tap 724 960", "wait 2", "tree MainPlayer" }),
            // 1009,992: next to the waste barrel, out of the waste floor's reach
            ("by the waste barrel", new[] { "tap 724 960", "wait 1", "show", "wait 1", "show" }),
            ("on the waste floor", new[] { "tap 540 1144", "wait 1", "show", "wait 1", "show" }),
            ("next to the wooden barrel", new[] { "tap 171 1329", "wait 2", "tap 356 1144", "wait 2", "tree WoodenBarrel(Clone)(Clone)" }),
            ("barrel hit", new[] { "tap WoodenBarrel(Clone)(Clone)", "wait 2", "tree WoodenBarrel(Clone)(Clone)" }),
            ("onto the broken barrel", new[] { "tap 540 1144", "wait 2", "show" }),
            ("between tree and stone", new[] { "tap 724 1144", "wait 2", "tree WoodTree(Clone)(Clone)", "tree StonePick(Clone)(Clone)" }),
            ("tree cut", new[] { "tap WoodTree(Clone)(Clone)", "wait 2", "tree WoodTree(Clone)(Clone)" }),
            ("stone cut", new[] { "tap StonePick(Clone)(Clone)", "wait 2", "tree StonePick(Clone)(Clone)" }),
            ("next to the chest", new[] { "tap 724 960", "wait 2", "tree Chest(Clone)(Clone)" }),
            ("chest tapped", new[] { "tap Chest(Clone)(Clone)", "wait 3", "tree Chest(Clone)(Clone)" }),
            ("onto the loot", new[] { "tap 724 960", "wait 2", "show" }),
            ("fishing", new[] { "tap FishingSpot(Clone)(Clone)", "wait 0.5", "tree FishingSpot(Clone)(Clone)", "wait 2" }),
            ("out by the portal", new[] { "tap 171 591", "wait 2", "tap 171 407", "wait 2", "tap 171 776", "wait 2", "tap 356 960", "wait 5", "show" }),
            ("entered again", new[] { EnterThirdDungeon, "wait 5", "tree Chest(Clone)(Clone)", "tree WoodTree(Clone)(Clone)", "tree StonePick(Clone)(Clone)" }),
        };

        public string Output { get; }
        public PlayerData Before { get; }
        public PlayerData After { get; }
        readonly Dictionary<string, List<string>> printed;

        public DungeonWalk()
        {
            var run = new HostRun();
            run.Play("scene_class_selection", 4, "tap BtnClass_Erios", "tap BtnContinue", "wait 1");
            Before = Saves.Read(run.DataDir);
            Output = run.Play("scene_menu", 9, Walk.SelectMany(s => s.Commands).ToArray());
            After = Saves.Read(run.DataDir);

            printed = HostRun.BlocksPerStep(Output, Walk);
        }

        /// <summary>What the step's show/tree commands printed, one block each.</summary>
        public List<string> At(string step) => printed[step];

        public int Items(PlayerData data, string item) => data.dicOfItems.TryGetValue(item, out int n) ? n : 0;
    }

    public class WorldObjectsTests : IClassFixture<DungeonWalk>
    {
        readonly DungeonWalk walk;

        public WorldObjectsTests(DungeonWalk walk)
        {
            this.walk = walk;
        }

        [Fact]
        public void FloorItemIsPickedUpByWalkingOntoIt()
        {
            Assert.DoesNotContain("picked up", Log(walk.At("entered")[0]));
            Assert.Contains("1: You picked up 1 x Master Key", Log(walk.At("onto the key")[0]));
            // the wheel's top slot shows the key with the picked one counted
            Assert.Contains("sprite=spr_items_door_key", walk.At("wheel on the key")[1]);
            Assert.Contains("TxtSlotQty: x" + (walk.Items(walk.Before, "Master Key") + 1), walk.At("wheel on the key")[0]);
        }

        [Fact]
        public void BushChangesWhenSteppedOn()
        {
            Assert.Contains("Unstepped [tag=Untagged, layer=Default] (217.296, 214.488, -4) sprite=spr_bush\n", walk.At("entered")[1] + "\n");
            string stepped = walk.At("onto the bush")[0];
            Assert.Contains("Stepped [tag=Untagged, layer=Default] (217.296, 214.488, -4) sprite=spr_bush_stepped", stepped);
            Assert.DoesNotContain("Unstepped", stepped);
        }

        [Fact]
        public void LockedWoodenDoorOpensWithAMasterKeyDroppedFromNextToItAndUsesTheKeyUp()
        {
            List<string> before = walk.At("next to the door");
            Assert.Contains("sprite=spr_door_closed", before[0]);
            Assert.Equal(1007, TileX(before[1]));   // the closed door stopped the hero beside it
            Assert.Contains("TxtSlotQty: x3", walk.At("wheel on the key")[0]);

            List<string> after = walk.At("key dropped on the door");
            Assert.Contains("TxtSlotQty: x2", after[0]);
            Assert.Contains("Opened [tag=Untagged, layer=Default] (217.728, 214.272, -4) sprite=spr_door_opened", after[1]);
            Assert.DoesNotContain("spr_door_closed", after[1]);
            Assert.Equal(1008, TileX(walk.At("through the door")[0]));
            // one key picked up, one used on the door
            Assert.Equal(walk.Items(walk.Before, "Master Key"), walk.Items(walk.After, "Master Key"));
        }

        [Fact]
        public void WasteBarrelAndWasteFloorHurtWhoeverStandsInThem()
        {
            List<string> byBarrel = walk.At("by the waste barrel");
            Assert.Contains("loses 1 HP", Log(byBarrel[0]));
            Assert.Contains("MiniVarGameToast(Clone)(Clone): -1", byBarrel[0]);
            Assert.True(LastLogLine(byBarrel[1]) > LastLogLine(byBarrel[0]), byBarrel[0] + "\n" + byBarrel[1]);
            Assert.EndsWith("loses 1 HP ...", Log(byBarrel[1]));

            // a second on the floor, away from the barrel, hurts again
            List<string> onFloor = walk.At("on the waste floor");
            Assert.True(LastLogLine(onFloor[1]) > LastLogLine(onFloor[0]), onFloor[0] + "\n" + onFloor[1]);
            Assert.EndsWith("loses 1 HP ...", Log(onFloor[1]));
            Assert.True(walk.After.hp < walk.Before.hp, walk.Before.hp + " -> " + walk.After.hp);
        }

        [Fact]
        public void WoodenBarrelBreaksUnderHitsAndDropsAnItem()
        {
            string whole = walk.At("next to the wooden barrel")[0];
            Assert.Contains("layer=Destroyable", whole);
            Assert.Contains("Full [tag=Untagged, layer=Default] (217.296, 215.352, -1) sprite=spr_barrel_full", whole);
            string broken = walk.At("barrel hit")[0];
            Assert.Contains("Destroyed [tag=Untagged, layer=Default] (217.296, 215.352, -1) sprite=spr_barrel_destroyed", broken);
            Assert.DoesNotContain("spr_barrel_full", broken);
            Assert.DoesNotContain("layer=Destroyable", broken);
            // with this seed the barrel dropped an item, picked up by walking onto its tile
            var got = LastPickUp(walk.At("onto the broken barrel")[0]);
            Assert.True(walk.Items(walk.After, got.Item) >= got.Count, got.Item);
        }

        [Fact]
        public void TreeGivesWoodLogsAndStoneGivesStoneAndBothStayCut()
        {
            Assert.Contains("sprite=spr_tree_full", walk.At("between tree and stone")[0]);
            Assert.Contains("sprite=spr_stone_full", walk.At("between tree and stone")[1]);
            Assert.Contains("Remainings [tag=Untagged, layer=Default] (217.296, 215.784, -4) sprite=spr_tree_remainings", walk.At("tree cut")[0]);
            Assert.Contains("Remainings [tag=Untagged, layer=Default] (217.728, 215.784, -4) sprite=spr_stone_remainings", walk.At("stone cut")[0]);
            Assert.Equal(walk.Items(walk.Before, "Wood Logs") + 1, walk.Items(walk.After, "Wood Logs"));
            Assert.Equal(walk.Items(walk.Before, "Stone") + 1, walk.Items(walk.After, "Stone"));

            List<string> again = walk.At("entered again");
            Assert.Contains("sprite=spr_tree_remainings", again[1]);
            Assert.DoesNotContain("spr_tree_full", again[1]);
            Assert.Contains("sprite=spr_stone_remainings", again[2]);
            Assert.DoesNotContain("spr_stone_full", again[2]);
        }

        [Fact]
        public void ChestOpensWhenTappedFromNextToItDropsLootAndStaysOpenWhenTheLevelIsBuiltAgain()
        {
            Assert.False(LidOpen(walk.At("next to the chest")[0]), walk.At("next to the chest")[0]);
            Assert.True(LidOpen(walk.At("chest tapped")[0]), walk.At("chest tapped")[0]);
            var loot = LastPickUp(walk.At("onto the loot")[0]);
            Assert.Equal(walk.Items(walk.Before, loot.Item) + loot.Count, walk.Items(walk.After, loot.Item));

            Assert.Contains("scene: scene_world_map_old", walk.At("out by the portal")[0]);
            Assert.True(LidOpen(walk.At("entered again")[0]), walk.At("entered again")[0]);
        }

        [Fact]
        public void FishingSpotGivesRawFish()
        {
            Assert.Contains("FishVFX [tag=Untagged, layer=Default] (217.944, 215.352, -1) sprite=spr_fishing_fish", walk.At("fishing")[0]);
            Assert.Equal(walk.Items(walk.Before, "Raw Fish") + 1, walk.Items(walk.After, "Raw Fish"));
        }

        // ---- reading the host's output

        /// <summary>The game log's text in a show block.</summary>
        static string Log(string show)
        {
            Match m = Regex.Match(show, @"TxtLog: (.*)");
            Assert.True(m.Success, show);
            return m.Groups[1].Value;
        }

        /// <summary>The number of the log's newest line (0 when empty).</summary>
        static int LastLogLine(string show)
        {
            MatchCollection ms = Regex.Matches(Log(show), @"(?:^|\\n)(\d+): ");
            return ms.Count == 0 ? 0 : ms.Max(m => int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
        }

        /// <summary>The newest log line of a show block, which must be "You picked up N x ITEM".</summary>
        static (string Item, int Count) LastPickUp(string show)
        {
            string last = Regex.Split(Log(show), @"\\n").Last();
            Match m = Regex.Match(last, @"^\d+: You picked up (\d+) x (.+)$");
            Assert.True(m.Success, show);
            return (m.Groups[2].Value, int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
        }

        static float[] Position(string line)
        {
            Match m = Regex.Match(line, @"\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
            Assert.True(m.Success, line);
            return new[] { 1, 2, 3 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>The tile column of the object a tree block starts with (tiles are 0.216 wide).</summary>
        static int TileX(string tree) => (int)Math.Round(Position(tree.Split('\n')[0])[0] / 0.216f);

        /// <summary>A chest's lid is open when its two halves slid off the base to the left and the right.</summary>
        static bool LidOpen(string chestTree)
        {
            string[] lines = chestTree.Split('\n');
            float Child(string name) => Position(lines.Single(l => l.TrimStart().StartsWith(name + " [", StringComparison.Ordinal)))[0];
            return Child("TopLeft") < Child("Base") - 0.05f && Child("TopRight") > Child("Base") + 0.05f;
        }
    }
}
