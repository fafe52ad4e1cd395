/*
 * Runs three gift-box cooldowns and the in-game falling gift, keeping progress in PlayerPrefs so
 * it survives restarts. Each Update advances the box timers, which move each box between a
 * cooldown look and a clickable ready look through SetGiftBtnNoel. A press in PressedGiftBtnNoel
 * counts the opening, restarts that box's timer and rolls its next reward. UpdateDate runs on
 * Start and before every press, and clears the daily counts once the calendar day has changed. The
 * falling gift waits, rolls a chance, spawns one GiftNoel and then waits for OnGiftOnGround before
 * starting again.
 */
using System;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Drives the holiday event: three gift boxes with their own cooldowns and at most five openings a
/// day each, and a falling bonus gift during campaign play.
/// </summary>
public class NoelManager : MonoBehaviour
{
    #region Properties

    /// <summary>
    /// Whether each box is currently shown as Idle (cooling down) or Open (ready); the timer
    /// methods compare it to spot a change of side.
    /// </summary>
    private StateGift stateGift1;
    private StateGift stateGift2;
    private StateGift stateGift3;

    /// <summary>
    /// Set once a box's current animation has been started, so SetGiftBtnNoel does not restart a
    /// looping animation every frame; the timer methods clear it when the box changes side, so the
    /// next animation plays once.
    /// </summary>
    private bool isRunGiftAnim1 = false;
    private bool isRunGiftAnim2 = false;
    private bool isRunGiftAnim3 = false;
    public SkeletonGraphic giftAnim1;
    public SkeletonGraphic giftAnim2;
    public SkeletonGraphic giftAnim3;

    /// <summary>
    /// Checked by SetTimeGiftText1 before the timer advances; while true, the timer and its text
    /// are left as they are.
    /// </summary>
    private bool isGiftCollected1 = false;
    public Text timeGiftTxt1;
    private int timeGiftCur1 = 0;

    /// <summary>
    /// Cooldown length in minutes; the timer method multiplies it by 60.
    /// </summary>
    [SerializeField] private int timeGift1;
    public Text giftTxt1;
    /// <summary>
    /// Coins shown on the box and granted by its next opening; loaded from the GiftNoel1 key in
    /// Start and rolled again after each press.
    /// </summary>
    private int giftNoel1;

    private bool isGiftCollected2 = false;
    public Text timeGiftTxt2;
    private int timeGiftCur2;

    [SerializeField] private int timeGift2;
    public Text giftTxt2;
    private int giftNoel2;

    private bool isGiftCollected3 = false;
    public Text timeGiftTxt3;
    private int timeGiftCur3;

    [SerializeField] private int timeGift3;
    public Text giftTxt3;
    private int giftNoel3;

    public static NoelManager instance;

    /// <summary>
    /// True while a falling-gift cycle is under way (counting down or falling); false makes the
    /// next Update pick a new wait.
    /// </summary>
    [SerializeField] private bool isCountGiftFall;

    /// <summary>
    /// True from the spawn of a falling gift until OnGiftOnGround, which blocks a second spawn.
    /// </summary>
    [SerializeField] private bool isFalling;

    /// <summary>
    /// Seconds counted toward waitTime in the current falling-gift cycle.
    /// </summary>
    [SerializeField] private float curTime;
    [SerializeField] private float waitTime;

    /// <summary>
    /// Ends of the spawn span: the gift's x is drawn between their x positions, and it starts at
    /// minX's height.
    /// </summary>
    public Transform minX;
    public Transform maxX;

    public GameObject giftNoelPrefab;
    public GameObject prefabEffectGift;

    #endregion

    #region MyRegion

