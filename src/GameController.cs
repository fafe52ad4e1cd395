/*
 * Scene-persistent singleton holding the player's saved progress and settings, plus scene
 * references such as the background image and bow prefabs. Start loads values from PlayerPrefs,
 * with gold from ObscuredPrefs. Other components read and write the public fields directly, such
 * as level, exp, heal and the access flags. Start also picks a random background, measures the
 * visible world extent, derives typePack and sorts bow indices into lists by arrow pattern.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public Mode modePlay;
    public StateGame stateGame;
    [HideInInspector]
    public int startLv;
    [HideInInspector]
    public int endLv;
    [HideInInspector]
    public int control;
    [HideInInspector]
    public int sound;
    [HideInInspector]
    public int music;
    [HideInInspector]
    public int language;
    [HideInInspector]
    public int gold;
    [HideInInspector]
    public int maxGold;
    [HideInInspector]
    public int level;
    [HideInInspector]
    public int bestScore;
    [HideInInspector]
    public int score;
    [HideInInspector]
    public int currentBow;
    [HideInInspector]
    public int currentOutfit;
    [HideInInspector]
    public int isVipAccess;
    [HideInInspector]
    public int isProAccess;
    [HideInInspector]
    public int isMasterAccess;
    /// <summary>
    /// EnemyController fires and counts kills only when this is 1.
    /// </summary>
    [HideInInspector]
    public int isPlayTutorial;
    [HideInInspector]
    public int maxLevel;
    [HideInInspector]
    public int heal;
    [HideInInspector]
    public int shield;
    [HideInInspector]
    public int curBlackBlist = -1;
    [HideInInspector]
    public int countWatchAdsBonus;
    /// <summary>
    /// Raised by enemy kills and compared against Manager.expEnough to decide when the boss spawns.
    /// </summary>
    [HideInInspector]
    public int exp;
    [HideInInspector]
    public int score1;
    [HideInInspector]
    public int score2;
    [HideInInspector]
    public int headShot1;
    [HideInInspector]
    public int headShot2;
    [HideInInspector]
    public int countPlay;
    [HideInInspector]
    public int isSpawnSuperHintFire;
    [HideInInspector]
    public int countArrow;
    public bool isShowRatePanel;
    public int rdBG;
    public Image bgImg;
    public Sprite[] bg;
    public Sprite[] cloud1;
    public Sprite[] cloud2;

    /// <summary>
    /// Tier set in Start: 1 for VIP alone, 2 for VIP plus Pro, 3 for all three flags.
    /// </summary>
    public int typePack;
    /// <summary>
    /// World-space y of the screen's top edge and x of its right edge, measured in Start.
    /// </summary>
    [HideInInspector]
    public float height;
    [HideInInspector]
    public float width;
    public GameObject[] bows;
    public OutfitOfPlayer[] outfitOfPlayers;
    /// <summary>
    /// Bow indices grouped by arrow pattern; Start appends to whatever the lists already hold.
    /// </summary>
    public List<int> bow1;
    public List<int> bow2Together;
    public List<int> bow2Discrete;
    public List<int> bow3Discrete;
    public List<int> bow3Together;

    //Mode2Player
    public bool isPlayMode2Player;
    public int timeMode2Player;
    public float timePlayCurMode2Player;

    //Video config
    public bool isSpawnVideo;
    public bool isVideoReady;
    private void Awake()
    {
        // Only the first instance registers and is kept across scenes; a later copy is destroyed.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }
    private void Start()
    {
        // Integer Random.Range excludes its upper bound, so the index is valid whenever bg has
        // sprites.
        rdBG = UnityEngine.Random.Range(0, bg.Length);
        bgImg.sprite = bg[rdBG];
        // Converts the screen's right and top edges to world coordinates through the main camera,
        // which must exist.
        width = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        height = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        // Missing PlayerPrefs keys read as 0, so a fresh install starts with level, gold and the
        // flags at zero.
        startLv = PlayerPrefs.GetInt("StartLv");
        endLv = PlayerPrefs.GetInt("EndLv");
        control = PlayerPrefs.GetInt("Control");
        level = PlayerPrefs.GetInt("Level");
        // Moves gold from plain PlayerPrefs into ObscuredPrefs once, guarded by a flag so later
        // launches read only the obscured value.
        if (ObscuredPrefs.GetInt("IsConvertDataGold") == 0)
        {
            ObscuredPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold"));
            ObscuredPrefs.SetInt("IsConvertDataGold", 1);
        }
        gold = ObscuredPrefs.GetInt("Gold");
        maxGold = PlayerPrefs.GetInt("MaxGold");
        sound = PlayerPrefs.GetInt("Sound");
        music = PlayerPrefs.GetInt("Audio");
        language = PlayerPrefs.GetInt("Language");
        bestScore = PlayerPrefs.GetInt("BestScore");
        score = PlayerPrefs.GetInt("CurScore");

        currentBow = PlayerPrefs.GetInt("CurBow");
        currentOutfit = PlayerPrefs.GetInt("CurOutfit");

        isVipAccess = PlayerPrefs.GetInt("IsVipAccess");
        isProAccess = PlayerPrefs.GetInt("IsProAccess");
        isMasterAccess = PlayerPrefs.GetInt("IsMasterAccess");
        maxLevel = PlayerPrefs.GetInt("MaxLevel");
        heal = PlayerPrefs.GetInt("Heal");
        shield = PlayerPrefs.GetInt("Shield");

        isPlayTutorial = PlayerPrefs.GetInt("IsPlayTutorial");
        // With VIP off, typePack keeps its serialized value even if Pro or Master is set.
        if (isVipAccess == 1)
        {
            if (isProAccess == 1)
            {
                if (isMasterAccess == 1)
                {
                    typePack = 3;
                }
                else
                {
                    typePack = 2;
                }
            }
            else
            {
                typePack = 1;
            }
        }
        countPlay = 0;
        // Needs an AudioSource on this object and SoundAndAudioManager.instance set before this
        // Start runs.
        SoundAndAudioManager.instance.SetSound(GetComponent<AudioSource>());

        // Assumes bows holds at least 30 entries, each with a BowScript. Flags are tested in a
        // fixed order and the first match wins, so each index lands in one list; a bow flagged
        // both double-discrete and triple-together goes only to bow2Discrete.
        for (int i = 0; i < 30; i++)
        {
            if (bows[i].GetComponent<BowScript>().isDoubleArrowDiscrete)
            {
                bow2Discrete.Add(i);
            }
            else if (bows[i].GetComponent<BowScript>().isDoubleArrowTogether)
            {
                bow2Together.Add(i);
            }
            else if (bows[i].GetComponent<BowScript>().isTrippleArrowDiscrete)
            {
                bow3Discrete.Add(i);
            }
            else if (bows[i].GetComponent<BowScript>().isTrippleArrowTogether)
            {
                bow3Together.Add(i);
            }
            else
            {
                bow1.Add(i);
            }
        }
    }
}
