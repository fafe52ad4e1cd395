/*
 * Serializable pair of outfit and bow GameObject references for a boss.
 */
using UnityEngine;

[System.Serializable]
public class OutfitOfBoss
{
    public GameObject outfit;
    public GameObject bow;
}
