/*
 * Drives the character-creation scenes end to end through HostRun. Each test starts a run at a
 * named scene and plays a script of taps, waits, shows and trees. It then checks the printed
 * output: the texts shown, the scene named by the last show, and the save that Saves.Read loads
 * from the run's DataDir. A wait after a continue gives the scene change and the save time to
 * happen before the next show or read.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test makes its own HostRun, so a save written in one test is seen only through that
    /// run's DataDir.
    /// </summary>
    public class CharacterCreationTests
    {
        [Fact]
        public void RaceButtonShowsItsTextAndFaceAndContinueKeepsIt()
        {
            var run = new HostRun();
            // The "wait 1" after continue lets the next scene load, so the final show names it
            // rather than the race screen.
            string output = run.Play("scene_race_selection", "tap BtnRace_Robot", "show", "tree", "tap BtnContinue", "wait 1", "show");
            Assert.Contains("TxtRaceTitle: Robot", output);
            // Only the sprite's prefix is checked, so any face of that family passes.
            Assert.Contains("sprite=sp_calsys_f_11_", output);
            // LastShow is used because the earlier show of the race scene would otherwise satisfy
            // a search of the whole output.
            Assert.Contains("scene: scene_class_selection", HostRun.LastShow(output));
        }

        [Fact]
        public void ClassCardShowsItsAttributesAndContinueSavesANewRun()
        {
            var run = new HostRun();
            string output = run.Play("scene_class_selection", "tap BtnClass_Erios", "show", "tap BtnContinue", "wait 2", "show");
            // Cuts the output at the second "scene:" so only the first show is searched, then
            // splits it into lines so Assert.Contains needs an exact line match. This needs at
            // least two shows in the output; with one, IndexOf gives -1 and Substring throws.
            string[] shown = output.Substring(0, output.IndexOf("scene:", output.IndexOf("scene:") + 1)).Split('\n');
            Assert.Contains("TxtClassTitle: Erios", shown);
            // Each attribute must appear as a whole line, for example "TxtAtt_STR: 14".
            foreach (string line in new[] { "STR: 14", "DEX: 14", "INT: 4", "RAD: 5", "LCK: 5", "SPD: 8" })
                Assert.Contains("TxtAtt_" + line, shown);
            // Reads back the save that continue wrote during the "wait 2".
            PlayerData data = Saves.Read(run.DataDir);
            Assert.Equal("WorldMap", data.gamePhaseAt);
            Assert.Equal(GClass.Erios, data.playerLinage);
            Assert.True(data.dicOfItems.Count > 0);
            Assert.True(data.dicWorldMapTiles.Count > 2);
            Assert.Contains(data.dicWorldMapTiles.Values, t => t.layoutID > 0 && t.listOptionsToShow.Count > 0);
            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(output));
        }

        [Fact]
        public void PerkButtonShowsItsTextAndContinueSavesThePerk()
        {
            var run = new HostRun();
            string output = run.Play("scene_perk_selection", "tap BtnPerk_Fire_Mage", "show", "tap BtnContinue", "wait 2");
            // Splitting into lines makes the match exact, so a longer title that only starts with
            // "Fire Mage" would fail.
            Assert.Contains("TxtPerkTitle: Fire Mage", output.Split('\n'));
            Assert.Equal(GPerk.Fire_Mage, Saves.Read(run.DataDir).gPerk1);
        }

        [Fact]
        public void BodyPartButtonCyclesThePartAndRandomRollsALook()
        {
            var run = new HostRun();
            string output = run.Play("scene_char_creation", "tree", "tap BtnPart_Hair", "tree", "tap BtnRandom", "tree");
            // Each tree's text follows a "GamePoolableManager [" marker. Skip(1) drops the text
            // before the first one, leaving one piece per tree. Comparing neighbours shows that
            // each tap changed the look.
            string[] trees = output.Split("GamePoolableManager [").Skip(1).ToArray();
            Assert.Equal(3, trees.Length);
            Assert.NotEqual(trees[0], trees[1]);
            Assert.NotEqual(trees[1], trees[2]);
        }

        [Fact]
        public void IntroMessageSkipOpensRaceSelection()
        {
            var run = new HostRun();
            string output = run.Play("scene_intro_msg", "tap BtnSkip", "wait 1", "show");
            Assert.Contains("scene: scene_race_selection", HostRun.LastShow(output));
        }

        [Fact]
        public void ContinueWithASavedRunOpensTheWorldMap()
        {
            var run = new HostRun();
            // This play only creates a saved run, so its output is dropped.
            run.Play("scene_class_selection", "tap BtnContinue", "wait 2");
            // A null scene on the same HostRun plays on against the save just written, which is
            // why the new-game button reads "continue".
            string output = run.Play(null, "show", "tap BtnNewGame", "wait 2", "show");
            Assert.Contains("TxtNewGame: continue", output);
            Assert.Contains("scene: scene_world_map_old", HostRun.LastShow(output));
        }

        [Fact]
        public void InputIsIgnoredWhileTheLoaderRuns()
        {
            var run = new HostRun();
            // With no waits, the Necromancer tap lands while the loader from continue runs. The
            // last show must still be the perk scene with Fire Mage chosen.
            string output = run.Play("scene_perk_selection", "tap BtnPerk_Fire_Mage", "tap BtnContinue", "tap BtnPerk_Necromancer", "show");
            Assert.Contains("scene: scene_perk_selection", HostRun.LastShow(output));
            Assert.Contains("TxtPerkTitle: Fire Mage", HostRun.LastShow(output));
        }
    }
}
