// Stand-in for UnityEngine.PlayerPrefs: ints, floats and strings kept in a JSON file named by the
// environment variable UNITY_PLAYERPREFS (default: prefs.json under Application.persistentDataPath),
// so a second start sees the first one's saves. Missing keys read 0, 0f, "" or the given default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public SortedDictionary<string, int> ints { get; set; } = new SortedDictionary<string, int>();
            public SortedDictionary<string, float> floats { get; set; } = new SortedDictionary<string, float>();
            public SortedDictionary<string, string> strings { get; set; } = new SortedDictionary<string, string>();
        }

        static Store store;
        static bool dirty;
        static long lastSave;

        static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();

        public static string path
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(p) ? Path.Combine(Application.persistentDataPath, "prefs.json") : p;
            }
        }

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                return store;
            }
        }

        /// <summary>Forgets what is in memory, so the next read loads the file again (a new start).</summary>
        public static void Reload()
        {
            store = null;
            dirty = false;
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key) => Data.floats.TryGetValue(key, out float v) ? v : 0f;
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);
        public static void SetString(string key, string value) => Set(Data.strings, key, value);

        static void Set<T>(SortedDictionary<string, T> map, string key, T value)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
            map[key] = value;
            dirty = true;
        }

        public static void Save()
        {
            if (store == null) return;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
            dirty = false;
            lastSave = Environment.TickCount64;
        }

        /// <summary>Writes the file at the end of a frame, at most twice a second of real time.</summary>
        internal static void FlushIfDirty()
        {
            if (dirty && Environment.TickCount64 - lastSave >= 500) Save();
        }

        /// <summary>Every saved key and value, one "key = value" a line, in key order.</summary>
        public static IEnumerable<string> Dump()
        {
            var lines = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (var kv in Data.ints) lines[kv.Key] = kv.Value.ToString();
            foreach (var kv in Data.floats) lines[kv.Key] = kv.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            foreach (var kv in Data.strings) lines[kv.Key] = "\"" + kv.Value + "\"";
            foreach (var kv in lines) yield return kv.Key + " = " + kv.Value;
        }
    }
}
