using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of one mission slot; each new week draws one entry of it for every day.
/// </summary>
[System.Serializable]
public class WeekMission
{
    public List<ContentWeekMission> contentWeekMissions;
}
