using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pools that later weeks draw their missions from, one pool for each of the six mission slots.
/// </summary>
public class ScriptableObjectWeekMission : ScriptableObject
{
    public List<WeekMission> weekMissions;
}
