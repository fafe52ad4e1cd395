using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The language table, indexed by GameController.language: 0 English, 1 Russian, 2 German,
/// 3 Chinese.
/// </summary>
public class ScriptableObjectLanguage : ScriptableObject
{
    public List<DataLanguage> listLanguages;
}
