/*
 * Serializable holder pairing a daily mission with its count, score, gold and mission strings.
 */
using System.Collections.Generic;

[System.Serializable]
public class MissionConvertlanguage
{
    public DailyMission dailyMission;
    public int countMission;
    public int score;
    public int gold;
    public List<string> mission;

}
