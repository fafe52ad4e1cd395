/*
 * Serializable boss data: an experience value and an OutfitOfBoss.
 */
using UnityEngine;

[System.Serializable]
public class Boss
{
    public int expEnough;
    public OutfitOfBoss outfit;
}
