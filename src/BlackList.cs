/*
 * Serializable level range from startLv to endLv, set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class BlackList
{
    public int startLv, endLv;
}
