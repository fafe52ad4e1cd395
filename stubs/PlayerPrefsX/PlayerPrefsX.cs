// Stand-in for the PlayerPrefsX helper: int arrays kept in PlayerPrefs as comma-separated strings; a
// missing key reads as an empty array.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] intArray) => PlayerPrefs.SetString(key, string.Join(",", intArray));

    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key, "");
        return s.Length == 0 ? Array.Empty<int>() : Array.ConvertAll(s.Split(','), int.Parse);
    }
}
