/*
 * Serializable wrapper holding one outfit GameObject reference for a player.
 */
using UnityEngine;

[System.Serializable]
public class OutfitOfPlayer
{
    public GameObject outfit;
}
