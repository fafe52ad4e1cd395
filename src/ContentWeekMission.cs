/*
 * A serializable record that pairs a DailyMission with a count, a score, a gold amount and a list
 * of strings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ContentWeekMission
{
    public DailyMission dailyMission;
    public int countMission;
    public int score;
    public int gold;
    public List<string> mission;
}
