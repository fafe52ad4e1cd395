// Stand-in for UnityEngine.Application: frame rate setting, system language, data folders and OpenURL
// (printed).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The device language; the start program and tests may set it.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static string persistentDataPath => Folder("UNITY_DATA_PATH", "data");
        public static string temporaryCachePath => Folder("UNITY_CACHE_PATH", "cache");

        static string Folder(string variable, string sub)
        {
            string path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "unity-player", sub);
            Directory.CreateDirectory(path);
            return path;
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}
