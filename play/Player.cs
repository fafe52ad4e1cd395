using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>Does the engine's part: registers the scene builders, runs the player loop and plays the typed commands.</summary>
    public class Player
    {
        readonly TextWriter output;

        public Player(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>A fresh start of the game: the engine is cleared, the prefs file is read again and scene 0 is built.</summary>
        public void Start()
        {
            PlayerLoop.Reset();
            PlayerPrefs.Reload();
            SceneManager.Register(0, () => { Scene0.Build(); output.WriteLine("[scene 0 loaded]"); });
            SceneManager.Register(1, () => { Scene1.Build(); output.WriteLine("[scene 1 loaded]"); });
            SceneManager.Load(0);
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Plays one command line; unknown commands are reported.</summary>
        public void Execute(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            switch (words[0])
            {
                case "wait":
                    PlayerLoop.Run(Number(words[1]));
                    break;
                case "prefs":
                    foreach (string entry in PlayerPrefs.Dump()) output.WriteLine(entry);
                    break;
                case "quit":
                    PlayerPrefs.Save();
                    PlayerLoop.Stop();
                    break;
                default:
                    output.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }
}
