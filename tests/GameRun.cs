using System;
using System.IO;
using System.Text.RegularExpressions;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A start of the game through play/, on its own prefs file, driven by typed commands.</summary>
    public sealed class GameRun : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly string prefsFile;
        Player player;

        GameRun(string prefsFile)
        {
            this.prefsFile = prefsFile;
        }

        /// <summary>A first start on a new prefs file.</summary>
        public static GameRun Fresh(SystemLanguage language = SystemLanguage.English)
        {
            var run = new GameRun(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs"));
            Application.systemLanguage = language;
            run.Start();
            return run;
        }

        /// <summary>Saves, and starts the game again on the same prefs file.</summary>
        public void Restart()
        {
            PlayerPrefs.Save();
            Start();
        }

        void Start()
        {
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
            Console.SetOut(output);
            player = new Player(output);
            player.Start();
        }

        /// <summary>Plays the command lines and returns what they and the game printed.</summary>
        public string Do(params string[] lines)
        {
            int from = output.GetStringBuilder().Length;
            foreach (string line in lines) player.Execute(line);
            return output.ToString().Substring(from);
        }

        public string Output => output.ToString();

        public void Dispose()
        {
            PlayerLoop.Reset();
            File.Delete(prefsFile);
        }
    }

    /// <summary>What the tests read off the field and the printed screen.</summary>
    static class Read
    {
        public static Vector3 Head(StickMan man) => man.bodyPart[0].transform.position;

        public static Vector3 Belly(StickMan man) => man.bodyPart[1].transform.position + new Vector3(0, -0.7f);

        /// <summary>The gold the gold popup on the screen pays.</summary>
        public static int Paid(string screen) => int.Parse(Regex.Match(screen, @"goldAddEffectGoldGift: \+(\d+)").Groups[1].Value);
    }
}
