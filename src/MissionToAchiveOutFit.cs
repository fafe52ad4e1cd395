using UnityEngine;

/// <summary>
/// Mission that unlocks an outfit; None means the outfit has no mission to show.
/// </summary>
public enum MissionToAchiveOutFit
{
    None, HeadshotNTime, KillNBoss, KillNEnemy, PlayGameNDays, ShootNArrow, EarnGold
}
