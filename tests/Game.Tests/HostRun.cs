using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs the host as a player would: a fresh process per scenario, commands typed on standard input,
    /// the screen read from what it prints. Each run gets its own save folder unless one is handed in.
    /// </summary>
    public sealed class HostRun
    {
        public string DataDir { get; }
        public string Output { get; private set; } = "";

        public HostRun(string dataDir = null)
        {
            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
        }

        public string SavePath => Path.Combine(DataDir, "playerData.dat");

        /// <summary>Starts the host on a scene, types the commands and returns everything it printed.</summary>
        public string Play(string scene, params string[] commands) => Play(scene, null, commands);

        /// <summary>Like Play, with the host's random seed fixed (`--seed N`) instead of its default.</summary>
        public string Play(string scene, int? seed, params string[] commands)
        {
            string hostDll = Path.Combine(AppContext.BaseDirectory, "Host.dll");
            var psi = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            psi.ArgumentList.Add(hostDll);
            if (scene != null)
            {
                psi.ArgumentList.Add("--scene");
                psi.ArgumentList.Add(scene);
            }
            if (seed != null)
            {
                psi.ArgumentList.Add("--seed");
                psi.ArgumentList.Add(seed.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            psi.Environment["GAME_DATA_DIR"] = DataDir;
            using var p = Process.Start(psi);
            var err = p.StandardError.ReadToEndAsync();
            var outp = p.StandardOutput.ReadToEndAsync();
            foreach (string c in commands)
            {
                p.StandardInput.WriteLine(c);
            }
            p.StandardInput.Close();
            if (!p.WaitForExit(240000))
            {
                p.Kill(true);
                throw new TimeoutException("host did not finish");
            }
            Output = outp.Result + err.Result;
            return Output;
        }

        /// <summary>The lines of the last `show` block of a run's output.</summary>
        public static string LastShow(string output)
        {
            int i = output.LastIndexOf("scene: ", StringComparison.Ordinal);
            return i < 0 ? "" : output.Substring(i);
        }

        /// <summary>The output cut into the blocks printed by show (from "scene: ") and tree (from the unindented line of
        /// its object) commands, or their "error: " line.</summary>
        public static List<string> Blocks(string output)
        {
            var blocks = new List<string>();
            foreach (string line in output.Replace("\r", "").Split('\n'))
            {
                bool start = line.StartsWith("scene: ", StringComparison.Ordinal) || line.StartsWith("error: ", StringComparison.Ordinal)
                    || (line.Length > 0 && line[0] != ' ' && line.Contains(" [tag=", StringComparison.Ordinal));
                if (start) blocks.Add(line);
                else if (blocks.Count > 0 && line.Length > 0) blocks[blocks.Count - 1] += "\n" + line;
            }
            return blocks;
        }

        /// <summary>A run played as named steps: the blocks each step's show/tree commands printed, under its name.</summary>
        public static Dictionary<string, List<string>> BlocksPerStep(string output, (string Step, string[] Commands)[] steps)
        {
            var printed = new Dictionary<string, List<string>>();
            List<string> blocks = Blocks(output);
            int next = 0;
            foreach (var (step, commands) in steps)
            {
                int n = commands.Count(c => c == "show" || c.StartsWith("tree ", StringComparison.Ordinal));
                printed[step] = blocks.Skip(next).Take(n).ToList();
                next += n;
            }
            if (next != blocks.Count) throw new Exception("expected " + next + " printed blocks, got " + blocks.Count + ":\n" + output);
            return printed;
        }
    }
}

namespace Game.Tests
{
    public static class Saves
    {
        /// <summary>Reads the folder's save with the game's own DataManager.</summary>
        public static PlayerData Read(string dataDir)
        {
            string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            try
            {
                DataManager.playerData = null;
                DataManager.LoadPlayerData();
                return DataManager.playerData;
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
            }
        }

        /// <summary>Changes the folder's save: reads it with the game's own DataManager, applies the change and writes it
        /// back through DataManager.SavePlayerData (over a removed file, so no bytes of the old save remain).</summary>
        public static void Edit(string dataDir, Action<PlayerData> change)
        {
            string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            try
            {
                DataManager.playerData = null;
                DataManager.LoadPlayerData();
                change(DataManager.playerData);
                File.Delete(Path.Combine(dataDir, "playerData.dat"));
                DataManager.SavePlayerData();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
            }
        }

        /// <summary>Writes a save of a run on the world map into the folder, with the game's own DataManager.</summary>
        public static void WriteWorldMapSave(string dataDir)
        {
            string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            try
            {
                DataManager.playerData = new PlayerData();
                DataManager.playerData.gamePhaseAt = "WorldMap";
                DataManager.SavePlayerData();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
            }
        }
    }
}
