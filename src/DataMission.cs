/*
 * Serializable record pairing a Day with that day's list of missions.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class DataMission
{
    public Day day;
    public List<MissionConvertlanguage> mission;

}
