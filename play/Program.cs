using System;
using UnityEngine;

namespace Play
{
    /// <summary>The start: builds scene 0, which loads scene 1, and plays the commands read from standard input.</summary>
    public static class Program
    {
        public static int Main()
        {
            var player = new Player(Console.Out);
            player.Start();
            string line;
            while (PlayerLoop.running && (line = Console.ReadLine()) != null)
                player.Execute(line);
            PlayerPrefs.Save();
            return 0;
        }
    }
}
