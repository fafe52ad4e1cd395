using UnityEngine;

/// <summary>
/// One language of ScriptableObjectLanguage.
/// </summary>
[System.Serializable]
public class DataLanguage
{
    public ContentLanguage contentLanguages;
}
