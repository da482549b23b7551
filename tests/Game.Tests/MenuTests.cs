/*
 * Each test drives the menu through a fresh HostRun, sometimes with a world-map save written into
 * its data directory beforehand (and edited through Saves.Edit), then reads the printed output and
 * checks the save file on disk. Show output gives "path: text" lines, and a tree of an inactive or
 * absent object prints an "error: " line that the toggle and music checks depend on.
 * HostRun.LastShow narrows a check to the final show, so text printed earlier in the run cannot
 * satisfy it.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void WithoutSaveTheMenuOffersANewGameAndTheToggle()
        {
            var run = new HostRun();
            string output = run.Play(null, "show", "tree ToggleInitialWar");
            Assert.Contains("BtnNewGame/TxtNewGame: new game", output);
            Assert.Contains("ToggleInitialWar [", output);
        }

        [Fact]
        public void WithASaveTheMenuOffersContinueAndHidesTheToggle()
        {
            var run = new HostRun();
            // The save is written before Play, so the menu's first show already reflects it:
            // "continue" instead of "new game", and the toggle inactive.
            Saves.WriteWorldMapSave(run.DataDir);
            string output = run.Play(null, "show", "tree ToggleInitialWar");
            Assert.Contains("BtnNewGame/TxtNewGame: continue", output);
            Assert.Contains("error: ToggleInitialWar is not active", output);
        }

        [Fact]
        public void DeleteButtonDeletesTheSaveOrSaysThereIsNothing()
        {
            var run = new HostRun();
            Saves.WriteWorldMapSave(run.DataDir);
            // Delete is tapped twice: the first tap removes the save and the second finds nothing,
            // after which the button reads "new game" again.
            string output = run.Play(null, "tap BtnDeleteGame", "show", "tap BtnDeleteGame", "show");
            Assert.False(File.Exists(run.SavePath));
            // Looking for "Nothing to delete" only after the index of ": Deleted" checks that the
            // two messages came in that order.
            int deleted = output.IndexOf(": Deleted");
            Assert.True(deleted > 0, output);
            Assert.Contains(": Nothing to delete", output.Substring(deleted));
            Assert.Contains("BtnNewGame/TxtNewGame: new game", HostRun.LastShow(output));
        }

        [Fact]
        public void ContinueWithASaveOutsideTheWorldMapLoadsNothingAndTheMenuStillAnswers()
        {
            var run = new HostRun();
            Saves.WriteWorldMapSave(run.DataDir);
            // With gamePhaseAt cleared, Continue stays on scene_menu, and the delete button still
            // answers afterwards.
            Saves.Edit(run.DataDir, d => d.gamePhaseAt = null);
            string output = run.Play(null, "tap BtnNewGame", "wait 1", "show", "tap BtnDeleteGame", "show");
            Assert.Contains("scene: scene_menu", HostRun.LastShow(output));
            Assert.Contains(": Deleted", HostRun.LastShow(output));
            Assert.False(File.Exists(run.SavePath));
        }

        [Fact]
        public void SpaceDeletesTheSave()
        {
            var run = new HostRun();
            Saves.WriteWorldMapSave(run.DataDir);
            string output = run.Play(null, "key Space", "show");
            Assert.False(File.Exists(run.SavePath));
            Assert.Contains(": Deleted", output);
        }

        [Fact]
        public void NewGameShowsLoadingThenOpensTheOpeningFight()
        {
            var run = new HostRun();
            // The show right after the tap, before any wait, is what catches the "loading N%"
            // text; the one after the wait sees the opening fight's scene.
            string output = run.Play(null, "tap BtnNewGame", "show", "wait 1", "show");
            Assert.Matches("TxtNewGame: loading [0-9]+%", output);
            Assert.Contains("scene: scene_gameplay", HostRun.LastShow(output));
        }

        [Fact]
        public void WithTheToggleOffNewGameOpensRaceSelection()
        {
            var run = new HostRun();
            // Clicking the toggle turns it off, which sends New Game to race selection instead of
            // scene_gameplay.
            string output = run.Play(null, "click ToggleInitialWar", "tap BtnNewGame", "wait 1", "show");
            Assert.Contains("scene: scene_race_selection", HostRun.LastShow(output));
        }

        [Fact]
        public void GameOverDeletesTheSaveAndItsButtonGoesBackToTheMenu()
        {
            var run = new HostRun();
            Saves.WriteWorldMapSave(run.DataDir);
            string output = run.Play("scene_gameover", "show", "tap BtnBackToMenu", "wait 0.5", "show", "tree ScriptPersistentMusic#2");
            Assert.False(File.Exists(run.SavePath));
            Assert.Contains("scene: scene_gameover", output);
            Assert.Contains("scene: scene_menu", HostRun.LastShow(output));
            Assert.Contains("new game", HostRun.LastShow(output));
            // the menu's music object goes, as the one kept from the game-over screen plays on
            Assert.Contains("error: no object ScriptPersistentMusic#2", output);
        }
    }
}