    /// <summary>
    /// Called each frame from Update. Once five openings are recorded for today, the box becomes
    /// unclickable, its texts are hidden and the idle animation is set once. Otherwise the stored
    /// elapsed time grows, and while the main panel is shown the remaining time decides the box's
    /// side and label.
    /// </summary>
    public void SetTimeGiftText1()
    {
        if (PlayerPrefs.GetInt("CountGiftNoel1") >= 5)
        {
            giftAnim1.raycastTarget = false;
            timeGiftTxt1.transform.parent.gameObject.SetActive(false);
            giftTxt1.transform.parent.gameObject.SetActive(false);

            if (isRunGiftAnim1)
            {
                giftAnim1.AnimationState.SetAnimation(0, "idle", true);
                isRunGiftAnim1 = false;
            }
        }
        else
        {
            if (!isGiftCollected1)
            {
                // Adds this frame's time on each Update, so the cooldown runs in game seconds
                // whatever the frame rate.
                PlayerPrefs.SetFloat("TimeGift1", PlayerPrefs.GetFloat("TimeGift1") + Time.deltaTime);
                if (UIManager.instance.mainPanel.activeSelf)
                {
                    // Remaining whole seconds: the stored elapsed time is rounded up, so the label
                    // never shows a second that has not begun. For example, with timeGift1 of 5
                    // and 12.3 s elapsed, 300 - 13 gives 287.
                    timeGiftCur1 = (timeGift1 * 60) - (int)Mathf.Ceil(PlayerPrefs.GetFloat("TimeGift1"));
                    giftTxt1.text = "+" + giftNoel1;
                    if (timeGiftCur1 <= 0)
                    {
                        // On the frame the cooldown ends, the box is still Idle; clearing the flag
                        // lets SetGiftBtnNoel start the ready animation once. Later frames see
                        // Open and keep the flag.
                        if (stateGift1 == StateGift.Idle)
                        {
                            isRunGiftAnim1 = false;
                        }

                        SetGiftBtnNoel(true, 1);
                        timeGiftTxt1.text = "00 00";
                    }
                    else
                    {
                        // A box still marked Open while time remains has just been pressed and had
                        // its timer reset; clearing the flag lets the idle animation play once.
                        if (stateGift1 == StateGift.Open)
                        {
                            isRunGiftAnim1 = false;
                        }

                        SetGiftBtnNoel(false, 1);
                        // Splits the seconds into two-digit minutes and seconds with a space
                        // between: 287 gives 4 and 47, shown as "04 47", and 605 gives "10 05".
                        int minutes = timeGiftCur1 / 60;
                        int second = timeGiftCur1 % 60;
                        if (minutes < 10)
                        {
                            if (second < 10)
                            {
                                timeGiftTxt1.text = "0" + minutes + " " + "0" + second;
                            }
                            else
                            {
                                timeGiftTxt1.text = "0" + minutes + " " + second;
                            }
                        }
                        else
                        {
                            if (second < 10)
                            {
                                timeGiftTxt1.text = "" + minutes + " " + "0" + second;
                            }
                            else
                            {
                                timeGiftTxt1.text = "" + minutes + " " + second;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like SetTimeGiftText1, but for box 2 with its own keys, fields and cooldown.
    /// </summary>
    public void SetTimeGiftText2()
    {
        if (PlayerPrefs.GetInt("CountGiftNoel2") >= 5)
        {
            giftAnim2.raycastTarget = false;
            timeGiftTxt2.transform.parent.gameObject.SetActive(false);
            giftTxt2.transform.parent.gameObject.SetActive(false);

            if (isRunGiftAnim2)
            {
                giftAnim2.AnimationState.SetAnimation(0, "idle", true);
                isRunGiftAnim2 = false;
            }
        }
        else
        {
            if (!isGiftCollected2)
            {
                PlayerPrefs.SetFloat("TimeGift2", PlayerPrefs.GetFloat("TimeGift2") + Time.deltaTime);
                if (UIManager.instance.mainPanel.activeSelf)
                {
                    timeGiftCur2 = (timeGift2 * 60) - (int)Mathf.Ceil(PlayerPrefs.GetFloat("TimeGift2"));
                    giftTxt2.text = "+" + giftNoel2;
                    if (timeGiftCur2 <= 0)
                    {
                        if (stateGift2 == StateGift.Idle)
                        {
                            isRunGiftAnim2 = false;
                        }

                        SetGiftBtnNoel(true, 2);
                        timeGiftTxt2.text = "00 00";
                    }
                    else
                    {
                        if (stateGift2 == StateGift.Open)
                        {
                            isRunGiftAnim2 = false;
                        }

                        SetGiftBtnNoel(false, 2);
                        int minutes = timeGiftCur2 / 60;
                        int second = timeGiftCur2 % 60;
                        if (minutes < 10)
                        {
                            if (second < 10)
                            {
                                timeGiftTxt2.text = "0" + minutes + " " + "0" + second;
                            }
                            else
                            {
                                timeGiftTxt2.text = "0" + minutes + " " + second;
                            }
                        }
                        else
                        {
                            if (second < 10)
                            {
                                timeGiftTxt2.text = "" + minutes + " " + "0" + second;
                            }
                            else
                            {
                                timeGiftTxt2.text = "" + minutes + " " + second;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like SetTimeGiftText1, but for box 3 with its own keys, fields and cooldown.
    /// </summary>
    public void SetTimeGiftText3()
    {
        if (PlayerPrefs.GetInt("CountGiftNoel3") >= 5)
        {
            giftAnim3.raycastTarget = false;
            timeGiftTxt3.transform.parent.gameObject.SetActive(false);
            giftTxt3.transform.parent.gameObject.SetActive(false);

            if (isRunGiftAnim3)
            {
                giftAnim3.AnimationState.SetAnimation(0, "idle", true);
                isRunGiftAnim3 = false;
            }
        }
        else
        {
            if (!isGiftCollected3)
            {
                PlayerPrefs.SetFloat("TimeGift3", PlayerPrefs.GetFloat("TimeGift3") + Time.deltaTime);
                if (UIManager.instance.mainPanel.activeSelf)
                {
                    timeGiftCur3 = (timeGift3 * 60) - (int)Mathf.Ceil(PlayerPrefs.GetFloat("TimeGift3"));
                    giftTxt3.text = "+" + giftNoel3;
                    if (timeGiftCur3 <= 0)
                    {
                        if (stateGift3 == StateGift.Idle)
                        {
                            isRunGiftAnim3 = false;
                        }

                        SetGiftBtnNoel(true, 3);
                        timeGiftTxt3.text = "00 00";
                    }
                    else
                    {
                        if (stateGift3 == StateGift.Open)
                        {
                            isRunGiftAnim3 = false;
                        }

                        SetGiftBtnNoel(false, 3);
                        int minutes = timeGiftCur3 / 60;
                        int second = timeGiftCur3 % 60;
                        if (minutes < 10)
                        {
                            if (second < 10)
                            {
                                timeGiftTxt3.text = "0" + minutes + " " + "0" + second;
                            }
                            else
                            {
                                timeGiftTxt3.text = "0" + minutes + " " + second;
                            }
                        }
                        else
                        {
                            if (second < 10)
                            {
                                timeGiftTxt3.text = "" + minutes + " " + "0" + second;
                            }
                            else
                            {
                                timeGiftTxt3.text = "" + minutes + " " + second;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts box 1, 2 or 3 on the ready side (clickable, Open) or the cooldown side (not clickable,
    /// Idle); any other number changes nothing. The animation is set only while the box's run flag
    /// is clear, and setting it raises the flag, so the calls made every frame do not restart it.
    /// </summary>
    public void SetGiftBtnNoel(bool isActive, int gift)
    {
        if (isActive)
        {
            switch (gift)
            {
                case 1:
                {
                    giftAnim1.raycastTarget = true;
                    stateGift1 = StateGift.Open;
                    if (!isRunGiftAnim1)
                    {
                        giftAnim1.AnimationState.SetAnimation(0, "in-time", true);
                        isRunGiftAnim1 = true;
                    }
                }
                    break;
                case 2:
                {
                    giftAnim2.raycastTarget = true;
                    stateGift2 = StateGift.Open;
                    if (!isRunGiftAnim2)
                    {
                        giftAnim2.AnimationState.SetAnimation(0, "in_time", true);
                        isRunGiftAnim2 = true;
                    }
                }
                    break;
                case 3:
                {
                    giftAnim3.raycastTarget = true;
                    stateGift3 = StateGift.Open;
                    if (!isRunGiftAnim3)
                    {
                        giftAnim3.AnimationState.SetAnimation(0, "in-time", true);
                        isRunGiftAnim3 = true;
                    }
                }
                    break;
            }
        }
        else
        {
            switch (gift)
            {
                case 1:
                {
                    giftAnim1.raycastTarget = false;

                    stateGift1 = StateGift.Idle;
                    if (!isRunGiftAnim1)
                    {
                        giftAnim1.AnimationState.SetAnimation(0, "idle", true);
                        isRunGiftAnim1 = true;
                    }
                }
                    break;
                case 2:
                {
                    giftAnim2.raycastTarget = false;
                    stateGift2 = StateGift.Idle;
                    if (!isRunGiftAnim2)
                    {
                        giftAnim2.AnimationState.SetAnimation(0, "idle", true);
                        isRunGiftAnim2 = true;
                    }
                }
                    break;
                case 3:
                {
                    giftAnim3.raycastTarget = false;
                    stateGift3 = StateGift.Idle;
                    if (!isRunGiftAnim3)
                    {
                        giftAnim3.AnimationState.SetAnimation(0, "idle", true);
                        isRunGiftAnim3 = true;
                    }
                }
                    break;
            }
        }
    }

    /// <summary>
    /// Handles a tap on box 1, 2 or 3 and shows the collected amount in the gold effect panel.
    /// </summary>
    public void PressedGiftBtnNoel(int gift)
    {
        // Checks for a day change before the opening is counted, so the counts reset first and
        // a new day's first opening counts against that day.
        UpdateDate();
        // Used only for a gift number outside 1 to 3; each case replaces it with that box's
        // current reward.
        int currCoin = 35;
        switch (gift)
        {
            case 1:
                {
                    // Read before the new roll below, so the panel shows the amount that was on
                    // the box, not the next one.
                    currCoin = giftNoel1;

                    PlayerPrefs.SetInt("CountGiftNoel1", PlayerPrefs.GetInt("CountGiftNoel1") + 1);
                    // The fifth opening of the day locks the box at once, as SetTimeGiftText1 does
                    // on later frames.
                    if (PlayerPrefs.GetInt("CountGiftNoel1") >= 5)
                    {
                        giftAnim1.raycastTarget = false;
                        timeGiftTxt1.transform.parent.gameObject.SetActive(false);
                        giftTxt1.transform.parent.gameObject.SetActive(false);
                        giftAnim1.AnimationState.SetAnimation(0, "idle", true);
                    }

                    // Zeroing the elapsed time restarts the cooldown; on the next frame with the
                    // main panel shown, the box returns to the Idle side.
                    PlayerPrefs.SetFloat("TimeGift1", 0f);

                    // Integer Random.Range leaves out the upper bound, so rewards fall in 35 to 49
                    // here, 50 to 99 for box 2 and 125 to 199 for box 3. Storing the value keeps
                    // the shown reward across restarts.
                    giftNoel1 = Random.Range(35, 50);
                    PlayerPrefs.SetInt("GiftNoel1", giftNoel1);
                    break;
                }
            case 2:
                {
                    currCoin = giftNoel2;

                    PlayerPrefs.SetInt("CountGiftNoel2", PlayerPrefs.GetInt("CountGiftNoel2") + 1);
                    if (PlayerPrefs.GetInt("CountGiftNoel2") >= 5)
                    {
                        giftAnim2.raycastTarget = false;
                        timeGiftTxt2.transform.parent.gameObject.SetActive(false);
                        giftTxt2.transform.parent.gameObject.SetActive(false);
                        giftAnim2.AnimationState.SetAnimation(0, "idle", true);
                    }

                    PlayerPrefs.SetFloat("TimeGift2", 0f);
                    giftNoel2 = Random.Range(50, 100);
                    PlayerPrefs.SetInt("GiftNoel2", giftNoel2);
                    break;
                }
            case 3:
                {
                    currCoin = giftNoel3;

                    PlayerPrefs.SetInt("CountGiftNoel3", PlayerPrefs.GetInt("CountGiftNoel3") + 1);
                    if (PlayerPrefs.GetInt("CountGiftNoel3") >= 5)
                    {
                        giftAnim3.raycastTarget = false;
                        timeGiftTxt3.transform.parent.gameObject.SetActive(false);
                        giftTxt3.transform.parent.gameObject.SetActive(false);
                        giftAnim3.AnimationState.SetAnimation(0, "idle", true);
                    }

                    giftNoel3 = Random.Range(125, 200);
                    PlayerPrefs.SetInt("GiftNoel3", giftNoel3);
                    PlayerPrefs.SetFloat("TimeGift3", 0f);

                    break;
                }
        }

        // These run after the switch, so every press plays the sound and shows the amount,
        // whichever box it was.
        UIManager.instance.goldAddEffectGoldGift.text = "+" + currCoin;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        UIManager.instance.EffectGoldGiftPanel.SetActive(true);
        UIManager.instance.effectGoldGoldGift.Play();
    }
    /// <summary>
    /// Compares today's date with the stored last-open date; on a new calendar day it clears the
    /// three box counts and the in-game gift flag, and stores today.
    /// </summary>
    public void UpdateDate()
    {
        DateTime lastDate;
        DateTime curDate;
        // On the very first call no date exists yet; forcing one day through the check below
        // clears the counts and stores the first date.
        if (PlayerPrefs.GetInt("IsFirstGetGiftNoel") == 0)
        {
            PlayerPrefs.SetInt("IsFirstGetGiftNoel", 1);
            lastOpenedDays = 1;
        }
        else
        {
            // If no date is stored, today is used by default, giving 0 days and no reset. The date
            // is stored in the sortable form ("s"), the same in every culture; a date stored in the
            // device's culture before that still parses with the current culture.
            string lastDay = PlayerPrefs.GetString("LastOpenDayNoel", DateTime.Now.Date.ToString("s"));
            if (!DateTime.TryParseExact(lastDay, "s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out lastDate))
            {
                lastDate = DateTime.Parse(lastDay);
            }
            curDate = DateTime.Now.Date;
            // Both dates are midnights, so this counts calendar days: a box opened at 23:59 and
            // checked at 00:01 gives 1. A clock set back gives a negative value and no reset.
            lastOpenedDays = (curDate - lastDate).Days;
        }

        if (lastOpenedDays >= 1)
        {
            // new day
            PlayerPrefs.SetInt("CountGiftNoel1", 0);
            PlayerPrefs.SetInt("CountGiftNoel2", 0);
            PlayerPrefs.SetInt("CountGiftNoel3", 0);
            PlayerPrefs.SetInt("CountGiftNoelIngame", 0);

            // Stored in the sortable form, which reads back the same whatever the device's culture.
            PlayerPrefs.SetString("LastOpenDayNoel", DateTime.Now.Date.ToString("s"));
        }
    }

    #endregion

    

    /// <summary>
    /// The first instance becomes the shared one; a later one leaves it in place.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        // Runs before the lock checks below, so a box locked yesterday opens again today.
        UpdateDate();

        giftNoel1 = PlayerPrefs.GetInt("GiftNoel1");
        giftNoel2 = PlayerPrefs.GetInt("GiftNoel2");
        giftNoel3 = PlayerPrefs.GetInt("GiftNoel3");

        // PlayerPrefs returns 0 for a missing key, and every rolled reward is at least 35, so 0
        // means none was stored yet. A reward rolled here is not saved until the box is pressed.
        if (giftNoel1 == 0)
        {
            giftNoel1 = Random.Range(35, 50);
        }

        if (giftNoel2 == 0)
        {
            giftNoel2 = Random.Range(50, 100);
        }

        if (giftNoel3 == 0)
        {
            giftNoel3 = Random.Range(125, 200);
        }

        // Locks any box already opened five times today, as SetTimeGiftText1 would on its next
        // frame.
        if (PlayerPrefs.GetInt("CountGiftNoel1") >= 5)
        {
            giftAnim1.raycastTarget = false;
            timeGiftTxt1.transform.parent.gameObject.SetActive(false);
            giftTxt1.transform.parent.gameObject.SetActive(false);
            giftAnim1.AnimationState.SetAnimation(0, "idle", true);
        }

        if (PlayerPrefs.GetInt("CountGiftNoel2") >= 5)
        {
            giftAnim2.raycastTarget = false;
            timeGiftTxt2.transform.parent.gameObject.SetActive(false);
            giftTxt2.transform.parent.gameObject.SetActive(false);
            giftAnim2.AnimationState.SetAnimation(0, "idle", true);
        }

        if (PlayerPrefs.GetInt("CountGiftNoel3") >= 5)
        {
            giftAnim3.raycastTarget = false;
            timeGiftTxt3.transform.parent.gameObject.SetActive(false);
            giftTxt3.transform.parent.gameObject.SetActive(false);
            giftAnim3.AnimationState.SetAnimation(0, "idle", true);
        }
    }

    /// <summary>
    /// Cooldowns always tick; the falling gift only runs outside the tutorial, in the campaign while
    /// the game is running.
    /// </summary>
    private void Update()
    {
        SetTimeGiftText1();
        SetTimeGiftText2();
        SetTimeGiftText3();

        // The falling gift runs only while isPlayTutorial is nonzero.
        if (GameController.instance.isPlayTutorial != 0)
        {
            if (GameController.instance.modePlay == Mode.Campaign &&
                GameController.instance.stateGame == StateGame.RunningGame)
            {
                // Starts a cycle with a random wait of 5 to 8 seconds, cut to 1 second if no
                // falling gift has spawned today.
                if (!isCountGiftFall)
                {
                    isCountGiftFall = true;
                    curTime = 0f;
                    waitTime = Random.Range(5f, 8f);

                    if (PlayerPrefs.GetInt("CountGiftNoelIngame") == 0)
                    {
                        waitTime = 1f;
                    }
                }
                else
                {
                    if (!isFalling)
                    {
                        // The countdown advances only between gifts; once a gift falls, curTime
                        // stays as it is until OnGiftOnGround restarts the cycle.
                        curTime += Time.deltaTime;
                        if (curTime >= waitTime)
                        {
                            float roll = Random.Range(0f, 1f);
                            // The chance grows by 8 percent for every 30 seconds of Time.time,
                            // which counts from app start, clamped to 0.1 to 0.3. At 300 s it is
                            // 0.1 times 1.08 to the 10th power, about 0.216; it reaches the 0.3
                            // cap near 428 s.
                            float probability = Mathf.Clamp(0.1f * Mathf.Pow(1.08f, Time.time / 30), 0.1f, 0.3f);
                            // The day's first gift always spawns.
                            if (PlayerPrefs.GetInt("CountGiftNoelIngame") == 0)
                            {
                                probability = 1;
                            }

                            if (roll < probability)
                            {
                                float xGift = Random.Range(minX.transform.position.x, maxX.transform.position.x);

                                // With right-hand controls, the spawn x is mirrored across zero.
                                if (GameController.instance.control == Control.Right)
                                {
                                    xGift = -xGift;
                                }

                                // Spawned under the pool transform at minX's height, then started
                                // through its GiftNoel component.
                                giftNoelPrefab.Spawn(Manager.instance.poolTF,
                                    new Vector3(xGift, minX.transform.position.y, 0f)).GetComponent<GiftNoel>().OnStart();

                                isFalling = true;

                                // Marks today's first gift as spent, so later cycles use the
                                // random wait and chance; UpdateDate clears it on a new day.
                                PlayerPrefs.SetInt("CountGiftNoelIngame", 1);
                            }
                            else
                            {
                                // A failed roll ends the cycle, so the next frame picks a new wait
                                // and counts again.
                                isCountGiftFall = false;
                                isFalling = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the current falling-gift cycle; the next Update starts a new countdown.
    /// </summary>
    public void OnGiftOnGround()
    {
        isCountGiftFall = false;
        isFalling = false;
    }

    /// <summary>
    /// Days since the stored open date as of the latest UpdateDate, or 1 on the first run; -1 until
    /// UpdateDate has run.
    /// </summary>
    [HideInInspector] public int lastOpenedDays = -1;
}
