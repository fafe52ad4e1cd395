using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The missions of the first week: seven days of six missions each, slot 5 being
/// CompleteAllMission.
/// </summary>
public class ScriptableObjectMission : ScriptableObject
{
    public List<DataMission> dataMissions;
}
