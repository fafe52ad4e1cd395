/*
 * Serializable boss settings: experience, hp, damage, outfit, flags and a spawn-count range.
 */
using UnityEngine;

[System.Serializable]
public class Boss1
{
    public int expEnough, hp, damage;
    public OutfitOfBoss outfit;
    public bool isBarrier, isMove, countSpawnEnemyWithBoss;
    public int minSpawnEnemy, maxSpawnEnemy;
}
