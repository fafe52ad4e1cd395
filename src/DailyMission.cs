using UnityEngine;

/// <summary>
/// Kind of a daily or weekly mission. The mission data stores these as numbers, so new members go
/// at the end.
/// </summary>
public enum DailyMission
{
    BuyVipPack,
    Earngold,
    PlayMode2PlayerNTime,
    PlayModeCampainNTime,
    ReachLevel,
    ShareGameNTime,
    UnlockBow,
    UnlockNBow,
    UnlockNOutfit,
    UnlockOutfit,
    UseNHeal,
    UseNShield,
    WinAbsoluteNTime,
    CompleteAllMission,
    PassNLevel,
    WatchAdsNTimes
}
