// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs: ints kept in PlayerPrefs under their own
// keys, apart from the plain ones (no obscuring here).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const string Prefix = "Obscured.";

        public static int GetInt(string key) => PlayerPrefs.GetInt(Prefix + key);

        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(Prefix + key, value);
    }
}
