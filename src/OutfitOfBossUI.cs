/*
 * Serializable pair of outfit and bow GameObject references for the boss UI.
 */
using UnityEngine;

[System.Serializable]
public class OutfitOfBossUI
{
    public GameObject outfit;
    public GameObject bow;
}
