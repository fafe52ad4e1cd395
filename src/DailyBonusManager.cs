/*
 * Runs two day-based reward features whose progress lives in PlayerPrefs and PlayerPrefsX. A login
 * bonus advances Day once per new calendar date while it is below 5, paints five gift slots, and
 * on claim shows gold scaled by access tier or a randomly previewed bow before moving to home or
 * the black-list panel. A mission board keeps six states per day in Day1 to Day7 (0 open, 1 done,
 * 2 claimed). It uses fixed missions for the first seven days, then weekly variants drawn by
 * SetNewMission. UpdateDateDataDailyMission runs first each session, advancing DayMission and
 * zeroing the counters the mission checks later read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Day1 to Day7 arrays are the shared record between the methods below. LoadDataMissionCurDay
/// is the only method here that saves a slot promoted from 0 to 1. PressedGetGoldMission is the
/// only one that writes 2. UpdateDateDataDailyMission and SetNewMission write all zeros. Every
/// other reader only displays or counts those states, so changing what a state number means touches
/// all of them.
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake. A later instance leaves it unchanged but is not
    /// destroyed, so its own Start still advances the mission calendar.
    /// </summary>
    public static DailyBonusManager instance;

    /// <summary>
    /// Whole calendar days since LastOpenDay, or 1 on the very first run. A value of 1 or more
    /// opens the bonus panel; zero or a negative gap from a clock set back takes the same-day path.
    /// </summary>
    [HideInInspector] public int lastOpenedDays;

    public GameObject dailyBonusPanel;
    public Color defaultColor;
    public Color selectedColor;
    /// <summary>
    /// gift and check hold one entry per login step. UpdateDateData walks indices 0 to 4, so both
    /// arrays need at least five elements.
    /// </summary>
    public Image[] gift;
    public Image[] check;

    /// <summary>
    /// Parent of the previewed bow model. UpdateDateData destroys its first child before
    /// instantiating a new one, so the previous preview is replaced rather than stacked.
    /// </summary>
    public GameObject bowDailyBonus;
    public GameObject coinDailyBonus;

    /// <summary>
    /// Index into UIManager.bowUI chosen in UpdateDateData. It is 1 to 5, because the int form of
    /// Random.Range excludes its upper bound. GetGiftDaily reuses it, so the bow granted is the one
    /// that was previewed.
    /// </summary>
    int rdBowDailyBonus;

    /// <summary>
    /// Gold per login step, read at Day - 1 only while Day is below 5. The entries used are
    /// therefore 0 to 3, and the array needs at least four of them.
    /// </summary>
    [SerializeField]
    int[] goldBonus;

    public GameObject okBtn;

    [Header("DailyMission")]
    public ScriptableObjectMission scriptableObjectMission;
    /// <summary>
    /// Pools for every week after the first. weekMissions is indexed by slot 0 to 5, and each
    /// slot's contentWeekMissions by the variant index saved in Day1Week to Day7Week for that day.
    /// </summary>
    public ScriptableObjectWeekMission scriptableObjectWeekMission;
    /// <summary>
    /// Only the animation names in-time and idle are set on these Spine graphics here, on track 0.
    /// </summary>
    public Spine.Unity.SkeletonGraphic skeletonGraphicDailyMissionPanel;
    public Spine.Unity.SkeletonGraphic skeletonGraphicGetGiftPanel;

    public GameObject GetGiftDailyMissionPanel;
    public GameObject dailyMissionPanel;
    public GameObject iconDailyMission;
    /// <summary>
    /// Filled to (position in week - 1) / 6, so the first day of a week shows empty and the seventh
    /// full.
    /// </summary>
    public Image progressDay;
    /// <summary>
    /// Badge on the home mission icon, turned on or off by UpdateMissionIconOnHome.
    /// </summary>
    public GameObject haveGiftMission;
    public GameObject infoGiftCompleteMission;

    /// <summary>
    /// lockGift's RGB at half opacity is the locked look of the reward button in LoadScoreReward,
    /// SetAnimProgressReward and PressedClaimGiftDailyMission.
    /// </summary>
    public Color lockGift;
    public Color unlockGift;
    /// <summary>
    /// Per-slot widgets, six of each, switched together by the saved mission state; SetMissionState
    /// holds the mapping.
    /// </summary>
    public GameObject[] lockMission;
    public GameObject[] unLockMission;
    /// <summary>
    /// One cover per day of the week. While active it marks a day the counter has not reached yet.
    /// </summary>
    public GameObject[] notDay;
    /// <summary>
    /// One badge per day, shown while that day still has a slot in state 1.
    /// </summary>
    public GameObject[] notiGiftMission;

    /// <summary>
    /// Hidden only in state 1. PressedGetGoldMission shows it again once the slot is claimed,
    /// matching the state 2 look.
    /// </summary>
    public Image[] btnGetGiftMission;
    /// <summary>
    /// Six text slots each. contentMission gets the mission wording plus a coloured progress
    /// figure, and contentGoldMission the gold amount.
    /// </summary>
    public Text[] contentMission;
    public Text[] contentGoldMission;

    /// <summary>
    /// Fill fraction of the 1000-point reward bar, with progressRewardTxt showing the same total as
    /// text.
    /// </summary>
    public Image progressReward;
    public Text progressRewardTxt;
    public Image rewardBtn;
    /// <summary>
    /// Same rule as lastOpenedDays but measured from LastOpenDayMission. It also decides whether
    /// the daily counters are reset or the same-day restore runs.
    /// </summary>
    [HideInInspector] public int lastOpenedDaysMission;
    /// <summary>
    /// Sum of scores of claimed slots. LoadScoreReward rebuilds it from storage, and
    /// PressedGetGoldMission adds to it before the bar animates.
    /// </summary>
    int curScoreReward;
    /// <summary>
    /// Day index 0 to 6 last loaded by LoadDataMission or LoadDataMissionCurDay.
    /// PressedGetGoldMission writes its claim into this day, so a load must come before any claim.
    /// </summary>
    int curMissionDay;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// Advances the mission calendar once per scene load, before any panel method reads DayMission.
    /// </summary>
    private void Start()
    {
        UpdateDateDataDailyMission();
    }

    /// <summary>
    /// Entry point for the login bonus. The date check itself runs half a second later inside
    /// OnStartDaily.
    /// </summary>
    public void OnStart()
    {
        StartCoroutine(OnStartDaily());
    }
    public IEnumerator OnStartDaily()
    {
        yield return new WaitForSeconds(0.5f);
        // Once Day reaches 5 the check is skipped entirely. The bonus panel no longer opens, and
        // okBtn is left in whatever state it had.
        if (PlayerPrefs.GetInt("Day") < 5)
        {
            UpdateDateData();
            // Hidden here and shown again by EndDailyBonus 0.5 s after the panel opens. When no
            // new day has passed it stays hidden while UpdateDateData navigates away.
            okBtn.SetActive(false);
        }
    }

    public void UpdateDateData()
    {
        // First ever call: no stored date exists yet, so the day gap is forced to 1 and the panel
        // opens.
        if (PlayerPrefs.GetInt("IsFirstGetGift") == 0)
        {
            PlayerPrefs.SetInt("IsFirstGetGift", 1);
            lastOpenedDays = 1;
        }
        else
        {
            // The date is stored in the sortable form ("s"), the same in every culture; a date
            // stored in the device's culture before that still parses with the current culture.
            // The default makes a missing key read as today, giving 0 days.
            string lastDay = PlayerPrefs.GetString("LastOpenDay", System.DateTime.Now.Date.ToString("s"));
            System.DateTime lastDate;
            if (!System.DateTime.TryParseExact(lastDay, "s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out lastDate))
            {
                // Fallback for a string that is not in the sortable form. DateTime.Parse throws
                // FormatException if the string matches neither form.
                lastDate = System.DateTime.Parse(lastDay);
            }
            System.DateTime curDate = System.DateTime.Now.Date;

            // Both sides are midnight dates, so Days counts calendar days rather than 24-hour
            // spans. An open late one evening and another just after midnight give 1.
            lastOpenedDays = (curDate - lastDate).Days;
        }

        // New calendar day: prepare a fresh bow preview, advance Day, store today and paint the
        // five slots.
        if (lastOpenedDays >= 1)
        {
            if (bowDailyBonus.transform.childCount > 0)
            {
                // Removes the bow left from an earlier opening, so only the newly drawn one is
                // shown.
                Destroy(bowDailyBonus.transform.GetChild(0).gameObject);
            }
            rdBowDailyBonus = Random.Range(1, 6);
            // Nothing in this class shows the coin object again after this. After a panel opened
            // here, the Day 5 branch of GetGiftDaily therefore takes the bow path.
            coinDailyBonus.SetActive(false);
            bowDailyBonus.SetActive(true);
            // The preview is a copy of the character prefab of the drawn bowUI entry, parented
            // under bowDailyBonus.
            Instantiate(UIManager.instance.bowUI[rdBowDailyBonus].character, bowDailyBonus.transform);

            dailyBonusPanel.SetActive(true);
            // Day counts login steps 1 to 5 and is bumped before the slots are painted, so the
            // current step is Day - 1. Example: Day was 2 and becomes 3; slots 0 and 1 show checks
            // in defaultColor, and slot 2 shows a check in selectedColor.
            PlayerPrefs.SetInt("Day", PlayerPrefs.GetInt("Day") + 1);
            // Day and the date are committed when the panel opens, before any claim. Reopening on
            // the same date then sees a gap of 0 and takes the same-day path.
            PlayerPrefs.SetString("LastOpenDay", System.DateTime.Now.Date.ToString("s"));
            for (int i = 0; i < 5; i++)
            {
                // Day is reread from PlayerPrefs on each test, so it already includes the
                // increment just saved.
                if (i < PlayerPrefs.GetInt("Day") - 1)
                {
                    gift[i].color = defaultColor;
                    check[i].gameObject.SetActive(true);
                }
                else if (i == PlayerPrefs.GetInt("Day") - 1)
                {
                    check[i].gameObject.SetActive(true);
                    gift[i].color = selectedColor;
                }
                else
                {
                    check[i].gameObject.SetActive(false);
                    gift[i].color = defaultColor;
                }
            }

            // The OK button appears only after this half-second delay.
            StartCoroutine(EndDailyBonus());
        }
        else
        {
            // Same day: no panel. The flow goes to the black-list panel when level is past endLv,
            // or refreshes unlocked outfits and goes home, the same routing CompleteDailyBonus
            // uses after a claim.
            if (GameController.instance.level > GameController.instance.endLv)
            {
                UIManager.instance.OnCompleteBlackListPanel(true);
            }
            else
            {
                UIManager.instance.UpdateListOutfitUnlockeds();
                UIManager.instance.OnHome();
            }
        }

    }

    public IEnumerator EndDailyBonus()
    {
        yield return new WaitForSeconds(0.5f);
        okBtn.SetActive(true);
    }

    /// <summary>
    /// Day has already been advanced by UpdateDateData. Day 1 to 4 pay goldBonus[Day - 1], and Day
    /// 5 or more pays coins or the previewed bow.
    /// </summary>
    public void GetGiftDaily()
    {
        if (PlayerPrefs.GetInt("Day") < 5)
        {
            // Tiers are tested from the highest down, and only the first match applies. With a
            // base of 100, master shows 200 and no tier shows 100. The float products are
            // truncated by the int cast, so a base of 75 under pro shows 112.
            if (GameController.instance.isMasterAccess == 1)
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + (goldBonus[PlayerPrefs.GetInt("Day") - 1] * 2);
            }
            else if (GameController.instance.isProAccess == 1)
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + (int)(goldBonus[PlayerPrefs.GetInt("Day") - 1] * 1.5f);
            }
            else if (GameController.instance.isVipAccess == 1)
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + (int)(goldBonus[PlayerPrefs.GetInt("Day") - 1] * 1.3f);
            }
            else
            {
                UIManager.instance.goldAddEffectGoldGift.text = "+" + goldBonus[PlayerPrefs.GetInt("Day") - 1];
            }
            // All three effect steps are the same for every tier; only the text differs.
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            UIManager.instance.EffectGoldGiftPanel.SetActive(true);
            UIManager.instance.effectGoldGoldGift.Play();
        }
        else
        {
            // From the fifth step on, the reward depends on which object is visible. Coins show
            // 200, or 400 when isVipAccess is non-zero. Otherwise the bow unlock panel receives
            // the bowUI entry chosen by UpdateDateData.
            if (coinDailyBonus.activeSelf)
            {
                if (GameController.instance.isVipAccess == 0)
                {
                    UIManager.instance.goldAddEffectGoldGift.text = "+" + 200;
                }
                else
                {
                    UIManager.instance.goldAddEffectGoldGift.text = "+" + 400;
                }
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                UIManager.instance.EffectGoldGiftPanel.SetActive(true);
                UIManager.instance.effectGoldGoldGift.Play();
            }
            else
            {
                UIManager.instance.GetBowUnlockBowStorePanel(UIManager.instance.bowUI[rdBowDailyBonus]);
            }
        }
        // The panel closes at once. Navigation waits 2.25 s in CompleteDailyBonus, after the
        // reward effect has been started.
        dailyBonusPanel.SetActive(false);
        StartCoroutine(CompleteDailyBonus());
    }

    /// <summary>
    /// Waits 2.25 s after a claim. It then goes to the black-list panel when level is above endLv,
    /// or refreshes unlocked outfits and goes home.
    /// </summary>
    public IEnumerator CompleteDailyBonus()
    {
        yield return new WaitForSeconds(2.25f);
        if (GameController.instance.level > GameController.instance.endLv)
        {
            UIManager.instance.OnCompleteBlackListPanel(true);
        }
        else
        {
            UIManager.instance.UpdateListOutfitUnlockeds();
            UIManager.instance.OnHome();
        }
    }

    /// <summary>
    /// Advances the mission calendar at most one step per call, starts a new week when due, covers
    /// unreached days and resets or restores the daily counters.
    /// </summary>
    public void UpdateDateDataDailyMission()
    {
        // First run: DayMission starts at 0 and all seven days get six open states. Forcing the
        // gap to 1 then lifts DayMission to 1 below.
        if (PlayerPrefs.GetInt("IsFirstMission") == 0)
        {
            PlayerPrefs.SetInt("DayMission", 0);
            int[] emptyDay = new int[6];
            PlayerPrefsX.SetIntArray("Day1", emptyDay);
            PlayerPrefsX.SetIntArray("Day2", emptyDay);
            PlayerPrefsX.SetIntArray("Day3", emptyDay);
            PlayerPrefsX.SetIntArray("Day4", emptyDay);
            PlayerPrefsX.SetIntArray("Day5", emptyDay);
            PlayerPrefsX.SetIntArray("Day6", emptyDay);
            PlayerPrefsX.SetIntArray("Day7", emptyDay);

            PlayerPrefs.SetInt("IsFirstMission", 1);
            lastOpenedDaysMission = 1;

        }
        else
        {
            // Same date handling as the login bonus but under its own key, so the two features
            // advance independently of each other.
            string lastDay = PlayerPrefs.GetString("LastOpenDayMission", System.DateTime.Now.Date.ToString("s"));
            System.DateTime lastDate;
            if (!System.DateTime.TryParseExact(lastDay, "s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out lastDate))
            {
                lastDate = System.DateTime.Parse(lastDay);
            }
            System.DateTime curDate = System.DateTime.Now.Date;
            lastOpenedDaysMission = (curDate - lastDate).Days;
        }

        int curDay = PlayerPrefs.GetInt("DayMission");

        // A new calendar day advances DayMission by exactly one, however many days were missed. A
        // player away for three days resumes on the next mission day, not three days later.
        if (lastOpenedDaysMission >= 1)
        {
            curDay++;
            PlayerPrefs.SetInt("DayMission", curDay);
            PlayerPrefs.SetString("LastOpenDayMission", System.DateTime.Now.Date.ToString("s"));
            // Counters 8, 15, 22 and so on begin a new week. These draw fresh weekly missions and
            // clear all seven days' states and both reward flags.
            if (curDay % 7 == 1 && curDay > 7)
            {
                SetNewMission();
            }
        }

        // Applies when the counter is past 8 and Day1Week reads back empty. The counter is pulled
        // back to 8, the start of week two, and missions are drawn so the weekly lookups have
        // data.
        if (PlayerPrefsX.GetIntArray("Day1Week").Length == 0 && curDay > 8)
        {
            curDay = 8;
            PlayerPrefs.SetInt("DayMission", curDay);
            PlayerPrefs.SetString("LastOpenDayMission", System.DateTime.Now.Date.ToString("s"));
            SetNewMission();
        }

        // Maps the counter to a position 1 to 7 in the current week. The remainder gives 1 to 6,
        // and a remainder of 0 stands for the seventh day. Example: 10 gives 3, and 14 gives 0 + 7
        // = 7.
        int weekOffset = (curDay % 7 == 0 ? 1 : 0);

        for (int i = 0; i < 7; i++)
        {
            // Days up to the current position lose their cover. Example at position 3: covers 0 to
            // 2 are hidden and 3 to 6 stay shown.
            if (i <= (curDay % 7 + weekOffset * 7) - 1)
            {
                notDay[i].SetActive(false);
            }
            else
            {
                notDay[i].SetActive(true);
            }
        }

        /*
         playPrefs: PlayMode2PlayerNTime - chơi 2 người. PlayModeCampainNTime - chơi chiến dịch, ShareGameNTime - share game, UseNHeal - dùng heal, 
        UseNShield - dùng shield, WinAbsoluteNTime - thắng render, 
         */

        if (lastOpenedDaysMission >= 1)
        {
            // New day: every progress counter the mission checks read starts again at zero. The
            // watch-ads bonus bow list is also emptied before its panel is shown.
            PlayerPrefs.SetInt("PlayMode2PlayerNTime", 0);
            PlayerPrefs.SetInt("PlayModeCampainNTime", 0);
            PlayerPrefs.SetInt("ShareGameNTime", 0);
            PlayerPrefs.SetInt("UseNHeal", 0);
            PlayerPrefs.SetInt("UseNShield", 0);
            PlayerPrefs.SetInt("WinAbsoluteNTime", 0);
            PlayerPrefs.SetInt("CountPassLevel", 0);
            PlayerPrefs.SetInt("WatchAds", 0);
            PlayerPrefs.SetInt("CountWatchAdsBonus", 0);
            PlayerPrefs.SetInt("IsWatchAdsVideo", 0);
            PlayerPrefs.SetInt("IsFreeRefresh", 0);

            PlayerPrefsX.SetIntArray("IDBowBonusWatAdsBonusPanel", new int[] { });
            UIManager.instance.ShowWatchAdsBonusPanel();
        }
        else
        {
            // Same day: OnStartRecompense is called only when the flag is 0 and level is above 1.
            // The flag is set to 1 either way, so this check does not call it again while the flag
            // stays 1.
            if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
            {
                UIManager.instance.OnStartRecompense();
            }
            PlayerPrefs.SetInt("IsReceiveRecompense", 1);
            // Restores the watch-ads bow list saved earlier that day instead of clearing it.
            UIManager.instance.idBowBonusWatAdsBonusPanel = PlayerPrefsX.GetIntArray("IDBowBonusWatAdsBonusPanel");
        }

        // Runs in both branches. After a reset it therefore reads the 0 just written.
        GameController.instance.countWatchAdsBonus = PlayerPrefs.GetInt("CountWatchAdsBonus");
    }

    /// <summary>
    /// Opens the board on the current day. The score bar is rebuilt first, then the current day's
    /// slots are checked, promoted when met, and shown.
    /// </summary>
    public void PressedBtnMissionMainPanel()
    {
        dailyMissionPanel.SetActive(true);

        LoadScoreReward();
        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekOffset = (curDay % 7 == 0 ? 1 : 0);
        // Both branches give the same index for counters 1 to 7. After that the week position is
        // used, so counter 10 loads index 2.
        if (curDay <= 7)
        {
            LoadDataMissionCurDay(curDay - 1);
        }
        else
        {
            LoadDataMissionCurDay(curDay % 7 + weekOffset * 7 - 1);
        }
    }

    public void PressedBackBtnDailyMissionPanel()
    {
        dailyMissionPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the weekly prize description only while the pointer is held down;
    /// OnPointerUpGiftMission7Day hides it on release.
    /// </summary>
    public void OnPointerDownGiftMission7Day()
    {
        infoGiftCompleteMission.SetActive(true);
    }
    public void OnPointerUpGiftMission7Day()
    {
        infoGiftCompleteMission.SetActive(false);
    }

    /// <summary>
    /// Claims one slot of the day last loaded into curMissionDay. The slot's state becomes 2 in the
    /// saved array, its score joins the reward total, its gold is shown in the effect panel, and
    /// the view returns home.
    /// </summary>
    public void PressedGetGoldMission(int mission)
    {
        btnGetGiftMission[mission].gameObject.SetActive(true);
        int[] completeDay = new int[6];
        // curMissionDay 0 to 5 maps to Day1 to Day6; 6 and any other value write Day7.
        switch (curMissionDay)
        {
            case 0:
                completeDay = PlayerPrefsX.GetIntArray("Day1");
                completeDay[mission] = 2;
                PlayerPrefsX.SetIntArray("Day1", completeDay);
                break;
            case 1:
                completeDay = PlayerPrefsX.GetIntArray("Day2");
                completeDay[mission] = 2;
                PlayerPrefsX.SetIntArray("Day2", completeDay);
                break;
            case 2:
                completeDay = PlayerPrefsX.GetIntArray("Day3");
                completeDay[mission] = 2;
                PlayerPrefsX.SetIntArray("Day3", completeDay);
                break;
            case 3:
                completeDay = PlayerPrefsX.GetIntArray("Day4");
                completeDay[mission] = 2;
                PlayerPrefsX.SetIntArray("Day4", completeDay);
                break;
            case 4:
                completeDay = PlayerPrefsX.GetIntArray("Day5");
                completeDay[mission] = 2;
                PlayerPrefsX.SetIntArray("Day5", completeDay);
                break;
            case 5:
                completeDay = PlayerPrefsX.GetIntArray("Day6");
                completeDay[mission] = 2;
                PlayerPrefsX.SetIntArray("Day6", completeDay);
                break;
            default:
                completeDay = PlayerPrefsX.GetIntArray("Day7");
                completeDay[mission] = 2;
                PlayerPrefsX.SetIntArray("Day7", completeDay);
                break;
        }

        // Captured before the addition so the animation can run from the old total to the new one.
        int oldScore = curScoreReward;

        int curDay = PlayerPrefs.GetInt("DayMission");
        // First week: score and gold come from the fixed mission for this day and slot.
        if (curDay <= 7)
        {
            // Example: a total of 300 and a slot worth 50 make curScoreReward 350.
            // SetAnimProgressReward then moves the bar from 0.3 to 0.35 after its delay.
            curScoreReward += scriptableObjectMission.dataMissions[curMissionDay].mission[mission].score;
            StartCoroutine(SetAnimProgressReward(curScoreReward, oldScore));
            UIManager.instance.goldAddEffectGoldGift.text = "+" + scriptableObjectMission.dataMissions[curMissionDay].mission[mission].gold;
        }
        else
        {
            // Later weeks: the stored variant for this slot on this day picks the entry in
            // weekMissions[mission]. A day outside 0 to 6 matches no case and leaves the variant
            // at 0.
            int content = 0;
            switch (curMissionDay + 1)
            {
                case 1:
                    content = PlayerPrefsX.GetIntArray("Day1Week")[mission];
                    break;
                case 2:
                    content = PlayerPrefsX.GetIntArray("Day2Week")[mission];
                    break;
                case 3:
                    content = PlayerPrefsX.GetIntArray("Day3Week")[mission];
                    break;
                case 4:
                    content = PlayerPrefsX.GetIntArray("Day4Week")[mission];
                    break;
                case 5:
                    content = PlayerPrefsX.GetIntArray("Day5Week")[mission];
                    break;
                case 6:
                    content = PlayerPrefsX.GetIntArray("Day6Week")[mission];
                    break;
                case 7:
                    content = PlayerPrefsX.GetIntArray("Day7Week")[mission];
                    break;
            }
            curScoreReward += scriptableObjectWeekMission.weekMissions[mission].contentWeekMissions[content].score;
            StartCoroutine(SetAnimProgressReward(curScoreReward, oldScore));
            UIManager.instance.goldAddEffectGoldGift.text = "+" + scriptableObjectWeekMission.weekMissions[mission].contentWeekMissions[content].gold;
        }

        // Only this day's badge is refreshed. It turns off when no slot of the day is left in
        // state 1.
        SetNotiImageGiftMission(curMissionDay);

        UIManager.instance.EffectGoldGiftPanel.SetActive(true);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        UIManager.instance.effectGoldGoldGift.Play();

        // After the claim the flow refreshes unlocked outfits and moves to the home screen.
        UIManager.instance.UpdateListOutfitUnlockeds();
        UIManager.instance.OnHome();
    }

    /// <summary>
    /// Displays any chosen day without changing saved states. Past or future days show plain text,
    /// and the current day shows progress against live counters. No slot is promoted to 1 here;
    /// LoadDataMissionCurDay does that. curMissionDay is set, so a following claim lands on this
    /// day.
    /// </summary>
    public void LoadDataMission(int day)
    {
        curMissionDay = day;
        int[] completeDay = new int[6];
        switch (day)
        {
            case 0:
                completeDay = PlayerPrefsX.GetIntArray("Day1");
                break;
            case 1:
                completeDay = PlayerPrefsX.GetIntArray("Day2");
                break;
            case 2:
                completeDay = PlayerPrefsX.GetIntArray("Day3");
                break;
            case 3:
                completeDay = PlayerPrefsX.GetIntArray("Day4");
                break;
            case 4:
                completeDay = PlayerPrefsX.GetIntArray("Day5");
                break;
            case 5:
                completeDay = PlayerPrefsX.GetIntArray("Day6");
                break;
            default:
                completeDay = PlayerPrefsX.GetIntArray("Day7");
                break;
        }

        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekOffset = (curDay % 7 == 0 ? 1 : 0);
        int index;
        string missionText;
        DailyMission missionType;

        if (curDay <= 7)
        {
            // First week, a day other than today: mission wording and reward only, with no
            // progress figure.
            if (day != (curDay - 1))
            {
                for (index = 0; index < completeDay.Length; index++)
                {
                    // The Language preference is used as an index into the mission's array of
                    // texts.
                    contentMission[index].text = scriptableObjectMission.dataMissions[day].mission[index].mission[PlayerPrefs.GetInt("Language")];
                    contentGoldMission[index].text = "" + scriptableObjectMission.dataMissions[day].mission[index].gold;

                    // The same three-state mapping as SetMissionState, written out inline.
                    switch (completeDay[index])
                    {
                        case 0:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(true);
                            unLockMission[index].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[index].gameObject.SetActive(false);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                    }
                }
            }
            else
            {
                // Today in the first week: each mission type appends its live count and target.
                // The figure is green when the saved state is above 0 and red otherwise.
                for (index = 0; index < completeDay.Length; index++)
                {
                    missionText = scriptableObjectMission.dataMissions[day].mission[index].mission[PlayerPrefs.GetInt("Language")];
                    contentGoldMission[index].text = "" + scriptableObjectMission.dataMissions[day].mission[index].gold;
                    missionType = scriptableObjectMission.dataMissions[day].mission[index].dailyMission;
                    switch (missionType)
                    {
                        case DailyMission.BuyVipPack:
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(0/1)</color>";
                            }
                            break;
                        case DailyMission.Earngold:
                            if (completeDay[index] > 0)
                            {
                                // Compares GameController.maxGold with countMission for display
                                // only. The slot keeps its saved state.
                                contentMission[index].text = missionText + "<color=green>(" + GameController.instance.maxGold + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + GameController.instance.maxGold + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.PlayMode2PlayerNTime:
                            int countPlayMode2PlayerNTime = PlayerPrefs.GetInt("PlayMode2PlayerNTime");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countPlayMode2PlayerNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countPlayMode2PlayerNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.PlayModeCampainNTime:
                            int countPlayModeCampainNTime = PlayerPrefs.GetInt("PlayModeCampainNTime");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countPlayModeCampainNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countPlayModeCampainNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.ReachLevel:
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + GameController.instance.level + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + GameController.instance.level + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.ShareGameNTime:
                            int countShareGameNTime = PlayerPrefs.GetInt("ShareGameNTime");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countShareGameNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countShareGameNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        // For this type countMission is a bow id, not an amount, so the figure is
                        // only 1/1 or 0/1.
                        case DailyMission.UnlockBow:
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(0/1)</color>";
                            }
                            break;
                        // Counts bowUnlockeds entries only, without the upgrade-level bonus that
                        // LoadDataMissionCurDay adds to the same count.
                        case DailyMission.UnlockNBow:
                            int countUnlockNBow = UIManager.instance.bowUnlockeds.Count;
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countUnlockNBow + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countUnlockNBow + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UnlockNOutfit:
                            int countUnlockNOutfit = UIManager.instance.outfitUnlockeds.Count;
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countUnlockNOutfit + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countUnlockNOutfit + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UnlockOutfit:
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(0/1)</color>";
                            }
                            break;
                        case DailyMission.UseNHeal:
                            int countUseNHeal = PlayerPrefs.GetInt("UseNHeal");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countUseNHeal + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countUseNHeal + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UseNShield:
                            int countUseNShield = PlayerPrefs.GetInt("UseNShield");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countUseNShield + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countUseNShield + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.WinAbsoluteNTime:
                            int countWinAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countWinAbsoluteNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countWinAbsoluteNTime + "/" + scriptableObjectMission.dataMissions[day].mission[index].countMission + ")</color>";
                            }
                            break;

                        // Counts slots 0 to 4 that are done or claimed. The count is built only
                        // while this slot is still 0, because a finished slot shows 5/5.
                        case DailyMission.CompleteAllMission:
                            int countDayComplete = 0;
                            if (completeDay[index] == 0)
                            {
                                for (int i = 0; i < completeDay.Length - 1; i++)
                                {
                                    if (completeDay[i] > 0)
                                    {
                                        countDayComplete++;
                                    }
                                }
                            }


                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(5/5)</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countDayComplete + "/" + 5 + ")</color>";
                            }
                            break;
                    }

                    switch (completeDay[index])
                    {
                        case 0:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(true);
                            unLockMission[index].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[index].gameObject.SetActive(false);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                    }
                }
            }
        }
        else
        {
            // Later weeks: CountMission holds the bow id drawn for each day's bow slot.
            int[] contentWeekMissions = new int[6];
            int[] countMission = PlayerPrefsX.GetIntArray("CountMission");
            // Not today: mission wording only. The bow name follows slot 1 and the day number
            // follows slot 5.
            if (day != (curDay % 7 + weekOffset * 7 - 1))
            {
                for (index = 0; index < completeDay.Length; index++)
                {
                    int content = 0;
                    // The day's variant array is reread for every slot. A day outside 0 to 6
                    // leaves it at the zeros it was created with.
                    switch (day)
                    {
                        case 0:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day1Week");
                            break;
                        case 1:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day2Week");
                            break;
                        case 2:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day3Week");
                            break;
                        case 3:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day4Week");
                            break;
                        case 4:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day5Week");
                            break;
                        case 5:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day6Week");
                            break;
                        case 6:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day7Week");
                            break;
                    }
                    content = contentWeekMissions[index];
                    // The slot index picks the pool and the stored variant picks the entry. The
                    // same slot can therefore hold a different mission on each day.
                    missionText = scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].mission[PlayerPrefs.GetInt("Language")];
                    switch (index)
                    {
                        case 1:
                            // countMission[day] is a bowUI index drawn by SetNewMission for slot
                            // 1.
                            contentMission[index].text = missionText + " " + UIManager.instance.bowUI[countMission[day]].nameBow + " bow";
                            break;
                        case 5:
                            contentMission[index].text = missionText + " " + (day + 1);
                            break;
                        default:
                            contentMission[index].text = missionText;
                            break;
                    }
                    contentGoldMission[index].text = "" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].gold;

                    switch (completeDay[index])
                    {
                        case 0:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(true);
                            unLockMission[index].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[index].gameObject.SetActive(false);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                    }
                }
            }
            else
            {
                // Today in a later week: live counters against the variant's target. The bow name
                // is added for the bow type and the day number for the all-missions type.
                for (index = 0; index < completeDay.Length; index++)
                {
                    int content = 0;
                    switch (day)
                    {
                        case 0:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day1Week");
                            break;
                        case 1:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day2Week");
                            break;
                        case 2:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day3Week");
                            break;
                        case 3:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day4Week");
                            break;
                        case 4:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day5Week");
                            break;
                        case 5:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day6Week");
                            break;
                        case 6:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day7Week");
                            break;
                    }
                    content = contentWeekMissions[index];
                    missionText = scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].mission[PlayerPrefs.GetInt("Language")];
                    contentGoldMission[index].text = "" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].gold;
                    missionType = scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].dailyMission;
                    switch (missionType)
                    {
                        // CountPassLevel, WatchAds and the heal, shield and win counters are
                        // zeroed by UpdateDateDataDailyMission on each new day, so these figures
                        // cover the current day only.
                        case DailyMission.PassNLevel:
                            int countPassLevel = PlayerPrefs.GetInt("CountPassLevel");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countPassLevel + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countPassLevel + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.WatchAdsNTimes:
                            int countWatchAdsNTimes = PlayerPrefs.GetInt("WatchAds");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countWatchAdsNTimes + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countWatchAdsNTimes + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UnlockBow:
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + " " + UIManager.instance.bowUI[countMission[day]].nameBow + " bow" + "<color=green>(1/1)</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + " " + UIManager.instance.bowUI[countMission[day]].nameBow + " bow" + "<color=red>(0/1)</color>";
                            }
                            break;
                        case DailyMission.UseNHeal:
                            int countUseNHeal = PlayerPrefs.GetInt("UseNHeal");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countUseNHeal + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countUseNHeal + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.UseNShield:
                            int countUseNShield = PlayerPrefs.GetInt("UseNShield");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countUseNShield + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countUseNShield + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.WinAbsoluteNTime:
                            int countWinAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + "<color=green>(" + countWinAbsoluteNTime + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + "<color=red>(" + countWinAbsoluteNTime + "/" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission + ")</color>";
                            }
                            break;
                        case DailyMission.CompleteAllMission:
                            int countDayComplete = 0;
                            if (completeDay[index] == 0)
                            {
                                for (int i = 0; i < completeDay.Length - 1; i++)
                                {
                                    if (completeDay[i] > 0)
                                    {
                                        countDayComplete++;
                                    }
                                }
                            }

                            if (completeDay[index] > 0)
                            {
                                contentMission[index].text = missionText + " " + (day + 1) + "<color=green>(5/5)</color>";
                            }
                            else
                            {
                                contentMission[index].text = missionText + " " + (day + 1) + "<color=red>(" + countDayComplete + "/" + 5 + ")</color>";
                            }
                            break;
                    }

                    switch (completeDay[index])
                    {
                        case 0:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(true);
                            unLockMission[index].SetActive(false);
                            break;
                        case 1:
                            btnGetGiftMission[index].gameObject.SetActive(false);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                        case 2:
                            btnGetGiftMission[index].gameObject.SetActive(true);
                            lockMission[index].SetActive(false);
                            unLockMission[index].SetActive(true);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the given day's six slots against live progress and promotes each open slot whose
    /// target is met from 0 to 1. It refreshes texts and widgets and saves the array only if
    /// something changed. It then sets the week bar and recomputes all seven badges, so they
    /// include the promotions just saved.
    /// </summary>
    public void LoadDataMissionCurDay(int day)
    {
        curMissionDay = day;
        int[] completeDay = new int[6];
        // Set when any slot moves to state 1, so the array is written back only when needed.
        bool isChanged = false;
        switch (day)
        {
            case 0:
                completeDay = PlayerPrefsX.GetIntArray("Day1");
                break;
            case 1:
                completeDay = PlayerPrefsX.GetIntArray("Day2");
                break;
            case 2:
                completeDay = PlayerPrefsX.GetIntArray("Day3");
                break;
            case 3:
                completeDay = PlayerPrefsX.GetIntArray("Day4");
                break;
            case 4:
                completeDay = PlayerPrefsX.GetIntArray("Day5");
                break;
            case 5:
                completeDay = PlayerPrefsX.GetIntArray("Day6");
                break;
            default:
                completeDay = PlayerPrefsX.GetIntArray("Day7");
                break;
        }

        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekOffset = (curDay % 7 == 0 ? 1 : 0);
        string missionText;
        DailyMission missionType;

        if (curDay <= 7)
        {
            for (int index = 0; index < completeDay.Length; index++)
            {
                missionText = scriptableObjectMission.dataMissions[day].mission[index].mission[PlayerPrefs.GetInt("Language")];
                contentGoldMission[index].text = "" + scriptableObjectMission.dataMissions[day].mission[index].gold;
                // For counted missions countMission is the amount to reach; for the unlock-one
                // missions it is an id looked up in the unlocked lists.
                int target = scriptableObjectMission.dataMissions[day].mission[index].countMission;
                missionType = scriptableObjectMission.dataMissions[day].mission[index].dailyMission;
                switch (missionType)
                {
                    case DailyMission.BuyVipPack:
                        // A slot only moves from 0 to 1 here. Slots already at 1 or 2 keep their
                        // state, so a counter reset on a new day does not reopen a finished or
                        // claimed slot.
                        if (completeDay[index] == 0 && PlayerPrefs.GetInt("IsVipAccess") == 1)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, completeDay[index] > 0 ? "1/1" : "0/1");
                        break;
                    case DailyMission.Earngold:
                        if (completeDay[index] == 0 && GameController.instance.maxGold >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, GameController.instance.maxGold + "/" + target);
                        break;
                    case DailyMission.PlayMode2PlayerNTime:
                        int countPlayMode2PlayerNTime = PlayerPrefs.GetInt("PlayMode2PlayerNTime");
                        if (completeDay[index] == 0 && countPlayMode2PlayerNTime >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countPlayMode2PlayerNTime + "/" + target);
                        break;
                    case DailyMission.PlayModeCampainNTime:
                        int countPlayModeCampainNTime = PlayerPrefs.GetInt("PlayModeCampainNTime");
                        if (completeDay[index] == 0 && countPlayModeCampainNTime >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countPlayModeCampainNTime + "/" + target);
                        break;
                    case DailyMission.ReachLevel:
                        if (completeDay[index] == 0 && GameController.instance.level >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, GameController.instance.level + "/" + target);
                        break;
                    case DailyMission.ShareGameNTime:
                        int countShareGameNTime = PlayerPrefs.GetInt("ShareGameNTime");
                        if (completeDay[index] == 0 && countShareGameNTime >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countShareGameNTime + "/" + target);
                        break;
                    case DailyMission.UnlockBow:
                        // Met when the required bow id is among the unlocked entries.
                        if (completeDay[index] == 0 && UIManager.instance.bowUnlockeds.Contains(target))
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, completeDay[index] > 0 ? "1/1" : "0/1");
                        break;
                    case DailyMission.UnlockNBow:
                        // Adds three per upgrade level for each bowLevel entry from 1 to 6; other
                        // levels add nothing. Example: 4 unlocked entries and levels 2, 0 and 7
                        // give 4 + 6 = 10.
                        int countUnlockNBow = UIManager.instance.bowUnlockeds.Count;
                        for (int i = 0; i < UpgradeManager.instance.bowLevel.Length; i++)
                        {
                            int bowLevel = UpgradeManager.instance.bowLevel[i];
                            if (bowLevel >= 1 && bowLevel <= 6)
                            {
                                countUnlockNBow += bowLevel * 3;
                            }
                        }
                        if (completeDay[index] == 0 && countUnlockNBow >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countUnlockNBow + "/" + target);
                        break;
                    case DailyMission.UnlockNOutfit:
                        int countUnlockNOutfit = UIManager.instance.outfitUnlockeds.Count;
                        if (completeDay[index] == 0 && countUnlockNOutfit >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countUnlockNOutfit + "/" + target);
                        break;
                    case DailyMission.UnlockOutfit:
                        // Met when the required outfit id is among the unlocked outfit entries.
                        if (completeDay[index] == 0 && UIManager.instance.outfitUnlockeds.Contains(target))
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, completeDay[index] > 0 ? "1/1" : "0/1");
                        break;
                    case DailyMission.UseNHeal:
                        int countUseNHeal = PlayerPrefs.GetInt("UseNHeal");
                        if (completeDay[index] == 0 && countUseNHeal >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countUseNHeal + "/" + target);
                        break;
                    case DailyMission.UseNShield:
                        int countUseNShield = PlayerPrefs.GetInt("UseNShield");
                        if (completeDay[index] == 0 && countUseNShield >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countUseNShield + "/" + target);
                        break;
                    case DailyMission.WinAbsoluteNTime:
                        int countWinAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                        if (completeDay[index] == 0 && countWinAbsoluteNTime >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countWinAbsoluteNTime + "/" + target);
                        break;
                    case DailyMission.CompleteAllMission:
                        // Counts done or claimed slots 0 to 4. The loop runs in slot order, so
                        // slots promoted earlier in this pass already count when this type sits at
                        // slot 5.
                        int countDayComplete = 0;
                        if (completeDay[index] == 0)
                        {
                            for (int i = 0; i < completeDay.Length - 1; i++)
                            {
                                if (completeDay[i] > 0)
                                {
                                    countDayComplete++;
                                }
                            }
                            if (countDayComplete == 5)
                            {
                                // Writes slot 5 directly rather than index. The state therefore
                                // lands in the last slot, whatever index this mission sits at.
                                completeDay[5] = 1;
                                isChanged = true;
                            }
                        }
                        // The figure reads 5/5 once done, otherwise how many of slots 0 to 4 are
                        // finished, such as 3/5.
                        SetContentMissionText(index, missionText, completeDay[index] > 0, completeDay[index] > 0 ? "5/5" : countDayComplete + "/" + 5);
                        break;
                }

                // Applied after the check, so a slot promoted in this pass shows its state 1
                // widgets at once.
                SetMissionState(index, completeDay[index]);
            }
        }
        else
        {
            // Later weeks: each slot's mission comes from its variant for this day. The bow
            // mission checks the bow id stored in CountMission for the day.
            int[] contentWeekMissions = new int[6];
            int[] countMission = PlayerPrefsX.GetIntArray("CountMission");
            for (int index = 0; index < completeDay.Length; index++)
            {
                switch (day)
                {
                    case 0:
                        contentWeekMissions = PlayerPrefsX.GetIntArray("Day1Week");
                        break;
                    case 1:
                        contentWeekMissions = PlayerPrefsX.GetIntArray("Day2Week");
                        break;
                    case 2:
                        contentWeekMissions = PlayerPrefsX.GetIntArray("Day3Week");
                        break;
                    case 3:
                        contentWeekMissions = PlayerPrefsX.GetIntArray("Day4Week");
                        break;
                    case 4:
                        contentWeekMissions = PlayerPrefsX.GetIntArray("Day5Week");
                        break;
                    case 5:
                        contentWeekMissions = PlayerPrefsX.GetIntArray("Day6Week");
                        break;
                    case 6:
                        contentWeekMissions = PlayerPrefsX.GetIntArray("Day7Week");
                        break;
                }
                // The variant index chosen by SetNewMission for this slot on this day.
                int content = contentWeekMissions[index];
                missionText = scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].mission[PlayerPrefs.GetInt("Language")];
                contentGoldMission[index].text = "" + scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].gold;
                int target = scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].countMission;
                missionType = scriptableObjectWeekMission.weekMissions[index].contentWeekMissions[content].dailyMission;
                switch (missionType)
                {
                    case DailyMission.PassNLevel:
                        int countPassLevel = PlayerPrefs.GetInt("CountPassLevel");
                        if (completeDay[index] == 0 && countPassLevel >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countPassLevel + "/" + target);
                        break;
                    case DailyMission.WatchAdsNTimes:
                        int countWatchAdsNTimes = PlayerPrefs.GetInt("WatchAds");
                        if (completeDay[index] == 0 && countWatchAdsNTimes >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countWatchAdsNTimes + "/" + target);
                        break;
                    case DailyMission.UnlockBow:
                        // Met when CountMission's bow id for this day is unlocked. The variant's
                        // own countMission is not used for this type.
                        if (completeDay[index] == 0 && UIManager.instance.bowUnlockeds.Contains(countMission[day]))
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText + " " + UIManager.instance.bowUI[countMission[day]].nameBow + " bow", completeDay[index] > 0, completeDay[index] > 0 ? "1/1" : "0/1");
                        break;
                    case DailyMission.UseNHeal:
                        int countUseNHeal = PlayerPrefs.GetInt("UseNHeal");
                        if (completeDay[index] == 0 && countUseNHeal >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countUseNHeal + "/" + target);
                        break;
                    case DailyMission.UseNShield:
                        int countUseNShield = PlayerPrefs.GetInt("UseNShield");
                        if (completeDay[index] == 0 && countUseNShield >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countUseNShield + "/" + target);
                        break;
                    case DailyMission.WinAbsoluteNTime:
                        int countWinAbsoluteNTime = PlayerPrefs.GetInt("WinAbsoluteNTime");
                        if (completeDay[index] == 0 && countWinAbsoluteNTime >= target)
                        {
                            completeDay[index] = 1;
                            isChanged = true;
                        }
                        SetContentMissionText(index, missionText, completeDay[index] > 0, countWinAbsoluteNTime + "/" + target);
                        break;
                    case DailyMission.CompleteAllMission:
                        int countDayComplete = 0;
                        if (completeDay[index] == 0)
                        {
                            for (int i = 0; i < completeDay.Length - 1; i++)
                            {
                                if (completeDay[i] > 0)
                                {
                                    countDayComplete++;
                                }
                            }
                            // Same five-of-five rule as the first week, again writing the last
                            // slot.
                            if (countDayComplete == 5)
                            {
                                completeDay[5] = 1;
                                isChanged = true;
                            }
                        }
                        // The day number is placed between the mission wording and the progress
                        // figure.
                        SetContentMissionText(index, missionText + " " + (day + 1), completeDay[index] > 0, completeDay[index] > 0 ? "5/5" : countDayComplete + "/" + 5);
                        break;
                }

                SetMissionState(index, completeDay[index]);
            }
        }

        // Writes back to the same key the array was read from. Day 6 and any other value go to
        // Day7.
        if (isChanged)
        {
            switch (day)
            {
                case 0:
                    PlayerPrefsX.SetIntArray("Day1", completeDay);
                    break;
                case 1:
                    PlayerPrefsX.SetIntArray("Day2", completeDay);
                    break;
                case 2:
                    PlayerPrefsX.SetIntArray("Day3", completeDay);
                    break;
                case 3:
                    PlayerPrefsX.SetIntArray("Day4", completeDay);
                    break;
                case 4:
                    PlayerPrefsX.SetIntArray("Day5", completeDay);
                    break;
                case 5:
                    PlayerPrefsX.SetIntArray("Day6", completeDay);
                    break;
                default:
                    PlayerPrefsX.SetIntArray("Day7", completeDay);
                    break;
            }
        }

        // Example: counter 10 is position 3, giving (3 - 1) / 6 ≈ 0.33. Position 1 shows empty and
        // position 7 full.
        progressDay.fillAmount = ((float)(curDay % 7 + weekOffset * 7) - 1) / 6f;

        // Every day's badge is recomputed from storage after the save above, not only the loaded
        // day's.
        for (int i = 0; i < 7; i++)
        {
            SetNotiImageGiftMission(i);
        }
    }

    /// <summary>
    /// Appends the progress in rich-text colour, green when done and red otherwise. A wording X
    /// with 1/3 becomes X&lt;color=red&gt;(1/3)&lt;/color&gt;.
    /// </summary>
    void SetContentMissionText(int index, string missionText, bool isComplete, string progress)
    {
        if (isComplete)
        {
            contentMission[index].text = missionText + "<color=green>(" + progress + ")</color>";
        }
        else
        {
            contentMission[index].text = missionText + "<color=red>(" + progress + ")</color>";
        }
    }

    /// <summary>
    /// Maps a saved state to the slot widgets. 0 shows the lock and the button, 1 shows unlock and
    /// hides the button, 2 shows unlock and the button. Any other value leaves the widgets as they
    /// were.
    /// </summary>
    void SetMissionState(int index, int state)
    {
        switch (state)
        {
            case 0:
                btnGetGiftMission[index].gameObject.SetActive(true);
                lockMission[index].SetActive(true);
                unLockMission[index].SetActive(false);
                break;
            case 1:
                btnGetGiftMission[index].gameObject.SetActive(false);
                lockMission[index].SetActive(false);
                unLockMission[index].SetActive(true);
                break;
            case 2:
                btnGetGiftMission[index].gameObject.SetActive(true);
                lockMission[index].SetActive(false);
                unLockMission[index].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Shows the day's badge as soon as a slot in state 1 is found. Otherwise all six tests take
    /// the else branch, the count reaches 6 and the badge is hidden. Example: states 2, 2, 1, 0, 0,
    /// 0 show it at slot 2, and 2, 0, 0, 0, 0, 0 hide it. The stored array needs at least six
    /// entries.
    /// </summary>
    public void SetNotiImageGiftMission(int day)
    {
        int[] completeDay = new int[6];
        // Day 0 to 5 reads Day1 to Day6; any other value reads Day7.
        switch (day)
        {
            case 0:
                completeDay = PlayerPrefsX.GetIntArray("Day1");
                break;
            case 1:
                completeDay = PlayerPrefsX.GetIntArray("Day2");
                break;
            case 2:
                completeDay = PlayerPrefsX.GetIntArray("Day3");
                break;
            case 3:
                completeDay = PlayerPrefsX.GetIntArray("Day4");
                break;
            case 4:
                completeDay = PlayerPrefsX.GetIntArray("Day5");
                break;
            case 5:
                completeDay = PlayerPrefsX.GetIntArray("Day6");
                break;
            default:
                completeDay = PlayerPrefsX.GetIntArray("Day7");
                break;
        }

        int countDayComplete = 0;
        for (int mission = 0; mission < 6; mission++)
        {
            if (completeDay[mission] == 1)
            {
                notiGiftMission[day].SetActive(true);
                return;
            }
            else
            {
                countDayComplete++;
            }
        }

        if (countDayComplete == 6)
        {
            notiGiftMission[day].SetActive(false);
        }
    }

    /// <summary>
    /// The badge turns on at the first slot found in state 1 on any day. For the current day, open
    /// slots are also tested against live progress first. Those results stay in the local array and
    /// are not saved, so the board still relies on LoadDataMissionCurDay to store them. With no hit
    /// the badge turns off.
    /// </summary>
    public void UpdateMissionIconOnHome() // Kiểm tra nếu có mission hoàn thành thì set active noti trên icon mission
    {
        int curDay = PlayerPrefs.GetInt("DayMission");
        int weekOffset = (curDay % 7 == 0 ? 1 : 0);

        int dayIndex;
        int[] completeDay;
        int missionIndex;
        DailyMission missionType;

        if (curDay <= 7)
        {
            for (dayIndex = 0; dayIndex < 7; dayIndex++) // Lặp 7 ngày
            {
                completeDay = new int[6];
                switch (dayIndex)
                {
                    case 0:
                        completeDay = PlayerPrefsX.GetIntArray("Day1");
                        break;
                    case 1:
                        completeDay = PlayerPrefsX.GetIntArray("Day2");
                        break;
                    case 2:
                        completeDay = PlayerPrefsX.GetIntArray("Day3");
                        break;
                    case 3:
                        completeDay = PlayerPrefsX.GetIntArray("Day4");
                        break;
                    case 4:
                        completeDay = PlayerPrefsX.GetIntArray("Day5");
                        break;
                    case 5:
                        completeDay = PlayerPrefsX.GetIntArray("Day6");
                        break;
                    default:
                        completeDay = PlayerPrefsX.GetIntArray("Day7");
                        break;
                }


                // Only today's open slots are evaluated. Other days count only slots already saved
                // as 1.
                if (dayIndex == (curDay - 1))
                {
                    for (missionIndex = 0; missionIndex < completeDay.Length; missionIndex++) // lặp 6 nhiệm vụ ngày hiện tại
                    {
                        if (completeDay[missionIndex] == 0)
                        {
                            missionType = scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].dailyMission;
                            switch (missionType)
                            {
                                case DailyMission.BuyVipPack:
                                    if (PlayerPrefs.GetInt("IsVipAccess") == 1)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.Earngold:
                                    if (GameController.instance.maxGold >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.PlayMode2PlayerNTime:
                                    if (PlayerPrefs.GetInt("PlayMode2PlayerNTime") >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.PlayModeCampainNTime:
                                    if (PlayerPrefs.GetInt("PlayModeCampainNTime") >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.ReachLevel:
                                    if (GameController.instance.level >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.ShareGameNTime:
                                    if (PlayerPrefs.GetInt("ShareGameNTime") >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.UnlockBow:
                                    // Linear search with the same outcome as Contains: met when
                                    // the required bow id is unlocked.
                                    for (int i = 0; i < UIManager.instance.bowUnlockeds.Count; i++)
                                    {
                                        if (UIManager.instance.bowUnlockeds[i] == scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                        {
                                            completeDay[missionIndex] = 1;
                                            break;
                                        }
                                    }
                                    break;
                                case DailyMission.UnlockNBow:
                            int countUnlockNBow = UIManager.instance.bowUnlockeds.Count;
                            for (int i = 0; i < UpgradeManager.instance.bowLevel.Length; i++)
                            {
                                // Adds level × 3 for levels 1 to 6, the same rule
                                // LoadDataMissionCurDay uses, so both give the same count.
                                switch (UpgradeManager.instance.bowLevel[i])
                                {
                                    case 1: countUnlockNBow += 3;
                                        break;
                                    case 2: countUnlockNBow += 6;
                                        break;
                                    case 3: countUnlockNBow += 9;
                                        break;
                                    case 4: countUnlockNBow += 12;
                                        break;
                                    case 5: countUnlockNBow += 15;
                                        break;
                                    case 6: countUnlockNBow += 18;
                                        break;
                                }
                            }
                            if (countUnlockNBow >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.UnlockNOutfit:
                            if (UIManager.instance.outfitUnlockeds.Count >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.UnlockOutfit:
                                    // Met when the required outfit id appears in the unlocked
                                    // outfit list.
                                    for (int i = 0; i < UIManager.instance.outfitUnlockeds.Count; i++)
                                    {
                                        if (UIManager.instance.outfitUnlockeds[i] == scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                        {
                                            completeDay[missionIndex] = 1;
                                            break;
                                        }
                                    }
                                    break;
                                case DailyMission.UseNHeal:
                                    if (PlayerPrefs.GetInt("UseNHeal") >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.UseNShield:
                                    if (PlayerPrefs.GetInt("UseNShield") >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.WinAbsoluteNTime:
                                    if (PlayerPrefs.GetInt("WinAbsoluteNTime") >= scriptableObjectMission.dataMissions[dayIndex].mission[missionIndex].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                // Counts slots 0 to 4 already at 1 or 2, including any marked
                                // earlier in this pass. The result goes to slot 5, which the test
                                // below reads when this mission sits in slot 5.
                                case DailyMission.CompleteAllMission:
                                    int countDayComplete = 0;

                                    for (int i = 0; i < completeDay.Length - 1; i++)
                                    {
                                        if (completeDay[i] > 0)
                                        {
                                            countDayComplete++;
                                        }
                                    }

                                    if (countDayComplete == 5)
                                    {
                                        completeDay[5] = 1;
                                    }

                                    break;
                            }
                        }

                        // A slot at 1, freshly marked or loaded from storage, turns the badge on
                        // and ends the whole scan.
                        if (completeDay[missionIndex] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
                else
                {
                    for (missionIndex = 0; missionIndex < completeDay.Length; missionIndex++)
                    {
                        if (completeDay[missionIndex] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            for (dayIndex = 0; dayIndex < 7; dayIndex++) // Lặp 7 ngày
            {
                completeDay = new int[6];
                switch (dayIndex)
                {
                    case 0:
                        completeDay = PlayerPrefsX.GetIntArray("Day1");
                        break;
                    case 1:
                        completeDay = PlayerPrefsX.GetIntArray("Day2");
                        break;
                    case 2:
                        completeDay = PlayerPrefsX.GetIntArray("Day3");
                        break;
                    case 3:
                        completeDay = PlayerPrefsX.GetIntArray("Day4");
                        break;
                    case 4:
                        completeDay = PlayerPrefsX.GetIntArray("Day5");
                        break;
                    case 5:
                        completeDay = PlayerPrefsX.GetIntArray("Day6");
                        break;
                    default:
                        completeDay = PlayerPrefsX.GetIntArray("Day7");
                        break;
                }

                // Bow ids per day, read only by the weekly bow mission of today.
                int[] countMission = PlayerPrefsX.GetIntArray("CountMission");

                // Same week-position rule as elsewhere: counter 14 is position 7, so day index 6
                // is today.
                if (dayIndex == (curDay % 7 + weekOffset * 7 - 1))
                {
                    int contentDayWeek = 0;
                    int[] contentWeekMissions = new int[6];
                    switch (dayIndex)
                    {
                        case 0:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day1Week");
                            break;
                        case 1:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day2Week");
                            break;
                        case 2:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day3Week");
                            break;
                        case 3:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day4Week");
                            break;
                        case 4:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day5Week");
                            break;
                        case 5:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day6Week");
                            break;
                        case 6:
                            contentWeekMissions = PlayerPrefsX.GetIntArray("Day7Week");
                            break;
                    }
                    for (missionIndex = 0; missionIndex < completeDay.Length; missionIndex++) // lặp 6 nhiệm vụ ngày hiện tại
                    {
                        // The stored variant picks which mission of slot missionIndex applies
                        // today.
                        contentDayWeek = contentWeekMissions[missionIndex];
                        if (completeDay[missionIndex] == 0)
                        {
                            missionType = scriptableObjectWeekMission.weekMissions[missionIndex].contentWeekMissions[contentDayWeek].dailyMission;
                            switch (missionType)
                            {
                                case DailyMission.PassNLevel:
                                    if (PlayerPrefs.GetInt("CountPassLevel") >= scriptableObjectWeekMission.weekMissions[missionIndex].contentWeekMissions[contentDayWeek].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.WatchAdsNTimes:
                                    if (PlayerPrefs.GetInt("WatchAds") >= scriptableObjectWeekMission.weekMissions[missionIndex].contentWeekMissions[contentDayWeek].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.UnlockBow:
                                    for (int i = 0; i < UIManager.instance.bowUnlockeds.Count; i++)
                                    {
                                        if (UIManager.instance.bowUnlockeds[i] == countMission[dayIndex])
                                        {
                                            completeDay[missionIndex] = 1;
                                            break;
                                        }
                                    }
                                    break;
                                case DailyMission.UseNHeal:
                                    if (PlayerPrefs.GetInt("UseNHeal") >= scriptableObjectWeekMission.weekMissions[missionIndex].contentWeekMissions[contentDayWeek].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.UseNShield:
                                    if (PlayerPrefs.GetInt("UseNShield") >= scriptableObjectWeekMission.weekMissions[missionIndex].contentWeekMissions[contentDayWeek].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.WinAbsoluteNTime:
                                    if (PlayerPrefs.GetInt("WinAbsoluteNTime") >= scriptableObjectWeekMission.weekMissions[missionIndex].contentWeekMissions[contentDayWeek].countMission)
                                    {
                                        completeDay[missionIndex] = 1;
                                    }
                                    break;
                                case DailyMission.CompleteAllMission:
                                    int countDayComplete = 0;

                                    for (int i = 0; i < completeDay.Length - 1; i++)
                                    {
                                        if (completeDay[i] > 0)
                                        {
                                            countDayComplete++;
                                        }
                                    }

                                    if (countDayComplete == 5)
                                    {
                                        completeDay[5] = 1;
                                    }

                                    break;
                            }
                        }

                        if (completeDay[missionIndex] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
                else
                {
                    for (missionIndex = 0; missionIndex < completeDay.Length; missionIndex++)
                    {
                        if (completeDay[missionIndex] == 1)
                        {
                            haveGiftMission.SetActive(true);
                            return;
                        }
                    }
                }
            }
        }

        // Reached only when no day has a slot at 1.
        haveGiftMission.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the reward total from storage. Each slot in state 2 on each of the seven days adds
    /// its score, from the fixed missions in the first week or from that day's variant afterwards.
    /// The total sets the bar, the text and curScoreReward. The reward button unlocks at 1000
    /// points unless IsRewarded is set.
    /// </summary>
    public void LoadScoreReward()
    {
        int score = 0;
        int curDay = PlayerPrefs.GetInt("DayMission");
        int[] completeDay = PlayerPrefsX.GetIntArray("Day1");
        // The weekly variant arrays are indexed only when the counter is past 7, so their content
        // does not matter in the first week.
        int[] contentWeekMissions = PlayerPrefsX.GetIntArray("Day1Week");
        int contentDayWeek = 0;
        for (int i = 0; i < completeDay.Length; i++)
        {
            // Only claimed slots (state 2) count. Done but unclaimed slots add nothing until
            // PressedGetGoldMission claims them.
            if (completeDay[i] > 1)
            {
                if (curDay <= 7)
                {
                    score += scriptableObjectMission.dataMissions[0].mission[i].score;
                }
                else
                {
                    contentDayWeek = contentWeekMissions[i];
                    score += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[contentDayWeek].score;
                }
            }
        }

        completeDay = PlayerPrefsX.GetIntArray("Day2");
        contentWeekMissions = PlayerPrefsX.GetIntArray("Day2Week");
        for (int i = 0; i < completeDay.Length; i++)
        {
            if (completeDay[i] > 1)
            {
                if (curDay <= 7)
                {
                    score += scriptableObjectMission.dataMissions[1].mission[i].score;
                }
                else
                {
                    contentDayWeek = contentWeekMissions[i];
                    score += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[contentDayWeek].score;
                }
            }
        }

        completeDay = PlayerPrefsX.GetIntArray("Day3");
        contentWeekMissions = PlayerPrefsX.GetIntArray("Day3Week");
        for (int i = 0; i < completeDay.Length; i++)
        {
            if (completeDay[i] > 1)
            {
                if (curDay <= 7)
                {
                    score += scriptableObjectMission.dataMissions[2].mission[i].score;
                }
                else
                {
                    contentDayWeek = contentWeekMissions[i];
                    score += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[contentDayWeek].score;
                }
            }
        }

        completeDay = PlayerPrefsX.GetIntArray("Day4");
        contentWeekMissions = PlayerPrefsX.GetIntArray("Day4Week");
        for (int i = 0; i < completeDay.Length; i++)
        {
            if (completeDay[i] > 1)
            {
                if (curDay <= 7)
                {
                    score += scriptableObjectMission.dataMissions[3].mission[i].score;
                }
                else
                {
                    contentDayWeek = contentWeekMissions[i];
                    score += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[contentDayWeek].score;
                }
            }
        }

        completeDay = PlayerPrefsX.GetIntArray("Day5");
        contentWeekMissions = PlayerPrefsX.GetIntArray("Day5Week");
        for (int i = 0; i < completeDay.Length; i++)
        {
            if (completeDay[i] > 1)
            {
                if (curDay <= 7)
                {
                    score += scriptableObjectMission.dataMissions[4].mission[i].score;
                }
                else
                {
                    contentDayWeek = contentWeekMissions[i];
                    score += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[contentDayWeek].score;
                }
            }
        }

        completeDay = PlayerPrefsX.GetIntArray("Day6");
        contentWeekMissions = PlayerPrefsX.GetIntArray("Day6Week");
        for (int i = 0; i < completeDay.Length; i++)
        {
            if (completeDay[i] > 1)
            {
                if (curDay <= 7)
                {
                    score += scriptableObjectMission.dataMissions[5].mission[i].score;
                }
                else
                {
                    contentDayWeek = contentWeekMissions[i];
                    score += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[contentDayWeek].score;
                }
            }
        }

        completeDay = PlayerPrefsX.GetIntArray("Day7");
        contentWeekMissions = PlayerPrefsX.GetIntArray("Day7Week");
        for (int i = 0; i < completeDay.Length; i++)
        {
            if (completeDay[i] > 1)
            {
                if (curDay <= 7)
                {
                    score += scriptableObjectMission.dataMissions[6].mission[i].score;
                }
                else
                {
                    contentDayWeek = contentWeekMissions[i];
                    score += scriptableObjectWeekMission.weekMissions[i].contentWeekMissions[contentDayWeek].score;
                }
            }
        }

        // Example: claimed scores of 200, 150 and 300 give 650, shown as 650/1000 with the bar at
        // 0.65. A total above 1000 is shown as it is.
        progressRewardTxt.text = score + "/1000";
        curScoreReward = score;
        progressReward.fillAmount = score / 1000f;

        // IsRewarded keeps the button locked after the prize is taken. Otherwise 1000 points or
        // more unlock it, start the looping in-time animation and set CanReward.
        if (PlayerPrefs.GetInt("IsRewarded") == 0)
        {
            if (curScoreReward >= 1000)
            {
                rewardBtn.color = Color.white;
                rewardBtn.raycastTarget = true;
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "in-time", true);
                PlayerPrefs.SetInt("CanReward", 1);
            }
            else
            {
                // Locked look: lockGift's colour at half opacity, with raycasts off so the image
                // no longer receives taps.
                rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
                rewardBtn.raycastTarget = false;
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
            }
        }
        else
        {
            rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
            skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
            rewardBtn.raycastTarget = false;
        }
    }

    /// <summary>
    /// Animates the bar and text from prevProgress to curProgress in ten steps 0.02 s apart, after
    /// a 2 s delay. It then sets the reward button the same way LoadScoreReward does, reading the
    /// field curScoreReward rather than the argument.
    /// </summary>
    public IEnumerator SetAnimProgressReward(int curProgress, int prevProgress)
    {
        yield return new WaitForSeconds(2f);

        progressReward.fillAmount = prevProgress / 1000f;
        // startProgress keeps the first value, so each step is a tenth of the whole gain rather
        // than of what remains.
        int startProgress = prevProgress;
        progressRewardTxt.text = startProgress + "/1000";
        int count = 10, i = 0;
        for (; i < count; i++)
        {
            // Integer step, clamped so the text never passes curProgress. Example: 300 to 350
            // steps by 5 through 305, 310 and so on up to 350.
            prevProgress = prevProgress + (curProgress - startProgress) / count <= curProgress ? prevProgress + (curProgress - startProgress) / count : curProgress;
            progressRewardTxt.text = prevProgress + "/1000";
            // The bar adds a tenth of the gain per step as a float unless the test finds it would
            // overshoot, in which case it snaps to the target. From 0.30 to 0.35 it rises by 0.005
            // each time.
            if (progressReward.fillAmount + ((float)curProgress - (float)prevProgress) / 1000f / count > (curProgress / 1000f))
            {
                progressReward.fillAmount = curProgress / 1000f;
            }
            else
            {
                progressReward.fillAmount += ((float)curProgress - (float)startProgress) / 1000f / count;
            }
            yield return new WaitForSeconds(.02f);
        }

        if (PlayerPrefs.GetInt("IsRewarded") == 0)
        {
            if (curScoreReward >= 1000)
            {
                rewardBtn.color = Color.white;
                rewardBtn.raycastTarget = true;
                PlayerPrefs.SetInt("CanReward", 1);
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "in-time", true);
            }
            else
            {
                rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
                rewardBtn.raycastTarget = false;
                skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
            }
        }
        else
        {
            rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
            rewardBtn.raycastTarget = false;
            skeletonGraphicDailyMissionPanel.AnimationState.SetAnimation(0, "idle", true);
        }
    }

    /// <summary>
    /// Swaps the mission panel for the prize panel and plays its opening animation once, with
    /// looping off.
    /// </summary>
    public void PressedRewardButton()
    {
        GetGiftDailyMissionPanel.SetActive(true);
        skeletonGraphicGetGiftPanel.AnimationState.SetAnimation(0, "in-time", false);
        dailyMissionPanel.SetActive(false);
    }

    /// <summary>
    /// Grants the weekly prize: 15 heals and 15 shields saved at once, and a 5000-coin effect. Bow
    /// 34 is set as current and added three times. IsRewarded then keeps the button locked until
    /// SetNewMission clears it at the next week.
    /// </summary>
    public void PressedClaimGiftDailyMission()
    {
        GameController.instance.heal += 15;
        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
        GameController.instance.shield += 15;
        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
        StartCoroutine(UIManager.instance.EffectCoinMoneyPanel(5000, true));

        GameController.instance.currentBow = 34;
        PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
        // With this set to 1, LoadScoreReward and SetAnimProgressReward show the button locked
        // whatever the score.
        PlayerPrefs.SetInt("IsRewarded", 1);

        
        for (int i = 0; i < 3; i++)
        {
            // Each Add appends an entry, so bowUnlockeds.Count, which the UnlockNBow checks read,
            // grows by three. bowPiece[34] also rises by three.
            UIManager.instance.bowUnlockeds.Add(34);
            UpgradeManager.instance.bowPiece[34]++;
        }
        // Persists the whole list, including the three new entries.
        PlayerPrefsX.SetIntArray("BowUnlocked", UIManager.instance.bowUnlockeds.ToArray());

        rewardBtn.color = new Color(lockGift.r, lockGift.g, lockGift.b, 0.5f);
        rewardBtn.raycastTarget = false;
        GetGiftDailyMissionPanel.SetActive(false);
    }

    /// <summary>
    /// Starts a new mission week. Both reward flags and all seven days' states are cleared. For
    /// each day a random variant is drawn for each of the six slots and saved to Day1Week to
    /// Day7Week, and one bow id per day goes to CountMission.
    /// </summary>
    public void SetNewMission()
    {
        Debug.Log("Set New Mission");
        PlayerPrefs.SetInt("IsRewarded", 0);
        PlayerPrefs.SetInt("IsRewarded300Point", 0);
        int[] emptyDay = new int[6];
        PlayerPrefsX.SetIntArray("Day1", emptyDay);
        PlayerPrefsX.SetIntArray("Day2", emptyDay);
        PlayerPrefsX.SetIntArray("Day3", emptyDay);
        PlayerPrefsX.SetIntArray("Day4", emptyDay);
        PlayerPrefsX.SetIntArray("Day5", emptyDay);
        PlayerPrefsX.SetIntArray("Day6", emptyDay);
        PlayerPrefsX.SetIntArray("Day7", emptyDay);

        int[] countMission = new int[7];
        int[] content = new int[6];

        // Bow id pools picked by slot 1's variant: 1 to 5, 6 to 11, 12 to 17, 18 to 23 and 24 to
        // 29.
        List<int> bowShootArrow = new List<int>();
        for (int i = 1; i < 6; i++)
        {
            bowShootArrow.Add(i);
        }
        List<int> bowMineral = new List<int>();
        for (int i = 6; i < 12; i++)
        {
            bowMineral.Add(i);
        }
        List<int> bowLaser = new List<int>();
        for (int i = 12; i < 18; i++)
        {
            bowLaser.Add(i);
        }
        List<int> bowNeutron = new List<int>();
        for (int i = 18; i < 24; i++)
        {
            bowNeutron.Add(i);
        }
        List<int> bowRocket = new List<int>();
        for (int i = 24; i < 30; i++)
        {
            bowRocket.Add(i);
        }

        for (int day = 0; day < 7; day++)
        {
            for (int i = 0; i < 6; i++)
            {
                int j = 0;
                // The int form of Random.Range excludes its maximum, so the variant is 0 to Count
                // - 1 of that slot's pool.
                content[i] = UnityEngine.Random.Range(0, scriptableObjectWeekMission.weekMissions[i].contentWeekMissions.Count);

                // Slot 1 also draws a bow: variant 0 uses the first pool, 1 the second, up to 4. A
                // variant of 5 or more matches no case and leaves the day's bow id at 0. Example:
                // variant 2 picks one of 12 to 17.
                if (i == 1)
                {
                    switch (content[i])
                    {
                        case 0:
                            j = UnityEngine.Random.Range(0, bowShootArrow.Count);
                            countMission[day] = bowShootArrow[j];
                            break;
                        case 1:
                            j = UnityEngine.Random.Range(0, bowMineral.Count);
                            countMission[day] = bowMineral[j];
                            break;
                        case 2:
                            j = UnityEngine.Random.Range(0, bowLaser.Count);
                            countMission[day] = bowLaser[j];
                            break;
                        case 3:
                            j = UnityEngine.Random.Range(0, bowNeutron.Count);
                            countMission[day] = bowNeutron[j];
                            break;
                        case 4:
                            j = UnityEngine.Random.Range(0, bowRocket.Count);
                            countMission[day] = bowRocket[j];
                            break;
                    }
                }
            }
            // Each day's six variants are saved under that day's key before the next day refills
            // the same content array.
            switch (day)
            {
                case 0:
                    PlayerPrefsX.SetIntArray("Day1Week", content);
                    break;
                case 1:
                    PlayerPrefsX.SetIntArray("Day2Week", content);
                    break;
                case 2:
                    PlayerPrefsX.SetIntArray("Day3Week", content);
                    break;
                case 3:
                    PlayerPrefsX.SetIntArray("Day4Week", content);
                    break;
                case 4:
                    PlayerPrefsX.SetIntArray("Day5Week", content);
                    break;
                case 5:
                    PlayerPrefsX.SetIntArray("Day6Week", content);
                    break;
                case 6:
                    PlayerPrefsX.SetIntArray("Day7Week", content);
                    break;
            }
        }
        // One bow id per day, read as countMission[day] by the bow mission of later weeks.
        PlayerPrefsX.SetIntArray("CountMission", countMission);
    }
}
