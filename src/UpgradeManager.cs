using UnityEngine;

/// <summary>
/// Upgrade levels of the 35 bows and 20 outfits, saved as PlayerPrefsX "BowLevel" and
/// "OutfitLevel", and the pieces held of each bow.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager instance;

    /// <summary>
    /// Levels 0 to 6, by bow ID.
    /// </summary>
    public int[] bowLevel = new int[35];

    /// <summary>
    /// Not saved: UIManager.Start adds one piece for each "BowUnlocked" entry, and later grants add
    /// to it. The first piece is the bow itself, and the store allows the next level once the other
    /// pieces reach (level + 1) * 3, so pieces are never spent.
    /// </summary>
    public int[] bowPiece = new int[35];

    /// <summary>
    /// Levels 0 to 6, by outfit index (GameController.currentOutfit).
    /// </summary>
    public int[] outfitLevel = new int[20];

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Load("BowLevel", bowLevel);
        Load("OutfitLevel", outfitLevel);
    }

    public void UpgradeBow(int id)
    {
        Upgrade("BowLevel", bowLevel, id);
    }

    public void UpgradeOutfit(int id)
    {
        Upgrade("OutfitLevel", outfitLevel, id);
    }

    private void Upgrade(string key, int[] levels, int id)
    {
        if (levels[id] < 6)
        {
            levels[id]++;
            PlayerPrefsX.SetIntArray(key, levels);
        }
    }

    private void Load(string key, int[] levels)
    {
        // A missing key reads as an empty array, which leaves every level at 0.
        int[] saved = PlayerPrefsX.GetIntArray(key);
        for (int i = 0; i < saved.Length && i < levels.Length; i++)
        {
            levels[i] = saved[i];
        }
    }
}
