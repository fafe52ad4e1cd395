/*
 * Runs the game's menus and in-match HUD from one singleton component. Awake and Start read saved
 * unlocks, the current boss round and the purchase tier from PlayerPrefs, and button handlers then
 * switch panels on and off and call into GameController, Manager, UpgradeManager and the sound
 * manager. Owned bows are kept as a list of copies in bowUnlockeds: the first copy of an ID
 * unlocks the bow and each further copy is an upgrade piece counted in UpgradeManager.bowPiece,
 * while outfitUnlockeds holds 1-based outfit IDs. Finishing a boss round (startLv to endLv) opens
 * a five-slot spin that Update animates while isRandomGift is set, followed by a trade offer.
 * Rewarded videos go out through SystemCaller with a placement string, the ...AdsReward methods
 * apply each reward, and purchases and interstitials go through the bridge controller with
 * callbacks. Gold changes go through EffectCoinMoneyPanel, which saves the new amount at once and
 * then counts the shown figure toward it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake that finds it empty; EffectScoreModeCampainPanel and other
    /// scripts reach this component through it. A second instance leaves it unchanged but still
    /// runs the rest of its own Awake.
    /// </summary>
    public static UIManager instance;

    // References
    public GameObject bgMainPanel, bgInGame;
    public Transform canvas;
    /// <summary>
    /// Cloud images behind the background. ChangeBGInGame indexes cloudImg2 with cloudImg1's
    /// indices, so cloudImg2 needs at least as many entries as cloudImg1.
    /// </summary>
    public Image[] cloudImg1, cloudImg2;
    /// <summary>
    /// Name colours for the upgrade panel, picked by ceil(next level / 5). Upgrades are enabled
    /// only below level 6, so the next level is at most 6 and the index reaches 2 at most.
    /// </summary>
    public Color[] colorLevelUpgrade;
    /// <summary>
    /// Upgrade button tints: enoughUpgrade when the requirement is met, notCanUpgrade when it is
    /// not or when the item is maxed or locked.
    /// </summary>
    public Color enoughUpgrade, canUpgrade, notCanUpgrade;

    /// <summary>
    /// Outfits whose missions UpdateListOutfitUnlockeds found complete and that still wait to be
    /// announced. Element 0 is the one on the new-item panel; the equip and no-thanks handlers drop
    /// it and show the next.
    /// </summary>
    private List<AccessoryUI> newOutfits = new List<AccessoryUI>();

    // Show And Hide Panels
    [Header("Store")]
    public List<BowUI> bowUI = new List<BowUI>();
    /// <summary>
    /// Outfit slot components indexed by outfit index (ID - 1); PressedUpgradeOutfitStore refreshes
    /// the level display through it.
    /// </summary>
    public List<AccessoryUI> outfitUI = new List<AccessoryUI>();
    /// <summary>
    /// Bow IDs of the bosses in the current round, one per level from startLv to endLv, in level
    /// order; filled by RandomBlackList and saved under BowBoss.
    /// </summary>
    public List<int> bowBlackLists = new List<int>();
    /// <summary>
    /// Outfit indices (0 to 17) of the same bosses, in the same order as bowBlackLists, saved under
    /// OutfitBoss.
    /// </summary>
    public List<int> outfitBlackLists = new List<int>();
    /// <summary>
    /// Anchored positions of the first four VIP cards as they were at Start, so
    /// ResetVipAccessScroll can undo the carousel's moves.
    /// </summary>
    private Vector3[] startAnchorVipContentChild = new Vector3[4];
    /// <summary>
    /// Unlocked outfit IDs, 1-based, so ID n refers to outfit index n - 1; saved under
    /// OutfitUnlocked.
    /// </summary>
    public List<int> outfitUnlockeds = new List<int>();
    /// <summary>
    /// Locked outfit slots, rebuilt on each scan of the outfit scroll content.
    /// </summary>
    public List<AccessoryUI> outfitLockeds = new List<AccessoryUI>();
    /// <summary>
    /// Every owned copy of a bow ID, duplicates included. Start adds one to bowPiece per entry, so
    /// an ID listed four times is owned with three spare pieces.
    /// </summary>
    public List<int> bowUnlockeds = new List<int>();
    /// <summary>
    /// Locked regular bow slots, rebuilt by OnStartBowStorePanel; OnHome counts 30 minus its size
    /// as the regular bows owned.
    /// </summary>
    public List<BowUI> bowlockeds = new List<BowUI>();
    /// <summary>
    /// Copy of the finished round's bosses, taken before RandomBlackList overwrites the live lists,
    /// so the completion panel can still draw them.
    /// </summary>
    private List<int> oldOutfitBlackLists = new List<int>();
    private List<int> oldBowBlackLists = new List<int>();
    [Header("Panel")]
    public GameObject mainPanel;
    /// <summary>
    /// Panel roots toggled with SetActive; most handlers hide mainPanel and show one of these, and
    /// the back handlers do the reverse.
    /// </summary>
    public GameObject takePhotoPanel, settingPanel, vipAccessPanel, blackListPanel, coinStorePanel,
                        completeBlackListPanel, outfitPanel, bowStorePanel, modeCampainPanel,
                        endLoseModeCampainPanel, endWinModeCampainPanel, mode2PlayerPanel, endgamePvPPanel,
                        getNewWeaponPanel, goldPanel, EffectGoldGiftPanel, starterPackPanel, noelPackPanel,
                        revivePanel, upgradeBowPanel, ratePanel, watchAdsBonusPanel, getVideoRewardPanel, recompensePanel;
    [Header("AnimatorPanel")]
    public Animator vipAccessAnim, takePhotoAnim, endgamePvPAnim;

    // MainPanel
    [Header("MainPanel")]
    public Text goldTxtMainPanel;
    public Text levelTxtMainPanel, bestScoreTxtMainPanel;
    /// <summary>
    /// Countdown to the free gift, written as minutes and seconds separated by a space.
    /// </summary>
    public Text timeGiftTxt;
    /// <summary>
    /// When true, SetTimeGiftText returns at once, so the gift timer neither advances nor updates
    /// its text.
    /// </summary>
    private bool isGiftCollected = false;
    /// <summary>
    /// Seconds left until the gift opens, recomputed on each fixed step while the main panel is
    /// visible; zero or less means ready.
    /// </summary>
    private int timeGiftCur;
    [SerializeField]
    private int timeGift;
    /// <summary>
    /// Its raycastTarget flag is what lets the player tap the gift; SetGiftBtnMainPanel turns it on
    /// only when the countdown has run out.
    /// </summary>
    public Image giftMainPanel;
    public GameObject vipAccessMainPanel, vipAccessContentMainPanel, proAccessContentMainPanel, masterAccessContentMainPanel;
    public Transform goldMainPanel;
    public ParticleSystem goldEffectMainPanel;
    public Image progressBlackListMainPanel, progressOutfitMainPanel, progressBowStoreMainPanel;
    public SkeletonGraphic giftAnim;
    /// <summary>
    /// Guard so the Spine gift animation is set once per change of state instead of on every fixed
    /// step; SetTimeGiftText clears it when the state flips.
    /// </summary>
    private bool isRunGiftAnim = false;
    /// <summary>
    /// Idle while the countdown runs, Open once the gift is ready; compared in SetTimeGiftText to
    /// detect a change.
    /// </summary>
    private StateGift stateGift;
    public GameObject noticeBowStore, noticeOutfitStore;

    // BlackListPanel
    [Header("BlackList")]
    public GameObject contentBlackList;
    public Transform contentParentBlackList;
    public GameObject rewardBtnBlackList;

    // CoinStorePanel
    [Header("Coin Store")]
    public GameObject itemTabShadowCoinStore;
    public GameObject coinTabShadowCoinStore, itemTabCoinStore, coinTabCoinStore, scrollItemCoinStore, scrollCoinCoinStore;

    // SettingPanel
    [Header("SettingPanel")]
    public Text controlTxtSettingPanel, languageTxtSettingPanel;
    public GameObject[] soundSettingPanel, musicSettingPanel;
    public Text fbTxtSettingPanel;
    public Image fbImgSettingPanel;
    public Text insTxtSettingPanel;
    public Image insImgSettingPanel;
    public Transform vipTfSettingPanel;
    public Text vipAccessSettingPanel;

    // Vip Access Panel
    [Header("VipAccess Panel")]
    public int curBenefitVipAccess;
    /// <summary>
    /// Refreshes used on the current completion panel; OnCompleteBlackListPanel resets it, and from
    /// the fourth refresh on RefreshBonus draws from the higher range.
    /// </summary>
    private int countRefresh;
    public RectTransform contentVipAccess;
    /// <summary>
    /// X of the card placed furthest along the carousel; the scroll-end callbacks place the card
    /// that has just left view relative to it.
    /// </summary>
    public float lastAxisContent;
    public GameObject outerGlowArmor, infoArmor;
    public GameObject outerGlowDailyGift, infoDailyGift;
    public GameObject outerGlowMoney, infoMoney;
    public GameObject outerGlowRemoveAds, infoRemoveAds;
    public SkeletonGraphic animVipPanel;
    [HideInInspector]
    public int lastOpenedDaysVIP;

    // OutfitStorePanel
    [Header("OutfitPanel")]
    public Color[] colorLevelHp;
    /// <summary>
    /// Ten cells each; the colouring loops write indices 0 to 9.
    /// </summary>
    public Image[] progressDamageOutfitStore, progressHpOutfitStore;
    public Transform outfitSelectedImgOutfitPanel, bowSelectedImgOutfitPanel, arrowSelectedImgOutfitPanel;
    public Text outfitSelectedTxtOutfitPanel;
    public Transform contentOutfitPanel;
    public SkeletonAnimation stickManAnim;
    [HideInInspector]
    public int outfitSelected;
    public GameObject infoObjOutfitPanel;
    public Color useColorOutfitPanel;
    /// <summary>
    /// Slot currently highlighted in the outfit scroll; when another slot is pressed its colour is
    /// restored with SetColorShopSlot before the highlight moves.
    /// </summary>
    public AccessoryUI curOutfitSelectedOutfitPanel;
    public GameObject infoCharOutfitPanel;
    public Image progressInfoCharOutfitPanel;
    public Text missionInfoCharOutfitPanel, progressTxtInfoOutfitPanel;
    /// <summary>
    /// 1-based ID of the outfit last shown on the new-item panel; PressedEquipGetNewWeaponPanel
    /// equips ID - 1.
    /// </summary>
    private int idCurrentOutfitUnlock;
    public GameObject watchAdsOutfitPanel;
    /// <summary>
    /// Fill bars scaled against 25 damage and 60 hp.
    /// </summary>
    public Image progressDmgOutfit, progressHpOutfit, upgradeBtnOutfitStore;
    public Text goldEnoughUpgradeOutfitStore;

    // BowStorePanel
    [Header("BowStorePanel")]
    public Image[] progressDamageBowStore;
    /// <summary>
    /// Ten cells, coloured from the same per-cell values as the outfit panel.
    /// </summary>
    public Image[] progressHealthBowStore;
    public Transform outfitSelectedImgBowStorePanel;
    public Text bowSelectedTxtBowStorePanel;
    public Transform contentBowStorePanel;
    [HideInInspector]
    public int bowSelected;
    public GameObject infoObjBowStorePanel;
    public GameObject infoCharBowStorePanel;
    public Image infoBowBowStorePanel;
    public Text infoDamageBowStorePanel;
    public Text infoRangeBowStorePanel;
    public Text infoNameBowStorePanel;
    public Image infoUpgradeBtnBowStore;
    public Text infoPieceBowBowStore;
    public Transform weaponSelectedBowStore;
    /// <summary>
    /// ID of the bow last shown on the new-item panel, equipped by PressedEquipGetNewWeaponPanel
    /// when isEquipBow is set.
    /// </summary>
    private int idCurrentBowUnlock;
    public GameObject watchAdsBowStorePanel;
    public Image progressDmgBowStore, progressHpBowStore;
    /// <summary>
    /// Arrow icons; SetValueInfoBowSelecetedBowStorePanel writes entries 0 to 4 and shows one, two
    /// or three of them.
    /// </summary>
    public Image[] amountArrowBowStore;
    public Image upgradeBtnBowStore;
    public Text pieceBowBowStore;
    public Transform bowParentSelectedBowStore, arrowParentSelectedBowStore;
    public Animator animBowSelectedBowStore;

    // ModeCampainPanel
    [Header("ModeCampainPanel")]
    public Text scoreTxtModeCampainPanel;
    public Text levelTxtModeCampainPanel;
    public Text healTxtModeCampainPanel;
    public GameObject healValueTxtModeCampainPanel;
    public Image healImgModeCampainPanel;
    public Text shieldTxtModeCampainPanel;
    public GameObject shieldValueTxtModeCampainPanel;
    public Image shieldImgModeCampainPanel;
    public Image progressBarModeCampainPanel;
    public Image healthBarModeCampainPanel;
    /// <summary>
    /// Heal and shield button group; OnStartModeCampain mirrors its position for right-hand
    /// control.
    /// </summary>
    public Transform item;
    /// <summary>
    /// World position of item at Start, used as the left-hand layout and as the source of the
    /// mirrored one.
    /// </summary>
    private Vector3 startPosItem;
    public GameObject animBoss;
    public Text nameBoss;

    // HintPanel
    public GameObject startHintFire1;
    public GameObject endHintFire1;
    public LineRenderer lineHintFire1;
    public GameObject startHintFire2;
    public GameObject endHintFire2;
    public LineRenderer lineHintFire2;
    public Animator animTutorial;
    public GameObject tay0, tay1;
    public GameObject valueHealModeCampain, valueShieldModeCampain;

    // Mode2PlayerPanel
    [Header("Mode2PlayerPanel")]
    public Text scorePlayer1TxtMode2Player;
    public Text scorePlayer2TxtMode2Player;
    public Text timeMode2PlayerTxt;

    // EndGamePanel
    [Header("EndLoseGameModeCampain")]
    public Text scoreTxtEndLoseGameModeCampain;
    public Text levelTxtEndLoseGameModeCampain;
    public GameObject watchAdsLoseGame;
    public Image bannerEndLoseGame;
    public GameObject iconFalconLosePanel;
    [Header("EndWinGameModeCampain")]
    public Text scoreTxtEndWinGameModeCampain;
    public Text levelTxtEndWinGameModeCampain, nameNextBossEndWinGameModeCampain;
    public GameObject fxWin;
    public Image[] skinStickManEndWinGameModeCampain;
    public GameObject watchAdsWinGame;
    [Header("Endgame ModePvP")]
    public Text noticeEndgameModePvP;
    public Text score1EndPvP, score2EndPvP, headShot1EndPvP, headShot2EndPvP;

    // Complete BlackList
    [Header("CompleteBlackList")]
    public GameObject bowCompleteBlackList;
    /// <summary>
    /// Bow ID shown in the fifth spin slot, drawn from 1 to 11 when the panel opens and on each
    /// refresh.
    /// </summary>
    private int rdBowCompleteBlackList;
    /// <summary>
    /// Five highlight images for the spin slots; slots 0 to 3 pay gold and slot 4 holds the bow.
    /// </summary>
    public Image[] gift;
    /// <summary>
    /// Claimed markers, indexed by the slot won.
    /// </summary>
    public GameObject[] giftRewardedImg;
    [SerializeField]
    private int[] goldBonus;
    /// <summary>
    /// Gold shown and paid for slots 0 to 3 on the current panel, reset to the base values on each
    /// completion and scaled up by RefreshBonus.
    /// </summary>
    private int[] curGoldBonus;
    [SerializeField]
    private Text[] goldBonusTxt;
    /// <summary>
    /// While true, Update advances the spin one slot every 0.1 s; EndRandomGiftCompleteBlackList
    /// clears it.
    /// </summary>
    public bool isRandomGift = false;
    /// <summary>
    /// Step counter of the spin; the slot lit is curGift mod 5, and it stays on the final slot
    /// after the spin ends.
    /// </summary>
    private int curGift = 0;
    /// <summary>
    /// Time since the last spin step, reset on each step.
    /// </summary>
    private float curTime = 0f;
    [SerializeField]
    private int minRd;
    [SerializeField]
    private int maxRd;
    /// <summary>
    /// Step at which the spin stops, set by RandomGiftCompleteBlackList.
    /// </summary>
    private int spinTarget;
    [SerializeField]
    private int giftRewarded;
    /// <summary>
    /// Allows one respin per completion; set by the claim button and by
    /// OnCompleteBlackListPanelCoroutine, cleared when the respin reward is applied.
    /// </summary>
    private bool isSpinAgain;
    public GameObject freeRefreshCompleteBlackList, watchAdsRefreshCompleteBlackList;
    public GameObject claimCompleteBlackList, refreshCompleteBlackList;
    public GameObject tradeCompleteBlackList, coinFromTrade, coinToTrade;
    public Transform bowFromTrade, bowToTrade, bowToTradeParent;
    public GameObject spinAgain, spinCompleteBlackList, backCompleteBlackList;
    public Transform contentCompleteBlackList;
    public Animator animCompleteBlackList;

    // GetNewWeaponPanel
    public Transform newBowGetNewWeaponPanel;
    public GameObject newBowPanel, effectNewBow;
    public Text nameNewWeapon;
    /// <summary>
    /// Tells the shared new-item panel whether it shows a bow (true) or an outfit (false), which
    /// decides what the equip button equips.
    /// </summary>
    public bool isEquipBow;

    //Starter Pack
    public GameObject iconStarterPack, iconNoelPack;

    // EffectGoldGift
    [Header("EffectGoldGift")]
    public Text goldAddEffectGoldGift;
    public ParticleSystem effectGoldGoldGift;

    // Get New Outfit Noti Panel
    public Text nameNewOutfitNotiPanel;

    // UpgradePanel
    [Header("Upgrade Panel")]
    public Transform bowParentUpgradePanel, arrowParentUpgradePanel;
    public Text nameUpgradePanel, damageAddedTxtUpgradePanel;

    // WatchAdsBonusPanel
    [Header("WatchAdsBonusPanel")]
    public Transform[] bowParentWatchAdsBonusPanel;
    public GameObject[] glowBtntWatchAdsBonusPanel, btnTabWatchAdsBonusPanel, claimTabWatchAdsBonusPanel, unClaimTabWatchAdsBonusPanel;
    /// <summary>
    /// Bow IDs of the five watch-ads tiers, loaded from IDBowBonusWatAdsBonusPanel or drawn once
    /// and saved by OnStartWatchAdsBonusPanel.
    /// </summary>
    public int[] idBowBonusWatAdsBonusPanel;
    /// <summary>
    /// Tab currently shown, 0 to 4. The tabs and arrows move it freely, while
    /// GameController.countWatchAdsBonus stays the next tier to claim.
    /// </summary>
    private int curBonusWatAdsBonusPanel;
    public GameObject maskWatchAdsBonusPanel;
    public Text txtWatchAdsBonusPanel;
    public Text raycastWatchAdsBonusPanel;
    public Transform contentWatchAdsBonusPanel, leftBtnWatchAdsBonusPanel, rightBtnWatchAdsBonusPanel;
    public GameObject watchAdsBonusIcon, watchAdsBonusIconWinPanel, watchAdsBonusIconLosePanel;
    /// <summary>
    /// Set when a tier was claimed from the watch-ads panel with tiers left, so closing the reward
    /// panels returns to it.
    /// </summary>
    private bool isOpenWatchAdsPanel;

    // GetVideoRewardPanel
    [Header("GetVideoRewardPanel")]
    public Transform bowParentGetVideoRewardPanel;
    public Text shieldBonusGetVideoRewardPanel, healBonusGetVideoRewardPanel;
    public GameObject coin1GetVideoRewardPanel, coin2GetVideoRewardPanel, healGetVideoRewardPanel, shieldGetVideoRewardPanel;

    //SkeletonGraphic
    [Header("Skeleton Graphic")]
    public SkeletonGraphicAnimtion animOutfit;
    public SkeletonGraphicAnimtion animGetNewWeapon;
    public SkeletonGraphicAnimtion animEndWinGame;

    // Coroutine
    private Coroutine coInfoDmg;
    /// <summary>
    /// Handles checked and stopped before a new selection redraws the bars, so an older bar
    /// animation cannot keep writing after the change.
    /// </summary>
    private Coroutine coInfoHp;

    /// <summary>
    /// Runs before any Start: registers the singleton, points the sound manager at this object's
    /// AudioSource and fills texts. The language index is set to 3 and saved every time this
    /// component wakes, replacing whatever was stored under Language.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        SoundAndAudioManager.instance.otherSource = GetComponent<AudioSource>();

        // Minutes between free gifts. A missing key reads as 0, which makes the countdown already
        // elapsed so the gift is ready at once.
        timeGift = PlayerPrefs.GetInt("TimeOfGift");

        // Four gold slots of the completion spin; slot 4 is the bow and has no gold value.
        curGoldBonus = new int[4];

        GameController.instance.language = 3;
        PlayerPrefs.SetInt("Language", GameController.instance.language);
        LanguageManager.instance.SetLanguageTxt();
        SetControlSettingPanel();
        SetLanguageSettingPanel();
        SetBestScoreTxtMainPanel();
        SetLevelTxtMainPanel();
        SetFbTxtSettingPanel();
        SetInsTxtSettingPanel();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Stored before any mirroring so OnStartModeCampain can flip it for right-hand control.
        startPosItem = item.position;

        // Chang BG
        ChangeBGInGame();

        // Get Vip Content Anchors
        lastAxisContent = contentVipAccess.GetChild(contentVipAccess.childCount - 1).GetComponent<RectTransform>().anchoredPosition.x;
        // Remembers the first four card positions for ResetVipAccessScroll; the VIP content needs
        // at least four children.
        for (int i = 0; i < 4; i++)
        {
            startAnchorVipContentChild[i] = contentVipAccess.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
        }

        // Get BowUnlokceds
        int[] curBowUnlocked = PlayerPrefsX.GetIntArray("BowUnlocked");
        // Each saved entry is one copy, so each occurrence of an ID adds one to bowPiece; the
        // first copy is what makes the bow owned.
        for (int i = 0; i < curBowUnlocked.Length; i++)
        {
            bowUnlockeds.Add(curBowUnlocked[i]);
            UpgradeManager.instance.bowPiece[curBowUnlocked[i]]++;
        }

        // Get OutfitUnlokceds
        int[] curOutfitUnlocked = PlayerPrefsX.GetIntArray("OutfitUnlocked");
        for (int i = 0; i < curOutfitUnlocked.Length; i++)
        {
            outfitUnlockeds.Add(curOutfitUnlocked[i]);
        }

        // Get BlackList
        bowBlackLists.Clear();
        // Reload the saved round so the boss list and the in-game boss names match what was saved.
        int[] curBowBoss = PlayerPrefsX.GetIntArray("BowBoss");
        for (int i = 0; i < curBowBoss.Length; i++)
        {
            bowBlackLists.Add(curBowBoss[i]);
        }
        outfitBlackLists.Clear();
        int[] curOutfitBoss = PlayerPrefsX.GetIntArray("OutfitBoss");
        for (int i = 0; i < curOutfitBoss.Length; i++)
        {
            outfitBlackLists.Add(curOutfitBoss[i]);
        }
        // A new round is built when none is saved or when the level has moved past endLv, for
        // example startLv 12, endLv 15 and level 16.
        if (bowBlackLists.Count == 0 || GameController.instance.endLv < GameController.instance.level)
        {
            RandomBlackList();
        }

        // Show Starter Pack
        if (PlayerPrefs.GetInt("IsStarterPack") == 1)
        {
            iconStarterPack.SetActive(false);
        }

        // A bought Noel pack hides its menu icon, as the starter pack check above does for its
        // own.
        if (PlayerPrefs.GetInt("IsNoelPack") == 1)
        {
            iconNoelPack.SetActive(false);
        }

        // typePack is the next tier on offer: 0 VIP, 1 Pro, 2 Master. Any other value, which is 3
        // after buying Master, hides the VIP entry button.
        switch (GameController.instance.typePack)
        {
            case 0:
                {
                    vipAccessContentMainPanel.SetActive(true);
                    proAccessContentMainPanel.SetActive(false);
                    masterAccessContentMainPanel.SetActive(false);
                }
                break;
            case 1:
                {
                    vipAccessContentMainPanel.SetActive(false);
                    proAccessContentMainPanel.SetActive(true);
                    masterAccessContentMainPanel.SetActive(false);
                    vipAccessSettingPanel.gameObject.SetActive(false);
                }
                break;
            case 2:
                {
                    vipAccessContentMainPanel.SetActive(false);
                    proAccessContentMainPanel.SetActive(false);
                    masterAccessContentMainPanel.SetActive(true);
                    vipAccessSettingPanel.gameObject.SetActive(false);
                }
                break;
            default:
                {
                    vipAccessMainPanel.gameObject.SetActive(false);
                    vipAccessSettingPanel.gameObject.SetActive(false);
                }
                break;
        }

        // Show Watch Ad Bonus
        if (GameController.instance.countWatchAdsBonus < 5)
        {
            // There are five watch-ads tiers; the three entry icons stay visible while any tier is
            // unclaimed.
            watchAdsBonusIcon.SetActive(true);
            watchAdsBonusIconLosePanel.SetActive(true);
            watchAdsBonusIconWinPanel.SetActive(true);
        }
        else
        {
            watchAdsBonusIcon.SetActive(false);
            watchAdsBonusIconLosePanel.SetActive(false);
            watchAdsBonusIconWinPanel.SetActive(false);
        }

        // Texts are refreshed again here, after the saved values above have been read.
        LanguageManager.instance.SetLanguageTxt();
        SetGoldTxtMainPanel(GameController.instance.gold);
        SetBestScoreTxtMainPanel();
        SetLevelTxtMainPanel();
        SetScoreTxtModeCampain(GameController.instance.score);
        SetControlSettingPanel();
        SetSoundSettingPanel();
        SetMusicSettingPanel();
        SetLanguageSettingPanel();
        SetFbTxtSettingPanel();
        SetInsTxtSettingPanel();
        // Builds bowlockeds before OnHome counts it for the bow progress bar.
        OnStartBowStorePanel();
        // No slot won yet; -2 matches no slot index from 0 to 4, so the first spin is not
        // adjusted.
        giftRewarded = -2;
        // Scans outfit missions so OnHome's notices and the new-outfit queue are current before
        // the menu shows.
        UpdateListOutfitUnlockeds();
        OnHome();

        // Check NoAds
        CheckNoAds();
    }

    /// <summary>
    /// The gift timer runs on the fixed step so each call adds exactly Time.fixedDeltaTime to the
    /// saved total.
    /// </summary>
    private void FixedUpdate()
    {
        SetTimeGiftText();
    }

    // Update is called once per frame
    void Update()
    {
        // Variable Start Gift
        if (isRandomGift)
        {
            // This is the spin animation. curGift climbs toward spinTarget one step every 0.1 s, and the
            // slot shown is curGift % 5. For example, spinTarget 22 starting from 0 takes 22 steps and
            // stops on slot 2.
            if (curGift < spinTarget)
            {
                // Frame time accumulates until it passes 0.1 s, then one step is taken and the
                // timer restarts from zero.
                curTime += Time.deltaTime;
                if (curTime > 0.1f)
                {
                    curTime = 0f;
                    curGift++;
                    // Jumps over the slot already won so a respin does not light it: with slot 2
                    // won, a step from 21 to 22 (slot 2) moves on to 23.
                    if (curGift % 5 == giftRewarded)
                    {
                        curGift++;
                    }
                    // Lights the new slot, killing any colour tween left on it and restoring
                    // white.
                    gift[curGift % 5].gameObject.SetActive(true);
                    gift[curGift % 5].GetComponent<Image>().DOKill();
                    gift[curGift % 5].GetComponent<Image>().color = Color.white;
                    // Hides the slot lit before this step; when the previous number was the
                    // skipped slot, the one that was lit is two numbers back.
                    if (curGift > 0)
                    {
                        if ((curGift - 1) % 5 == giftRewarded)
                        {
                            if (curGift > 1)
                            {
                                gift[(curGift - 2) % 5].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            gift[(curGift - 1) % 5].gameObject.SetActive(false);
                        }
                    }
                    // One tick sound per step.
                    SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.spin);
                }
            }
            else
            {
                // EndRandomGiftCompleteBlackList clears isRandomGift before its first wait, so
                // this branch starts it only once per spin.
                StartCoroutine(EndRandomGiftCompleteBlackList());
            }
        }
        // End Gift
    }
    // End Update

    #region Effect Debug
    public void PressedIconFalconMainPanel()
    {
        // Opens a fixed store listing through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/details?id=invaders.os.galaxy.space.shooter.attack.classic");
    }
    #endregion

    // MainPanel Controller

    #region OnGetBG
    public void ChangeBGInGame()
    {
        // rdBG selects one matching set: the same index picks the background sprite for both
        // screens and both cloud sprites.
        bgInGame.GetComponent<Image>().sprite = GameController.instance.bg[GameController.instance.rdBG];
        bgMainPanel.GetComponent<Image>().sprite = GameController.instance.bg[GameController.instance.rdBG];
        for (int i = 0; i < cloudImg1.Length; i++)
        {
            cloudImg1[i].sprite = GameController.instance.cloud1[GameController.instance.rdBG];
            cloudImg2[i].sprite = GameController.instance.cloud2[GameController.instance.rdBG];
        }
    }
    #endregion

    #region Onhome
    /// <summary>
    /// Refreshes the main menu's cross-promotion icon, progress bars and store notices from current
    /// unlock data; called after most panels close so the menu reflects purchases and rewards.
    /// </summary>
    public void OnHome()
    {
        // The icon shows only when cross promotion is enabled and the menu-icon flag is 1;
        // otherwise its parent is hidden.
        if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableCrossPromotion && LormeTix.CrossPromotion.CrossPromotionController.instance.EnableIconOnMenu == 1)
        {
            CrossPromotionManager.instance.ShowIcon(CrossPromotionManager.instance.sprIconMainPanel);
        }
        else
        {
            CrossPromotionManager.instance.sprIconMainPanel.transform.parent.gameObject.SetActive(false);
        }
        // Round progress is levels cleared over round length: startLv 12, endLv 15 and level 14
        // give (14 - 12) / 4 = 0.5.
        progressBlackListMainPanel.fillAmount = (float)(GameController.instance.level - GameController.instance.startLv) / (GameController.instance.endLv - GameController.instance.startLv + 1);
        int outfitCount = outfitUnlockeds.Count;
        // Bow collection counts 30 regular bows minus those still locked, plus each special bow
        // held (VIP 1, starter 1, Noel 2, daily reward 1), over 35 in all.
        int bowStoreCount = (30 - bowlockeds.Count);
        if (GameController.instance.isVipAccess == 1)
        {
            bowStoreCount++;
            outfitCount++;
        }
        if (PlayerPrefs.GetInt("IsStarterPack") == 1)
        {
            bowStoreCount++;
        }
        if (PlayerPrefs.GetInt("IsNoelPack") == 1)
        {
            bowStoreCount += 2;
            outfitCount++;
        }
        if (PlayerPrefs.GetInt("IsRewarded") == 1)
        {
            bowStoreCount += 1;
        }
        progressBowStoreMainPanel.fillAmount = (float)bowStoreCount / 35;
        // Outfits count the unlocked IDs plus the VIP and Noel outfits, over 20.
        progressOutfitMainPanel.fillAmount = (float)outfitCount / 20;

        //Daily Bonus
        DailyBonusManager.instance.UpdateMissionIconOnHome();

        // Check Notice Shop Store
        noticeOutfitStore.SetActive(SetNoticeOutfitStorePanel());
        // Badges show when some outfit upgrade is affordable or some bow holds enough pieces to
        // upgrade.
        noticeBowStore.SetActive(SetNoticeBowStorePanel());
    }
    #endregion

    #region Set Button Lick's Mainpanel
    /// <summary>
    /// Settings replace the main menu; PressedBackBtnSettingPanel rescans missions before bringing
    /// it back.
    /// </summary>
    public void PressedSettingBtnMainPanel()
    {
        mainPanel.SetActive(false);
        settingPanel.SetActive(true);
    }

    // OpenModeCampaign
    public void PressedModeCampainBtnMainPanel()
    {
        // The whole switch to gameplay sits inside the callback handed to the interstitial call,
        // so the match starts only when the bridge invokes it.
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            mainPanel.SetActive(false);
            bgMainPanel.SetActive(false);
            item.gameObject.SetActive(true);
            bgInGame.SetActive(true);
            modeCampainPanel.SetActive(true);
            Manager.instance.OnStartGameModeCampain();
            OnStartModeCampain();
            GameController.instance.stateGame = StateGame.RunningGame;
            // Background music restarts only when sound is unmuted, by re-enabling the sound
            // manager's AudioSource that the end-of-match handlers disable.
            if (GameController.instance.sound == ControlSound.Unmute)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0f;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(false, callBack);
    }
    // OpenMode2Player
    public void PressedMode2PlayerBtnMainPanel()
    {
        // Same flow as the campaign button, for the two-player mode, with the interstitial
        // callback starting the match.
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            mainPanel.SetActive(false);
            bgMainPanel.SetActive(false);
            item.gameObject.SetActive(true);
            bgInGame.SetActive(true);
            mode2PlayerPanel.SetActive(true);
            Manager.instance.OnStartGameMode2Player();
            OnStartMode2Player();
            GameController.instance.stateGame = StateGame.RunningGame;
            if (GameController.instance.sound == ControlSound.Unmute)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0f;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(false, callBack);
    }
    // OpenVipAccess
    public void PressedVipAccessBtnMainPanel()
    {
        // VIP panel setup: pack info and prices first, then the carousel reset, then the panel is
        // shown and its opening animation replayed from the start.
        goldPanel.SetActive(false);
        vipAccessPanel.GetComponent<VipAccessScroll>().SetInfoPack();
        vipAccessPanel.GetComponent<VipAccessScroll>().SetPricePack();
        ResetVipAccessScroll();
        vipAccessPanel.SetActive(true);
        vipAccessAnim.Play(0, 0, 0f);
        // Highlights card 0 without sliding, since ResetVipAccessScroll has just set
        // curBenefitVipAccess to 0.
        SetOuterGlowVipAccessPanel(false, false);
    }
    public void PressedNoelPackBtnMainPanel()
    {
        // The gold panel is hidden while the Noel pack panel is open.
        goldPanel.SetActive(false);
        noelPackPanel.SetActive(true);
    }
    // OpenBlackList
    public void PressedBlackListBtnMainPanel()
    {
        // Rebuilds and shows the boss list of the current round.
        OnStartBlackListPanel(false);
    }
    // OpenOutfit
    public void PressedOutFitBtnMainPanel()
    {
        // watchAdsOutfitPanel is turned on at each open, so its 70-gold video can be taken once
        // per visit.
        mainPanel.SetActive(false);
        outfitPanel.SetActive(true);
        watchAdsOutfitPanel.SetActive(true);
        OnStartOutfitPanel();
        // A negative currentOutfit means no outfit is worn; the preview then uses skin "0".
        if (GameController.instance.currentOutfit < 0)
        {
            animOutfit.SetSkinAndWeapon("0", Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        }
        else
        {
            animOutfit.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().idAnim, Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        }
        animOutfit.OnCompleteTweenEndAnim();

        // Damage grows by 30% of base per bow level: base 10 at level 2 gives 10 + 2 * 0.3 * 10 =
        // 16, filling 16 / 25 = 0.64.
        float bowDamage = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] > 0)
        {
            bowDamage += UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * 0.3f * bowDamage;
        }
        progressDmgOutfit.fillAmount = bowDamage / 25;

        // HP starts at 6 and adds 1 per outfit level over a scale of 60, so level 3 fills 9 / 60 =
        // 0.15; no outfit stays at 6.
        float hpOutfit = 6.0f;
        if (GameController.instance.currentOutfit >= 0)
        {
            if (UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit] > 0)
            {
                hpOutfit += 1.0f * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
            }
        }
        progressHpOutfit.fillAmount = hpOutfit / 60;

        SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);

        JalvenorCoiLamCCGiKoBiet.instance.OnStartShop();
    }

    // OpenBowStore
    public void PressedBowStoreBtnMainPanel()
    {
        // Lock states are rebuilt each time the bow store opens, then the equipped bow's info,
        // bars and upgrade counter are drawn.
        mainPanel.SetActive(false);
        bowStorePanel.SetActive(true);
        OnStartBowStorePanel();
        SetValueInfoBowSelecetedBowStorePanel(GameController.instance.currentBow, false);
        // Same 6 plus 1 per level HP formula as the outfit panel, so the HP bar matches across
        // both stores.
        float hpOutfit = 6.0f;
        if (GameController.instance.currentOutfit >= 0)
        {
            if (UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit] > 0)
            {
                hpOutfit += 1.0f * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
            }
        }
        progressHpBowStore.fillAmount = hpOutfit / 60;
        // Damage bar uses base * (1 + 0.3 * level) over 25, as on the outfit panel.
        float bowDamage = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] > 0)
        {
            bowDamage += UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * 0.3f * bowDamage;
        }
        progressDmgBowStore.fillAmount = bowDamage / 25;
        SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);
        // The preview is swapped only when the bow parent already holds one; with an empty parent
        // nothing is spawned here, and the arrow parent is assumed to hold a child whenever the
        // bow parent does.
        if (bowParentSelectedBowStore.childCount > 0)
        {
            bowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
            Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().bowUI.Spawn(bowParentSelectedBowStore, Vector3.zero).transform.localScale = Vector3.one;
            arrowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
            Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().arrowUI.Spawn(arrowParentSelectedBowStore).transform.localScale = Vector3.one;
        }

        animBowSelectedBowStore.GetComponent<BowUIAnim>().OnStartMove();

        JalvenorCoiLamCCGiKoBiet.instance.OnStartShop();
    }
    // OpenCoinStore
    public void PressedCoinStoreMainPanel()
    {
        // The coin store replaces the main menu; its back button decides where to return.
        mainPanel.SetActive(false);
        coinStorePanel.SetActive(true);
    }
    #endregion

    #region SetMaterial
    /// <summary>
    /// The gold label shows the plain number with no separators.
    /// </summary>
    public void SetGoldTxtMainPanel(int gold)
    {
        goldTxtMainPanel.text = string.Empty + gold;
    }
    public void SetLevelTxtMainPanel()
    {
        levelTxtMainPanel.text = LanguageManager.instance.level + " " + GameController.instance.level;
    }
    public void SetBestScoreTxtMainPanel()
    {
        bestScoreTxtMainPanel.text = LanguageManager.instance.best + ": " + GameController.instance.bestScore;
    }
    /// <summary>
    /// Advances the saved gift timer on each fixed step and formats the countdown. The saved float
    /// keeps elapsed time across sessions, but it grows only while the app is running.
    /// </summary>
    public void SetTimeGiftText()
    {
        // Once collected, the timer neither advances nor displays.
        if (isGiftCollected)
            return;
        // Time is added before the visibility check, so the gift keeps counting while other panels
        // cover the menu.
        PlayerPrefs.SetFloat("TimeGift", PlayerPrefs.GetFloat("TimeGift") + Time.fixedDeltaTime);
        if (!mainPanel.activeSelf)
            return;
        // Seconds left are the interval in seconds minus elapsed seconds rounded up: 10 minutes
        // with 125.3 s elapsed gives 600 - 126 = 474, shown as 07 54.
        timeGiftCur = timeGift * 60 - (int)Mathf.Ceil(PlayerPrefs.GetFloat("TimeGift"));
        if (timeGiftCur <= 0)
        {
            // A change of state clears the animation guard so SetGiftBtnMainPanel sets the new
            // loop once.
            if (stateGift == StateGift.Idle)
            {
                isRunGiftAnim = false;
            }
            SetGiftBtnMainPanel(true);
            timeGiftTxt.text = "00 00";
        }
        else
        {
            if (stateGift == StateGift.Open)
            {
                isRunGiftAnim = false;
            }
            SetGiftBtnMainPanel(false);
            int min = timeGiftCur / 60;
            int sec = timeGiftCur % 60;
            // Minutes and seconds are each padded to two digits; minutes above 99 print in full.
            if (min < 10)
            {
                if (sec < 10)
                {
                    timeGiftTxt.text = "0" + min + " 0" + sec;
                }
                else
                {
                    timeGiftTxt.text = "0" + min + " " + sec;
                }
            }
            else
            {
                if (sec < 10)
                {
                    timeGiftTxt.text = min + " 0" + sec;
                }
                else
                {
                    timeGiftTxt.text = min + " " + sec;
                }
            }
        }
    }
    // SetGiftMainPanel
    public void SetGiftBtnMainPanel(bool isActive)
    {
        // Open makes the gift tappable and loops the open animation; otherwise taps are blocked
        // and the idle loop plays. The animation is set only while isRunGiftAnim is false.
        if (isActive)
        {
            giftMainPanel.raycastTarget = true;
            stateGift = StateGift.Open;
            if (!isRunGiftAnim)
            {
                giftAnim.AnimationState.SetAnimation(0, "open", true);
                isRunGiftAnim = true;
            }
        }
        else
        {
            giftMainPanel.raycastTarget = false;
            stateGift = StateGift.Idle;
            if (!isRunGiftAnim)
            {
                giftAnim.AnimationState.SetAnimation(0, "idle", true);
                isRunGiftAnim = true;
            }
        }
    }
    /// <summary>
    /// Rolls 30 to 49 gold (integer Random.Range excludes the top), scales it by the best tier
    /// owned, shows it on the gold effect panel and lengthens the next interval. This method itself
    /// does not change GameController.gold.
    /// </summary>
    public void PressedGiftBtnMainPanel()
    {
        //Gift
        int giftGold = Random.Range(30, 50);
        // Master doubles, Pro adds half and VIP a third, with integer division: a roll of 45
        // becomes 90, 67 or 60.
        if (GameController.instance.isMasterAccess == 1)
        {
            giftGold += giftGold;
        }
        else if (GameController.instance.isProAccess == 1)
        {
            giftGold += giftGold / 2;
        }
        else if (GameController.instance.isVipAccess == 1)
        {
            giftGold += giftGold / 3;
        }
        goldAddEffectGoldGift.text = "+" + giftGold;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        EffectGoldGiftPanel.SetActive(true);
        effectGoldGoldGift.Play();
        // The interval goes 5, 10, 15, 20 minutes and then stays at 20; any other saved value, 0
        // included, moves straight to 20.
        if (timeGift == 5)
        {
            timeGift = 10;
            PlayerPrefs.SetInt("TimeOfGift", 10);
        }
        else if (timeGift == 10)
        {
            timeGift = 15;
            PlayerPrefs.SetInt("TimeOfGift", 15);
        }
        else if (timeGift == 15)
        {
            timeGift = 20;
            PlayerPrefs.SetInt("TimeOfGift", 20);
        }
        else
        {
            timeGift = 20;
            PlayerPrefs.SetInt("TimeOfGift", 20);
        }
        // Restarts the countdown from the new interval.
        PlayerPrefs.SetFloat("TimeGift", 0f);
    }
    #endregion

    #region Vip Access Panel
    /// <summary>
    /// Opens the watch-ads tier panel from the main menu button.
    /// </summary>
    public void PressedWatchAdsBonusMainPanel()
    {
        OnStartWatchAdsBonusPanel();
    }
    /// <summary>
    /// Returns the carousel to card 0: content back to the origin, the four cards to their Start
    /// positions, and the glow tween and info of the card that was focused closed.
    /// </summary>
    public void ResetVipAccessScroll()
    {
        contentVipAccess.anchoredPosition3D = Vector3.zero;
        for (int i = 0; i < 4; i++)
        {
            contentVipAccess.GetChild(i).GetComponent<RectTransform>().anchoredPosition = startAnchorVipContentChild[i];
        }

        // The card to close is the unwrapped focus index mod 4.
        switch (curBenefitVipAccess % 4)
        {
            case 0:
                {
                    outerGlowArmor.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    infoArmor.SetActive(false);
                }
                break;
            case 1:
                {
                    outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    infoDailyGift.SetActive(false);
                }
                break;
            case 2:
                {
                    outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    infoMoney.SetActive(false);
                }
                break;
            case 3:
                {
                    outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    infoRemoveAds.SetActive(false);
                }
                break;
        }
        curBenefitVipAccess = 0;
        // lastAxisContent goes back to the last child's x, matching the restored layout.
        lastAxisContent = contentVipAccess.GetChild(contentVipAccess.childCount - 1).GetComponent<RectTransform>().anchoredPosition.x;
    }
    /// <summary>
    /// Highlights card curBenefitVipAccess mod 4 (0 armour, 1 daily gift, 2 money, 3 remove ads)
    /// and turns off a neighbour: card index + 1 when isLeft, index - 1 otherwise, with card 0 also
    /// clearing the remove-ads card in both cases. With isDoTween it slides the content 581 units
    /// per card, so index 2 goes to x = -1162.
    /// </summary>
    public void SetOuterGlowVipAccessPanel(bool isLeft, bool isDoTween)
    {
        switch (curBenefitVipAccess % 4)
        {
            case 0:
                {
                    outerGlowArmor.SetActive(true);
                    // Only card 0 restarts the Spine bow animation on the panel, once, without
                    // looping.
                    animVipPanel.AnimationState.SetAnimation(0, "BOW", false);
                    infoArmor.SetActive(true);
                    outerGlowRemoveAds.SetActive(false);
                    infoRemoveAds.SetActive(false);
                    outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    outerGlowArmor.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                    if (isLeft)
                    {
                        outerGlowDailyGift.SetActive(false);
                        infoDailyGift.SetActive(false);
                        outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    }
                }
                break;
            case 1:
                {
                    outerGlowDailyGift.SetActive(true);
                    infoDailyGift.SetActive(true);
                    outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                    if (isLeft)
                    {
                        outerGlowMoney.SetActive(false);
                        infoMoney.SetActive(false);
                        outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    }
                    else
                    {
                        outerGlowArmor.SetActive(false);
                        infoArmor.SetActive(false);
                        outerGlowArmor.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    }
                }
                break;
            case 2:
                {
                    outerGlowMoney.SetActive(true);
                    infoMoney.SetActive(true);
                    outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                    if (isLeft)
                    {
                        outerGlowRemoveAds.SetActive(false);
                        infoRemoveAds.SetActive(false);
                        outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    }
                    else
                    {
                        outerGlowDailyGift.SetActive(false);
                        infoDailyGift.SetActive(false);
                        outerGlowDailyGift.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    }
                }
                break;
            case 3:
                {
                    if (!isLeft)
                    {
                        outerGlowMoney.SetActive(false);
                        infoMoney.SetActive(false);
                        outerGlowMoney.transform.parent.GetComponent<TweenUI>().OnEndScaleUpdate();
                    }
                    outerGlowRemoveAds.SetActive(true);
                    infoRemoveAds.SetActive(true);
                    outerGlowRemoveAds.transform.parent.GetComponent<TweenUI>().OnStartScaleUpdate();
                }
                break;
        }
        if (isDoTween)
        {
            if (isLeft)
            {
                // A linear 0.5 s slide; the end callback differs by direction because a different
                // card has to be moved.
                contentVipAccess.DOAnchorPos3D(new Vector3(-581 * (curBenefitVipAccess), contentVipAccess.anchoredPosition3D.y, contentVipAccess.anchoredPosition3D.z), 0.5f).SetEase(Ease.Linear).OnComplete(OnEndScrollLeftVipAccessPanel);
            }
            else
            {
                contentVipAccess.DOAnchorPos3D(new Vector3(-581 * (curBenefitVipAccess), contentVipAccess.anchoredPosition3D.y, contentVipAccess.anchoredPosition3D.z), 0.5f).SetEase(Ease.Linear).OnComplete(OnEndScrollRightVipAccessPanel);
            }
        }
    }
    /// <summary>
    /// After moving forward, the card that has just scrolled off (index - 1 mod 4) is placed one
    /// width past lastAxisContent. With cards at 0, 581, 1162, 1743 and focus moved to 1, card 0
    /// goes to 2324 and becomes the new end.
    /// </summary>
    public void OnEndScrollRightVipAccessPanel()
    {
        // Restarts the panel's auto-scroll timing after each slide.
        vipAccessPanel.GetComponent<VipAccessScroll>().ResetAutoScroll();
        // Update
        if (curBenefitVipAccess % 4 == 0)
        {
            // At index 0 mod 4 the card behind is card 3.
            contentVipAccess.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(lastAxisContent + 581f, contentVipAccess.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
            lastAxisContent = contentVipAccess.GetChild(3).GetComponent<RectTransform>().anchoredPosition.x;
        }
        else
        {
            contentVipAccess.GetChild(curBenefitVipAccess % 4 - 1).GetComponent<RectTransform>().anchoredPosition = new Vector2(lastAxisContent + 581f, contentVipAccess.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
            lastAxisContent = contentVipAccess.GetChild(curBenefitVipAccess % 4 - 1).GetComponent<RectTransform>().anchoredPosition.x;
        }
    }
    /// <summary>
    /// After moving back, card (index + 1) mod 4 is placed 2324 units, four widths of 581, before
    /// lastAxisContent, and its x becomes the new reference.
    /// </summary>
    public void OnEndScrollLeftVipAccessPanel()
    {
        vipAccessPanel.GetComponent<VipAccessScroll>().ResetAutoScroll();
        // Update
        contentVipAccess.GetChild((curBenefitVipAccess + 1) % 4).GetComponent<RectTransform>().anchoredPosition = new Vector2(lastAxisContent - 2324, contentVipAccess.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
        lastAxisContent = contentVipAccess.GetChild((curBenefitVipAccess + 1) % 4).GetComponent<RectTransform>().anchoredPosition.x;
    }
    /// <summary>
    /// Closing the VIP panel brings the gold panel back, which the open handlers hid.
    /// </summary>
    public void PressedBackBtnVipAccesPanel()
    {
        vipAccessPanel.SetActive(false);
        goldPanel.SetActive(true);
    }
    /// <summary>
    /// Buys the next tier the player lacks, VIP then Pro then Master, and grants it in the purchase
    /// callback. The callback applies rewards only when the returned string equals the requested
    /// product ID.
    /// </summary>
    public void PressedGetVipAccessPanel()
    {
        int typePack = 0;
        // VIP ownership is read from GameController, while Pro and Master are read from
        // PlayerPrefs.
        if (GameController.instance.isVipAccess != 1)
        {
            typePack = 0;
        }
        else if (PlayerPrefs.GetInt("IsProAccess") != 1)
        {
            typePack = 1;
        }
        else if (PlayerPrefs.GetInt("IsMasterAccess") != 1)
        {
            typePack = 2;
        }
        string sku = string.Empty;
        UnityStringEvent callBack = new UnityStringEvent();
        switch (typePack)
        {
            case 0:
                {
                    sku = "expert_package_499";
                    // The lambda captures sku, which is not reassigned after this point, so the
                    // comparison uses this case's product ID.
                    callBack.AddListener(delegate (string result)
                    {
                        if (result.Equals(sku))
                        {
                            GameController.instance.isVipAccess = 1;
                            PlayerPrefs.SetInt("IsVipAccess", GameController.instance.isVipAccess);
                            // VIP equips outfit index 18 and unlocks bow slot 30 through the
                            // shared new-item panel.
                            GameController.instance.currentOutfit = 18;
                            PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
                            vipAccessContentMainPanel.SetActive(false);
                            proAccessContentMainPanel.SetActive(true);
                            masterAccessContentMainPanel.SetActive(false);
                            vipAccessSettingPanel.gameObject.SetActive(false);
                            vipAccessPanel.SetActive(false);
                            GetBowUnlockBowStorePanel(bowUI[30]);
                            OnHome();
                            goldPanel.SetActive(true);
                            // Starts the VIP no-ads day count that CheckNoAds parses back with
                            // DateTime.Parse.
                            PlayerPrefs.SetString("LastOpenDayVIP", System.DateTime.Now.Date.ToString());
                            // The next tier on offer becomes Pro.
                            GameController.instance.typePack = 1;
                            LanguageManager.instance.SetLanguageVipAccess();
                        }
                    });
                    // PurchaseVipAccess
                    LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku, callBack);
                }
                break;
            case 1:
                {
                    sku = "pro_pack_vesion_mrbow_999";
                    callBack.AddListener(delegate (string result)
                    {
                        if (result.Equals(sku))
                        {
                            GameController.instance.isProAccess = 1;
                            PlayerPrefs.SetInt("IsProAccess", GameController.instance.isProAccess);
                            vipAccessContentMainPanel.SetActive(false);
                            proAccessContentMainPanel.SetActive(false);
                            masterAccessContentMainPanel.SetActive(true);
                            vipAccessSettingPanel.gameObject.SetActive(false);
                            vipAccessPanel.SetActive(false);
                            // Pro adds three copies of bow 30, counted as spare pieces once the
                            // bow is owned, plus 3000 gold through the counting effect.
                            for (int i = 0; i < 3; i++)
                            {
                                bowUnlockeds.Add(30);
                                UpgradeManager.instance.bowPiece[30]++;
                                PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
                            }
                            RunEffectGold(3000, true);
                            OnHome();
                            goldPanel.SetActive(true);
                            PlayerPrefs.SetString("LastOpenDayPro", System.DateTime.Now.Date.ToString());
                            GameController.instance.typePack = 2;
                            LanguageManager.instance.SetLanguageVipAccess();
                        }
                    });

                    // PurchaseVipAccess
                    LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku, callBack);
                }
                break;
            case 2:
                {
                    sku = "master_pack_mrbow_1999";
                    callBack.AddListener(delegate (string result)
                    {
                        if (result.Equals(sku))
                        {
                            GameController.instance.isMasterAccess = 1;
                            PlayerPrefs.SetInt("IsMasterAccess", GameController.instance.isMasterAccess);
                            vipAccessMainPanel.gameObject.SetActive(false);
                            vipAccessSettingPanel.gameObject.SetActive(false);
                            vipAccessPanel.SetActive(false);
                            // Master adds six copies of bow 30 and 6000 gold.
                            for (int i = 0; i < 6; i++)
                            {
                                bowUnlockeds.Add(30);
                                UpgradeManager.instance.bowPiece[30]++;
                                PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
                            }
                            RunEffectGold(6000, true);
                            OnHome();
                            goldPanel.SetActive(true);
                            PlayerPrefs.SetString("LastOpenDayMaster", System.DateTime.Now.Date.ToString());
                            // 3 matches no offer case in Start, so the VIP entry stays hidden on
                            // later launches.
                            GameController.instance.typePack = 3;
                            LanguageManager.instance.SetLanguageVipAccess();
                        }
                    });
                    // PurchaseVipAccess
                    LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku, callBack);
                }
                break;
        }

        Debug.Log("HIen thi ten goi mua len xem nao     :" + sku);
    }

    /// <summary>
    /// Returns whether the no-ads period of the current tier is still running: VIP lasts 3 counted
    /// days, Pro 7 and Master 14. A day counts when the app is opened on a date at least one day
    /// after the saved one, so a five-day absence counts once.
    /// </summary>
    public bool CheckNoAds()
    {
        if (GameController.instance.isVipAccess == 1 && PlayerPrefs.GetInt("DayOpenVIP") < 3)
        {
            // A missing date defaults to today, giving a difference of 0 days and no count.
            System.DateTime oldDate = System.DateTime.Parse(PlayerPrefs.GetString("LastOpenDayVIP", System.DateTime.Now.Date.ToString()));
            System.DateTime newDate = System.DateTime.Now.Date;
            lastOpenedDaysVIP = (newDate - oldDate).Days;

            // VIP bought on day D: opening on D+1 makes the count 1, D+2 makes 2, and D+3 reaches
            // 3, which ends VIP's period.
            if (lastOpenedDaysVIP >= 1)
            {
                PlayerPrefs.SetInt("DayOpenVIP", PlayerPrefs.GetInt("DayOpenVIP") + 1);
                PlayerPrefs.SetString("LastOpenDayVIP", System.DateTime.Now.Date.ToString());
                // When VIP's count runs out, Pro's period starts today if Pro is owned; otherwise
                // no tier is left and false is returned.
                if (PlayerPrefs.GetInt("DayOpenVIP") >= 3)
                {
                    if (PlayerPrefs.GetInt("IsProAccess") == 1)
                    {
                        PlayerPrefs.SetString("LastOpenDayPro", System.DateTime.Now.Date.ToString());
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Still inside VIP's window, including a same-day call, so no-ads holds.
            return true;
        }
        else if (PlayerPrefs.GetInt("IsProAccess") == 1 && PlayerPrefs.GetInt("DayOpenPro") < 7)
        {
            // Pro branch: the same day counting with a limit of 7, handing over to Master's date
            // when it runs out.
            System.DateTime oldDate = System.DateTime.Parse(PlayerPrefs.GetString("LastOpenDayPro", System.DateTime.Now.Date.ToString()));
            System.DateTime newDate = System.DateTime.Now.Date;
            if ((newDate - oldDate).Days >= 1)
            {
                PlayerPrefs.SetInt("DayOpenPro", PlayerPrefs.GetInt("DayOpenPro") + 1);
                PlayerPrefs.SetString("LastOpenDayPro", System.DateTime.Now.Date.ToString());
                if (PlayerPrefs.GetInt("DayOpenPro") >= 7)
                {
                    if (PlayerPrefs.GetInt("IsMasterAccess") == 1)
                    {
                        PlayerPrefs.SetString("LastOpenDayMaster", System.DateTime.Now.Date.ToString());
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        else if (PlayerPrefs.GetInt("IsMasterAccess") == 1 && PlayerPrefs.GetInt("DayOpenMaster") < 14)
        {
            // Master branch with a limit of 14; no tier follows it.
            System.DateTime oldDate = System.DateTime.Parse(PlayerPrefs.GetString("LastOpenDayMaster", System.DateTime.Now.Date.ToString()));
            System.DateTime newDate = System.DateTime.Now.Date;
            if ((newDate - oldDate).Days >= 1)
            {
                PlayerPrefs.SetInt("DayOpenMaster", PlayerPrefs.GetInt("DayOpenMaster") + 1);
                PlayerPrefs.SetString("LastOpenDayMaster", System.DateTime.Now.Date.ToString());
                if (PlayerPrefs.GetInt("DayOpenMaster") >= 14)
                {
                    return false;
                }
            }
            return true;
        }

        // No tier with days left.
        return false;
    }
    #endregion

    #region BlackListPanel
    /// <summary>
    /// Rebuilds one row per level of the current round, each with the boss skin, outfit, bow, name
    /// and a defeat stamp for levels already beaten, revealed one after another.
    /// </summary>
    public void OnStartBlackListPanel(bool isComplete)
    {
        blackListPanel.SetActive(true);
        int start = 0;
        int end = 0;
        rewardBtnBlackList.SetActive(false);
        // Destroy All Child
        foreach (Transform child in contentParentBlackList)
        {
            // Destroy takes effect at the end of the frame, so the loop can walk the children
            // while queuing them and the new rows are added beside them until then.
            Destroy(child.gameObject);
        }

        start = GameController.instance.startLv;
        end = GameController.instance.endLv;
        // end - start + 1 rows; outfitBlackLists and bowBlackLists must be at least that long,
        // which RandomBlackList provides.
        for (int i = 0; i <= end - start; i++)
        {
            // Row layout used below: child 0 holds the outfit slot (0), bow slot (1), defeat stamp
            // (2) and name text (3).
            GameObject bossRow = Instantiate(contentBlackList, contentParentBlackList);
            bossRow.transform.GetChild(0).GetChild(0).GetComponent<AddOutfitStickMan>().SetSkinStickManUI(Manager.instance.outfitOfPlayers[outfitBlackLists[i]].outfit.GetComponent<OufitController>().skin);
            Instantiate(Manager.instance.outfitOfPlayers[outfitBlackLists[i]].outfit.GetComponent<OufitController>().outfitUI, bossRow.transform.GetChild(0).GetChild(0));
            Instantiate(Manager.instance.bows[bowBlackLists[i]].GetComponent<BowScript>().bowUI, bossRow.transform.GetChild(0).GetChild(1));
            // Rows past the number of beaten levels hide the stamp. With start 12, end 15 and
            // level 14, (14 - 12) % 4 = 2, so rows 0 and 1 get stamps and rows 2 and 3 do not.
            if (i + 1 > (GameController.instance.level - start) % (end - start + 1))
            {
                bossRow.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                // Stamps start after all rows have begun to appear: with 4 rows that is 1.25 s
                // plus 0.25 s per row.
                StartCoroutine(bossRow.GetComponent<BlackListUI>().SetBossDefeat((end - start + 2) * 0.25f + 0.25f * i));
            }
            bossRow.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = Manager.instance.outfitOfPlayers[outfitBlackLists[i]].outfit.GetComponent<OufitController>().nameOutfit;
            // Rows appear 0.25 s apart.
            StartCoroutine(bossRow.GetComponent<BlackListUI>().OnStartBlackList(0.25f * i));
        }
    }

    public void PressedBackBtnBlackListPanel()
    {
        // Back from the boss list goes straight to the main menu.
        blackListPanel.SetActive(false);
        mainPanel.SetActive(true);
    }
    /// <summary>
    /// The reward button opens the completion panel with the spin.
    /// </summary>
    public void PressedRewardBlackListPanel()
    {
        OnCompleteBlackListPanel(true);
    }
    #endregion

    #region Item Store Panel
    /// <summary>
    /// The coin store may be opened over the bow or outfit store; closing it refreshes whichever is
    /// underneath, or returns to the main menu.
    /// </summary>
    public void PressedBackBtnCoinStorePanel()
    {
        coinStorePanel.SetActive(false);
        // Purchases may have completed outfit missions, so the list is rescanned first.
        UpdateListOutfitUnlockeds();
        OnHome();
        if (bowStorePanel.activeSelf)
        {
            bowStorePanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
            SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);
        }
        else if (outfitPanel.activeSelf)
        {
            outfitPanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
            SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);
        }
        else
        {
            mainPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Switches to the item tab and shows the other tab in its shadow state.
    /// </summary>
    public void PressedItemTabCoinStore()
    {
        itemTabCoinStore.SetActive(true);
        itemTabShadowCoinStore.SetActive(false);
        coinTabCoinStore.SetActive(false);
        coinTabShadowCoinStore.SetActive(true);
        scrollItemCoinStore.SetActive(true);
        scrollCoinCoinStore.SetActive(false);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButton);
    }
    /// <summary>
    /// Mirror of the item tab handler for the coin tab.
    /// </summary>
    public void PressedCoinTabCoinStore()
    {
        coinTabCoinStore.SetActive(true);
        coinTabShadowCoinStore.SetActive(false);
        itemTabCoinStore.SetActive(false);
        itemTabShadowCoinStore.SetActive(true);
        scrollItemCoinStore.SetActive(false);
        scrollCoinCoinStore.SetActive(true);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButton);
    }

    // PurchaseCoin
    public void PressedBuyCoinCoinStore(int index)
    {
        switch (index)
        {
            case 0:
                {
                    Debug.LogError("此处广告点接口已移除，仍有对象想要调用（This AD point interface is removed, which still called）");
                }
                break;
            case 1:
                {
                    Debug.LogError("此处支付点接口已移除，仍有对象想要调用（This AD point interface is removed, which still called）");
                }
                break;
            case 2:
                {
                    Debug.LogError("此处支付点接口已移除，仍有对象想要调用（This AD point interface is removed, which still called）");
                }
                break;
            case 3:
                {
                    Debug.LogError("此处支付点接口已移除，仍有对象想要调用（This AD point interface is removed, which still called）");
                }
                break;
            case 4:
                {
                    // Requests rewarded video placement 3; with no SystemCaller instance the press
                    // does nothing.
                    if (SingletonNoMono<SystemCaller>.Instance != null)
                    {
                        SingletonNoMono<SystemCaller>.Instance.RewardVideo("3");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Adds 1000 gold through the counting effect.
    /// </summary>
    public void CoinStoreCoinAdsReward()
    {
        StartCoroutine(EffectCoinMoneyPanel(1000, true));
    }

    // PurchaseItem
    public void PressedBuyItemCoinStore(int index)
    {
        switch (index)
        {
            case 0:
                {
                    // Requests rewarded video placement 1.
                    if (SingletonNoMono<SystemCaller>.Instance != null)
                    {
                        SingletonNoMono<SystemCaller>.Instance.RewardVideo("1");
                    }
                }
                break;
            case 1:
                {
                    // WatchVideoCoinStore
                    if (SingletonNoMono<SystemCaller>.Instance != null)
                    {
                        // Requests rewarded video placement 2.
                        SingletonNoMono<SystemCaller>.Instance.RewardVideo("2");
                    }
                }
                break;
            case 2:
                {
                    Debug.LogError("此处支付点接口已移除，仍有对象想要调用（This AD point interface is removed, which still called）");
                }
                break;
        }
    }
    /// <summary>
    /// Adds five heal items and saves the new count.
    /// </summary>
    public void CoinStoreHealAdsReward()
    {
        GameController.instance.heal += 5;
        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
    }
    /// <summary>
    /// Adds five shield items and saves the new count.
    /// </summary>
    public void CoinStoreShieldAdsReward()
    {
        GameController.instance.shield += 5;
        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
    }
    #endregion

    #region CompletePanel

    // CompleteBlackListPanel
    public void OnCompleteBlackListPanel(bool isRandom)
    {
        // Add Old Item
        oldOutfitBlackLists.Clear();
        // The finished round is copied out before RandomBlackList replaces the live lists with the
        // next round.
        oldBowBlackLists.Clear();
        for (int i = 0; i < outfitBlackLists.Count; i++)
        {
            oldOutfitBlackLists.Add(outfitBlackLists[i]);
        }
        for (int i = 0; i < bowBlackLists.Count; i++)
        {
            oldBowBlackLists.Add(bowBlackLists[i]);
        }
        // The next round is created and saved now, while the completion panel still shows the old
        // one.
        RandomBlackList();
        // Gold slots start from their base values on every completion.
        for (int i = 0; i < goldBonus.Length; i++)
        {
            curGoldBonus[i] = goldBonus[i];
        }
        // Refresh pricing starts over for this panel.
        countRefresh = 0;

        StartCoroutine(OnCompleteBlackListPanelCoroutine(isRandom));
    }
    /// <summary>
    /// Builds and opens the completion panel after 0.25 s. With isRandom false it only waits and
    /// ends, leaving the new round saved but the panel closed.
    /// </summary>
    public IEnumerator OnCompleteBlackListPanelCoroutine(bool isRandom)
    {
        yield return new WaitForSeconds(0.25f);
        if (!isRandom)
            yield break;
        // One respin is allowed per completion.
        isSpinAgain = true;
        // Refreshes bow lock states before a bow can be won.
        OnStartBowStorePanel();
        spinAgain.SetActive(false);
        spinCompleteBlackList.SetActive(true);
        tradeCompleteBlackList.SetActive(false);
        // The first refresh ever is free; after that the refresh button asks for a video.
        if (PlayerPrefs.GetInt("IsFreeRefresh") == 0)
        {
            freeRefreshCompleteBlackList.SetActive(true);
            watchAdsRefreshCompleteBlackList.SetActive(false);
        }
        else
        {
            freeRefreshCompleteBlackList.SetActive(false);
            watchAdsRefreshCompleteBlackList.SetActive(true);
        }
        // Claim and refresh buttons start at scale zero.
        claimCompleteBlackList.transform.localScale = Vector3.zero;
        refreshCompleteBlackList.transform.localScale = Vector3.zero;
        backCompleteBlackList.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            if (i == 4)
            {
                if (bowCompleteBlackList.transform.childCount > 0)
                {
                    Destroy(bowCompleteBlackList.transform.GetChild(0).gameObject);
                }
                // Integer Random.Range, so bow IDs 1 to 11.
                rdBowCompleteBlackList = Random.Range(1, 12);
                Instantiate(bowUI[rdBowCompleteBlackList].character, bowCompleteBlackList.transform);
            }
            else
            {
                goldBonusTxt[i].text = string.Empty + curGoldBonus[i];
            }
        }
        completeBlackListPanel.SetActive(true);

        for (int i = 0; i < oldOutfitBlackLists.Count; i++)
        {
            GameObject bossRow = Instantiate(contentBlackList, contentCompleteBlackList);
            bossRow.transform.GetChild(0).GetChild(0).GetComponent<AddOutfitStickMan>().SetSkinStickManUI(Manager.instance.outfitOfPlayers[oldOutfitBlackLists[i]].outfit.GetComponent<OufitController>().skin);
            Instantiate(Manager.instance.outfitOfPlayers[oldOutfitBlackLists[i]].outfit.GetComponent<OufitController>().outfitUI, bossRow.transform.GetChild(0).GetChild(0));
            Instantiate(Manager.instance.bows[oldBowBlackLists[i]].GetComponent<BowScript>().bowUI, bossRow.transform.GetChild(0).GetChild(1));
            // All rows but the last show their stamp at once; the last, the boss just beaten, gets
            // its stamp after (rows + 1) * 0.25 s, which is 1.25 s for 4 rows.
            if (i < oldOutfitBlackLists.Count - 1)
            {
                bossRow.transform.GetChild(0).GetChild(2).GetChild(0).transform.localScale = Vector3.one;
                bossRow.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                StartCoroutine(bossRow.GetComponent<BlackListUI>().SetEndBossDefeat((oldOutfitBlackLists.Count + 1) * 0.25f));
            }
            bossRow.transform.GetChild(0).GetChild(3).GetComponent<Text>().text = Manager.instance.outfitOfPlayers[oldOutfitBlackLists[i]].outfit.GetComponent<OufitController>().nameOutfit;
            StartCoroutine(bossRow.GetComponent<BlackListUI>().OnStartBlackList(0.25f * i));
        }
    }
    // Start Random BlackList
    public void RandomBlackList()
    {
        // RandomStartLevel
        int countOutfitBlacklist = 3;
        // Round length by level: 3 up to level 9, 4 for levels 10 to 21, 5 after that.
        if (GameController.instance.level <= 9)
        {
            countOutfitBlacklist = 3;
        }
        else if (GameController.instance.level > 9 && GameController.instance.level <= 21)
        {
            countOutfitBlacklist = 4;
        }
        else
        {
            countOutfitBlacklist = 5;
        }
        // The round spans startLv to endLv inclusive, so level 12 gives 12 to 15.
        GameController.instance.startLv = GameController.instance.level;
        PlayerPrefs.SetInt("StartLv", GameController.instance.startLv);
        GameController.instance.endLv = GameController.instance.level + countOutfitBlacklist - 1;
        PlayerPrefs.SetInt("EndLv", GameController.instance.endLv);

        bowBlackLists.Clear();
        // Local lists are kept for saving; the member lists are filled in the same loops.
        List<int> bowBoss = new List<int>();
        outfitBlackLists.Clear();
        List<int> outfitBoss = new List<int>();
        // Bow pool by bands of 18 levels: 1 to 17 use bow1, 18 to 35 bow2Discrete, 36 to 53
        // bow2Together followed by bow3Discrete, and later levels bow3Together.
        int sectorGamePlay = GameController.instance.level / 18;
        switch (sectorGamePlay)
        {
            case 0:
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    // Rotates through the pool from level - 1: level 12 with a pool of 8 takes
                    // indices 3, 4, 5, 6 for its four bosses.
                    int index = (((GameController.instance.level - 1) + i) % GameController.instance.bow1.Count);
                    bowBoss.Add(GameController.instance.bow1[index]);
                    bowBlackLists.Add(GameController.instance.bow1[index]);
                }
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    // Outfit indices cycle through 0 to 17 from level - 1, so level 17 with four
                    // bosses gives 16, 17, 0, 1.
                    int index = (((GameController.instance.level - 1) + i) % 18);
                    outfitBoss.Add(index);
                    outfitBlackLists.Add(index);
                }
                break;
            case 1:
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    int index = (((GameController.instance.level - 1) + i) % GameController.instance.bow2Discrete.Count);
                    bowBoss.Add(GameController.instance.bow2Discrete[index]);
                    bowBlackLists.Add(GameController.instance.bow2Discrete[index]);
                }
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    int index = (((GameController.instance.level - 1) + i) % 18);
                    outfitBoss.Add(index);
                    outfitBlackLists.Add(index);
                }
                break;
            case 2:
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    // The two lists act as one pool: indices below bow2Together's count read it,
                    // higher ones read bow3Discrete shifted down by that count.
                    int index = (((GameController.instance.level - 1) + i) % (GameController.instance.bow2Together.Count + GameController.instance.bow3Discrete.Count));
                    if (index < GameController.instance.bow2Together.Count)
                    {
                        bowBoss.Add(GameController.instance.bow2Together[index]);
                        bowBlackLists.Add(GameController.instance.bow2Together[index]);
                    }
                    else
                    {
                        bowBoss.Add(GameController.instance.bow3Discrete[index - GameController.instance.bow2Together.Count]);
                        bowBlackLists.Add(GameController.instance.bow3Discrete[index - GameController.instance.bow2Together.Count]);
                    }
                }
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    int index = (((GameController.instance.level - 1) + i) % 18);
                    outfitBoss.Add(index);
                    outfitBlackLists.Add(index);
                }
                break;
            default:
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    int index = (((GameController.instance.level - 1) + i) % GameController.instance.bow3Together.Count);
                    bowBoss.Add(GameController.instance.bow3Together[index]);
                    bowBlackLists.Add(GameController.instance.bow3Together[index]);
                }
                for (int i = 0; i < countOutfitBlacklist; i++)
                {
                    int index = (((GameController.instance.level - 1) + i) % 18);
                    outfitBoss.Add(index);
                    outfitBlackLists.Add(index);
                }
                break;
        }
        // Saved so Start can restore the same round.
        PlayerPrefsX.SetIntArray("BowBoss", bowBoss.ToArray());
        PlayerPrefsX.SetIntArray("OutfitBoss", outfitBoss.ToArray());
    }

    /// <summary>
    /// Closes the completion panel and resets spin state so the next completion starts fresh.
    /// </summary>
    public void PressedBackBtnCompleteBlackListPanel()
    {
        foreach (Transform child in contentCompleteBlackList)
        {
            Destroy(child.gameObject);
        }
        // The animator is set back to its first state so it replays next time.
        animCompleteBlackList.SetBool("IsRun", false);
        animCompleteBlackList.Play(0, 0, 0f);
        completeBlackListPanel.SetActive(false);
        // -2 marks no slot won for the next panel's first spin.
        giftRewarded = -2;
        // Hides the slot lit at the end of the last spin.
        gift[curGift % 5].gameObject.SetActive(false);
        for (int i = 0; i < giftRewardedImg.Length; i++)
        {
            giftRewardedImg[i].gameObject.SetActive(false);
        }
        // Rewards from the panel may complete outfit missions, so the list is rescanned before the
        // menu refresh.
        UpdateListOutfitUnlockeds();
        OnHome();
    }
    /// <summary>
    /// Started by the claim button and by the respin reward, each with a 0.25 s wait before the
    /// target is drawn.
    /// </summary>
    public IEnumerator RandomGiftCompleteBlackList(float waitTime)
    {
        Debug.LogError("Tips: RandomGiftCompleteBlackList");
        yield return new WaitForSeconds(waitTime);
        spinTarget = Random.Range(minRd, maxRd);
        float roll = Random.Range(0f, 1f);
        // The target step count decides the winning slot through spinTarget % 5. The odds are: 20 gives
        // slot 0 at 26%, 21 gives slot 1 at 28%, 22 gives slot 2 at 24%, 23 gives slot 3 at 18%,
        // and 24 gives slot 4 (the bow) at 4%.
        if (roll < 0.04f)
        {
            spinTarget = 24;
        }
        else if (roll < 0.30f)
        {
            spinTarget = 20;
        }
        else if (roll < 0.58f)
        {
            spinTarget = 21;
        }
        else if (roll < 0.82f)
        {
            spinTarget = 22;
        }
        else
        {
            spinTarget = 23;
        }
        // On a respin the slot already won is stepped back by one, so it cannot be won twice.
        // giftRewarded is -2 before any spin, and -2 never equals spinTarget % 5, so the first spin is
        // never adjusted. The != 0 check is needed because slot 0 is handled below by starting the
        // spin from 1.
        if (spinTarget % 5 == giftRewarded && giftRewarded != 0)
        {
            spinTarget -= 1;
        }
        // When slot 0 was won, the spin starts on slot 1 instead of 0, so the lit starting slot is
        // not the claimed one.
        if (giftRewarded == 0)
        {
            curGift = 1;
        }
        else
        {
            curGift = 0;
        }
        // Kills any colour tween left from the last win before showing the starting slot in white.
        gift[curGift % 5].gameObject.SetActive(true);
        gift[curGift % 5].GetComponent<Image>().DOKill();
        gift[curGift % 5].GetComponent<Image>().color = Color.white;
        // Setting this flag hands the animation over to Update, which advances one slot every 0.1
        // s until curGift reaches spinTarget.
        isRandomGift = true;
    }
    /// <summary>
    /// Records the slot the spin stopped on, flashes it after 0.25 s and opens the trade offer 1.5
    /// s later.
    /// </summary>
    public IEnumerator EndRandomGiftCompleteBlackList()
    {
        // Cleared before the first wait so Update does not start this coroutine again.
        isRandomGift = false;
        giftRewarded = curGift % 5;
        yield return new WaitForSeconds(0.25f);
        gift[giftRewarded].GetComponent<TweenUI>().OnStartTweenColor();
        yield return new WaitForSeconds(1.5f);
        OnTradeCompleteBlackList();
    }
    /// <summary>
    /// Sets up the trade offer shown after a spin. While watch-ads tiers remain, the item won can
    /// be swapped for the next tier's bow; once all five tiers are claimed, the offer is coin for
    /// coin.
    /// </summary>
    public void OnTradeCompleteBlackList()
    {
        if (GameController.instance.countWatchAdsBonus >= 5)
        {
            coinToTrade.SetActive(true);
            coinFromTrade.SetActive(true);
            bowFromTrade.gameObject.SetActive(false);
            bowToTradeParent.gameObject.SetActive(false);
        }
        else
        {
            bowToTradeParent.gameObject.SetActive(true);
            if (bowToTrade.childCount > 0)
            {
                Destroy(bowToTrade.GetChild(0).gameObject);
            }
            // The offered bow is the next unclaimed tier's, from idBowBonusWatAdsBonusPanel.
            GameObject bowChild = Instantiate(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].character, bowToTrade);
            bowChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            bowChild.transform.localPosition = Vector3.zero;
            coinToTrade.SetActive(false);
            // Slots 0 to 3 are gold, so the from side shows a coin; slot 4 shows the bow that was
            // won.
            if (curGift % 5 < 4)
            {
                coinFromTrade.SetActive(true);
                bowFromTrade.gameObject.SetActive(false);
            }
            else
            {
                coinFromTrade.SetActive(false);
                bowFromTrade.gameObject.SetActive(true);
                if (bowFromTrade.childCount > 0)
                {
                    Destroy(bowFromTrade.GetChild(0).gameObject);
                }
                GameObject bowFromChild = Instantiate(bowUI[rdBowCompleteBlackList].character, bowFromTrade);
                bowFromChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                bowFromChild.transform.localPosition = Vector3.zero;
            }
        }
        tradeCompleteBlackList.SetActive(true);
    }
    /// <summary>
    /// Declining pays out the slot won.
    /// </summary>
    public void PressedNoTrade()
    {
        tradeCompleteBlackList.SetActive(false);
        EndCompleteBlackList();
    }
    /// <summary>
    /// Requests placement 5; the accepted trade is applied by PressedYesTradeAdsReward.
    /// </summary>
    public void PressedYesTrade()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("5");
        }
    }
    /// <summary>
    /// Applies an accepted trade instead of the slot won. With all tiers claimed, a gold slot pays
    /// double (120 becomes 240) and the bow slot pays 500; otherwise the next tier's bow is
    /// granted, which also advances countWatchAdsBonus.
    /// </summary>
    public void PressedYesTradeAdsReward()
    {
        tradeCompleteBlackList.SetActive(false);
        if (GameController.instance.countWatchAdsBonus >= 5)
        {
            if (curGift % 5 < 4)
            {
                goldAddEffectGoldGift.text = "+" + curGoldBonus[curGift % 5] * 2;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                EffectGoldGiftPanel.SetActive(true);
                effectGoldGoldGift.Play();
            }
            else
            {
                goldAddEffectGoldGift.text = "+" + 500;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                EffectGoldGiftPanel.SetActive(true);
                effectGoldGoldGift.Play();
            }
        }
        else
        {
            // false keeps the watch-ads panel from reopening after the reward panel closes.
            GetVideoRewardWatchAdsBonusPanel(false);
        }
        // The respin button appears only while the respin is still unused.
        spinAgain.SetActive(isSpinAgain);
        backCompleteBlackList.SetActive(true);
        // Marks the slot as claimed.
        giftRewardedImg[giftRewarded].SetActive(true);
    }
    /// <summary>
    /// Pays out the slot won without a trade: its gold for slots 0 to 3, the shown bow for slot 4,
    /// or 250 gold when the bow holder is inactive.
    /// </summary>
    public void EndCompleteBlackList()
    {
        if (curGift % 5 < 4)
        {
            goldAddEffectGoldGift.text = "+" + curGoldBonus[curGift % 5];
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            EffectGoldGiftPanel.SetActive(true);
            effectGoldGoldGift.Play();
        }
        else if (bowCompleteBlackList.activeSelf)
        {
            GetBowUnlockBowStorePanel(bowUI[rdBowCompleteBlackList]);
        }
        else
        {
            goldAddEffectGoldGift.text = "+" + 250;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
            EffectGoldGiftPanel.SetActive(true);
            effectGoldGoldGift.Play();
        }
        spinAgain.SetActive(isSpinAgain);
        backCompleteBlackList.SetActive(true);
        giftRewardedImg[giftRewarded].SetActive(true);
    }
    /// <summary>
    /// Requests placement 11 for a respin.
    /// </summary>
    public void PressedSpinAgainCompleteBlackListPanel()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("11");
        }
    }
    /// <summary>
    /// Uses up the respin, counts the video in WatchAds, hides the current slot and spins again.
    /// </summary>
    public void SpinAgainCompleteBlackListPanelAdsReward()
    {
        isSpinAgain = false;
        PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
        spinAgain.SetActive(false);
        gift[curGift % 5].gameObject.SetActive(false);
        StartCoroutine(RandomGiftCompleteBlackList(0.25f));
    }

    /// <summary>
    /// The first refresh ever is free and sets IsFreeRefresh; later ones go through video placement
    /// 10.
    /// </summary>
    public void PressedRefreshBtnCompleteBlackListPanel()
    {
        if (PlayerPrefs.GetInt("IsFreeRefresh") == 0)
        {
            freeRefreshCompleteBlackList.SetActive(false);
            watchAdsRefreshCompleteBlackList.SetActive(true);
            PlayerPrefs.SetInt("IsFreeRefresh", 1);
            RefreshBonus();
        }
        else
        {
            // SpinBonusRefresh
            if (SingletonNoMono<SystemCaller>.Instance != null)
            {
                SingletonNoMono<SystemCaller>.Instance.RewardVideo("10");
            }
        }
    }

    /// <summary>
    /// The refresh is applied only once the video reward reaches this method.
    /// </summary>
    public void RefreshBtnCompleteBlackListPanelAdsReward()
    {
        RefreshBonus();
    }

    /// <summary>
    /// Rerolls the four gold slots and the bow slot. The first three refreshes on a panel draw 2x
    /// to 4x the base (top excluded), later ones 4x to 8x; a base of 50 gives 100 to 199, then 200
    /// to 399.
    /// </summary>
    public void RefreshBonus()
    {
        countRefresh++;
        for (int i = 0; i < 5; i++)
        {
            if (i == 4)
            {
                if (bowCompleteBlackList.transform.childCount > 0)
                {
                    Destroy(bowCompleteBlackList.transform.GetChild(0).gameObject);
                }
                rdBowCompleteBlackList = Random.Range(1, 12);
                Instantiate(bowUI[rdBowCompleteBlackList].character, bowCompleteBlackList.transform);
            }
            else
            {
                if (countRefresh < 4)
                {
                    curGoldBonus[i] = Random.Range(goldBonus[i] * 2, goldBonus[i] * 4);
                }
                else
                {
                    curGoldBonus[i] = Random.Range(goldBonus[i] * 4, goldBonus[i] * 8);
                }
                goldBonusTxt[i].text = string.Empty + curGoldBonus[i];
            }
        }
    }

    /// <summary>
    /// Starts the first spin of this panel and allows one respin after it.
    /// </summary>
    public void PressedClaimBtnCompleteBlackList()
    {
        isSpinAgain = true;
        StartCoroutine(RandomGiftCompleteBlackList(0.25f));
        spinCompleteBlackList.SetActive(false);
    }
    #endregion

    #region PolicyButton
    /// <summary>
    /// Opens the publisher's terms page through the platform's URL handler.
    /// </summary>
    public void PressedTermOfService()
    {
        Application.OpenURL("http://publisher.example/terms-of-service/");
    }
    /// <summary>
    /// Opens the publisher's privacy page through the platform's URL handler.
    /// </summary>
    public void PressedPrivacyPolicy()
    {
        Application.OpenURL("http://publisher.example/privacy-policy/");
    }
    #endregion

    #region OutfitStore
    /// <summary>
    /// True when some unlocked outfit is below level 6 and gold is strictly above its next upgrade
    /// cost, costUpgrade * 2^level; with cost 100 at level 2 that means more than 400.
    /// </summary>
    public bool SetNoticeOutfitStorePanel()
    {
        for (int i = 0; i < outfitUnlockeds.Count; i++)
        {
            // IDs are 1-based, so ID - 1 indexes the level and outfit arrays.
            if (UpgradeManager.instance.outfitLevel[outfitUnlockeds[i] - 1] < 6 && GameController.instance.gold > Manager.instance.outfitOfPlayers[outfitUnlockeds[i] - 1].outfit.GetComponent<OufitController>().costUpgrade * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[outfitUnlockeds[i] - 1]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Splits a stat into ten bar cells whose values each pick a colour. valueForOne = target / 10
    /// + 1, the first target / valueForOne cells get that value, the next gets the remainder and
    /// the rest stay 0: 23 gives 3,3,3,3,3,3,3,2,0,0 and 9 gives nine 1s and a 0.
    /// </summary>
    public int[] CaculateProgressDamageAndHPOutfitStore(int target)
    {
        int[] progress = new int[10];
        int valueForOne = target / 10 + 1;
        int count = target / valueForOne;
        for (int i = 0; i < 10; i++)
        {
            if (i < count)
            {
                progress[i] = valueForOne;
            }
            else
            {
                progress[i] = target - valueForOne * i;
                // Cells after the remainder keep the array's default of 0.
                break;
            }
        }
        return progress;
    }
    /// <summary>
    /// Refreshes lock state of every regular outfit slot and the VIP and Noel slots, then draws the
    /// stat bars for the equipped outfit.
    /// </summary>
    public void OnStartOutfitPanel()
    {
        infoObjOutfitPanel.SetActive(false);
        int outfitIndex = 0;
        outfitLockeds.Clear();
        foreach (Transform contentChild in contentOutfitPanel)
        {
            // Groups with more than two children are regular outfit rows; other groups hold one
            // special slot in child 0.
            if (contentChild.childCount > 2)
            {
                for (int j = 0; j < contentChild.childCount; j++)
                {
                    int missCount = 0;
                    for (int i = 0; i < outfitUnlockeds.Count; i++)
                    {
                        // Saved outfit IDs are 1-based, and outfitIndex counts slots from 0
                        // across every group with more than two children. The slot order in the
                        // scroll content has to match the outfit ID order.
                        if (outfitUnlockeds[i] - 1 == outfitIndex)
                        {
                            contentChild.GetChild(j).GetComponent<AccessoryUI>().UpdateMission(true, 0);
                            break;
                        }
                        missCount++;
                    }

                    // Not found in outfitUnlockeds, so locked, with the mission target chosen per
                    // block of six IDs: IDs 1 to 6 use valueAccessory[0] and 7 to 12
                    // valueAccessory[1].
                    if (missCount == outfitUnlockeds.Count)
                    {
                        contentChild.GetChild(j).GetComponent<AccessoryUI>().UpdateMission(false, outfitPanel.GetComponent<SuperScrollUI>().valueAccessory[((contentChild.GetChild(j).GetComponent<AccessoryUI>().ID - 1) / 6)]);
                        outfitLockeds.Add(contentChild.GetChild(j).GetComponent<AccessoryUI>());
                    }
                    outfitIndex++;
                }
            }
            // Update For Vip
            else if (contentChild.GetChild(0).GetComponent<AccessoryUI>().isVipAccess)
            {
                // The VIP outfit is usable and unmasked only while isVipAccess is 1.
                if (GameController.instance.isVipAccess == 1)
                {
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(false);
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().canUse = true;
                }
                else
                {
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(true);
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().canUse = false;
                }
                contentChild.GetChild(0).GetComponent<AccessoryUI>().SetLevelOutfit();
            }
            // Update For Noel
            else if (contentChild.GetChild(0).GetComponent<AccessoryUI>().isNoel)
            {
                // The Noel outfit is usable and unmasked only once IsNoelPack is 1.
                if (PlayerPrefs.GetInt("IsNoelPack") == 1)
                {
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(false);
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().canUse = true;
                }
                else
                {
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().mask.SetActive(true);
                    contentChild.GetChild(0).GetComponent<AccessoryUI>().canUse = false;
                }
                contentChild.GetChild(0).GetComponent<AccessoryUI>().SetLevelOutfit();
            }
        }
        outfitPanel.GetComponent<SuperScrollUI>().SetValueContentScroll();
        SetValueInfoOutfitSelectedOutfitStorePanel(GameController.instance.currentOutfit, false);
    }

    /// <summary>
    /// Rescans regular outfit slots for completed missions, queues them in newOutfits and announces
    /// the first. Only when nothing new unlocked can the rate prompt open, on exactly the fifth
    /// play and once per flag.
    /// </summary>
    public void UpdateListOutfitUnlockeds()
    {
        int outfitIndex = 0;
        newOutfits.Clear();
        outfitLockeds.Clear();
        foreach (Transform contentChild in contentOutfitPanel)
        {
            if (contentChild.childCount > 2)
            {

                for (int j = 0; j < contentChild.childCount; j++)
                {
                    int missCount = 0;
                    for (int i = 0; i < outfitUnlockeds.Count; i++)
                    {
                        if (outfitUnlockeds[i] - 1 == outfitIndex)
                        {
                            contentChild.GetChild(j).GetComponent<AccessoryUI>().UpdateMission(true, 0);
                            break;
                        }
                        missCount++;
                    }

                    if (missCount == outfitUnlockeds.Count)
                    {
                        // A non-null return marks a slot to announce; the queue keeps the order of
                        // discovery.
                        AccessoryUI newOutfit = contentChild.GetChild(j).GetComponent<AccessoryUI>().UpdateMission(false, outfitPanel.GetComponent<SuperScrollUI>().valueAccessory[((contentChild.GetChild(j).GetComponent<AccessoryUI>().ID - 1) / 6)]);
                        outfitLockeds.Add(contentChild.GetChild(j).GetComponent<AccessoryUI>());
                        if (newOutfit != null)
                        {
                            newOutfits.Add(newOutfit);
                        }
                    }
                    outfitIndex++;
                }
            }
        }

        // Only the first is shown now; the new-item panel's buttons pull the rest one at a time.
        if (newOutfits.Count > 0)
        {
            GetOutfitUnlockOutfitPanel(newOutfits[0]);
        }
        else
        {
            if (GameController.instance.countPlay == 5 && PlayerPrefs.GetInt("IsRate") == 0 && !GameController.instance.isShowRatePanel)
            {
                OpenRatePanel();
                GameController.instance.isShowRatePanel = true;
            }
        }
    }

    public void PressedBackBtnOutFitPanel()
    {
        outfitPanel.SetActive(false);
        mainPanel.SetActive(true);
        // Missions are rescanned on leaving so newly met outfits are announced on the menu.
        UpdateListOutfitUnlockeds();
        OnHome();
    }
    /// <summary>
    /// The cost is computed at the current level before UpgradeOutfit raises it: cost 100 charges
    /// 100 at level 0 and 200 for the next upgrade.
    /// </summary>
    public void PressedUpgradeOutfitStore()
    {
        StartCoroutine(EffectCoinMoneyPanel(-(Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().costUpgrade * (int)Mathf.Pow(2, UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit])), false));
        UpgradeManager.instance.UpgradeOutfit(GameController.instance.currentOutfit);
        animOutfit.OnUpgradeAnim();
        SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);
        SetValueInfoOutfitSelectedOutfitStorePanel(GameController.instance.currentOutfit, true);
        outfitUI[GameController.instance.currentOutfit].SetLevelOutfit();
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.upgrade);
    }
    /// <summary>
    /// Colours the HP and damage cells for outfit index ID (negative for none) with the equipped
    /// bow. HP is 6 + hpAdded + hpUpgraded * level, so a negative ID keeps 6.
    /// </summary>
    public void SetValueInfoOutfitSelectedOutfitStorePanel(int ID, bool isUpgrade)
    {
        Debug.Log(ID);

        float hpOutfit = 6.0f;
        if (ID >= 0)
        {
            hpOutfit += Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().hpAdded;
            if (UpgradeManager.instance.outfitLevel[ID] > 0)
            {
                hpOutfit += Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().hpUpgraded * UpgradeManager.instance.outfitLevel[ID];
            }
        }
        int[] valueColor = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(hpOutfit));
        for (int i = 0; i < 10; i++)
        {
            progressHpOutfitStore[i].color = colorLevelHp[valueColor[i]];
        }

        // Damage comes from the equipped bow, not from anything tied to ID.
        float bowDamage = Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] > 0)
        {
            bowDamage += 0.3f * UpgradeManager.instance.bowLevel[GameController.instance.currentBow] * bowDamage;
        }
        valueColor = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(bowDamage));
        for (int i = 0; i < 10; i++)
        {
            progressDamageOutfitStore[i].color = colorLevelHp[valueColor[i]];
        }
    }


    /// <summary>
    /// Sets the upgrade button's tint, clickability and label for outfit index ID. Only an owned
    /// outfit below level 6 with gold at or above costUpgrade * 2^level is clickable; locked ones
    /// show the price disabled, and max level or no outfit show a fixed text.
    /// </summary>
    public void SetValueUpgradeOutfitSelectedOufitStorePanel(int ID)
    {
        if (ID >= 0)
        {
            if (outfitUI[ID].canUse)
            {
                if (UpgradeManager.instance.outfitLevel[ID] < 6)
                {
                    if (GameController.instance.gold >= Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]))
                    {
                        upgradeBtnOutfitStore.raycastTarget = true;
                        upgradeBtnOutfitStore.color = enoughUpgrade;
                        goldEnoughUpgradeOutfitStore.text = string.Empty + (Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]));
                    }
                    else
                    {
                        upgradeBtnOutfitStore.color = notCanUpgrade;
                        upgradeBtnOutfitStore.raycastTarget = false;
                        goldEnoughUpgradeOutfitStore.text = string.Empty + (Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]));
                    }
                }
                else
                {
                    upgradeBtnOutfitStore.color = notCanUpgrade;
                    upgradeBtnOutfitStore.raycastTarget = false;
                    goldEnoughUpgradeOutfitStore.text = "马上到来";
                }
            }
            else
            {
                upgradeBtnOutfitStore.color = notCanUpgrade;
                upgradeBtnOutfitStore.raycastTarget = false;
                goldEnoughUpgradeOutfitStore.text = string.Empty + (Manager.instance.outfitOfPlayers[ID].outfit.GetComponent<OufitController>().costUpgrade * Mathf.Pow(2, UpgradeManager.instance.outfitLevel[ID]));
            }
        }
        else
        {
            upgradeBtnOutfitStore.color = notCanUpgrade;
            upgradeBtnOutfitStore.raycastTarget = false;
            goldEnoughUpgradeOutfitStore.text = "马上到来";
        }
    }

    // PressedOutfit
    public void PressedOutfitBtnOutfitPanel(AccessoryUI accessoryUI)
    {
        // Previews the pressed outfit with the equipped bow whether it is owned or not.
        animOutfit.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[accessoryUI.ID - 1].outfit.GetComponent<OufitController>().idAnim, Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        animOutfit.OnCompleteTweenEndAnim();
        // Mission text per language index 0 to 3; any other value leaves the previous text.
        switch (GameController.instance.language)
        {
            case 0:
                {
                    missionInfoCharOutfitPanel.text = accessoryUI.contentMission1;
                }
                break;
            case 1:
                {
                    missionInfoCharOutfitPanel.text = accessoryUI.contentMission2;
                }
                break;
            case 2:
                {
                    missionInfoCharOutfitPanel.text = accessoryUI.contentMission3;
                }
                break;
            case 3:
                {
                    missionInfoCharOutfitPanel.text = accessoryUI.contentMission4;
                }
                break;
        }
        // Stops any bar animation held in these fields before the bars are set again.
        if (coInfoDmg != null)
        {
            StopCoroutine(coInfoDmg);
        }
        if (coInfoHp != null)
        {
            StopCoroutine(coInfoHp);
        }
        SetValueUpgradeOutfitSelectedOufitStorePanel(accessoryUI.ID - 1);
        SetValueInfoOutfitSelectedOutfitStorePanel(accessoryUI.ID - 1, false);
        outfitSelectedTxtOutfitPanel.text = accessoryUI.nameOutfit;
        progressTxtInfoOutfitPanel.text = accessoryUI.valueCurrent + "/" + accessoryUI.valueMission;
        // Cast before dividing so 3 of 5 fills 0.6 instead of 0.
        progressInfoCharOutfitPanel.fillAmount = (float)accessoryUI.valueCurrent / accessoryUI.valueMission;
        // Owned outfits are equipped and saved at once; locked ones only move the highlight and,
        // when they carry a mission, show its info pinned to the slot.
        if (accessoryUI.canUse)
        {
            infoObjOutfitPanel.SetActive(false);
            if (curOutfitSelectedOutfitPanel != null)
            {
                curOutfitSelectedOutfitPanel.SetColorShopSlot();
            }
            curOutfitSelectedOutfitPanel = accessoryUI;
            curOutfitSelectedOutfitPanel.shopSlotImg.color = useColorOutfitPanel;
            GameController.instance.currentOutfit = accessoryUI.ID - 1;
            PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
        }
        else
        {
            if (accessoryUI.missionToAchiveOutFit != MissionToAchiveOutFit.None)
            {
                infoObjOutfitPanel.SetActive(true);
                infoObjOutfitPanel.transform.position = accessoryUI.pick.position;
                infoObjOutfitPanel.transform.GetComponent<InfoCharStoreUI>().parent = accessoryUI.pick;
            }
            else
            {
                infoObjOutfitPanel.SetActive(false);
            }
            if (curOutfitSelectedOutfitPanel != null)
            {
                curOutfitSelectedOutfitPanel.SetColorShopSlot();
            }
            curOutfitSelectedOutfitPanel = accessoryUI;
        }
    }
    /// <summary>
    /// Moves the bar from prevProgress toward progress in seven equal steps 0.02 s apart. A falling
    /// bar jumps to progress on the first step, since fill plus a negative step is still above the
    /// target.
    /// </summary>
    public IEnumerator SetAnimProgressInfoDamageOutfitPanel(float progress, float prevProgress)
    {
        progressDmgOutfit.fillAmount = prevProgress;
        int count = 7;
        for (int i = 0; i < count; i++)
        {
            if (progressDmgOutfit.fillAmount + ((progress - prevProgress) / count) > progress)
            {
                progressDmgOutfit.fillAmount = progress;
            }
            else
            {
                progressDmgOutfit.fillAmount += ((progress - prevProgress) / count);
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    /// <summary>
    /// Same stepping as the damage bar, for the HP bar.
    /// </summary>
    public IEnumerator SetAnimProgressInfoHpOutfitPanel(float progress, float prevProgress)
    {
        progressHpOutfit.fillAmount = prevProgress;
        int count = 7;
        for (int i = 0; i < count; i++)
        {
            if (progressHpOutfit.fillAmount + ((progress - prevProgress) / count) > progress)
            {
                progressHpOutfit.fillAmount = progress;
            }
            else
            {
                progressHpOutfit.fillAmount += ((progress - prevProgress) / count);
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    public void PressedInfoBtnOutfitPanel()
    {
        infoCharOutfitPanel.SetActive(true);
    }
    /// <summary>
    /// Shows the shared new-item panel for an outfit, marks it owned and saves the list, and
    /// remembers its ID for the equip button. isEquipBow false tells the panel's buttons this is an
    /// outfit.
    /// </summary>
    public void GetOutfitUnlockOutfitPanel(AccessoryUI newOutfit)
    {
        getNewWeaponPanel.SetActive(true);
        nameNewWeapon.text = newOutfit.nameOutfit;
        if (GameController.instance.music == ControlSound.Unmute)
        {
            // The panel's jingle plays only with music unmuted.
            getNewWeaponPanel.GetComponent<AudioSource>().Play();
        }
        animGetNewWeapon.gameObject.SetActive(true);
        newBowPanel.SetActive(true);
        effectNewBow.SetActive(true);
        outfitUnlockeds.Add(newOutfit.ID);
        newOutfit.canUse = true;
        newOutfit.shopSlotImg.color = newOutfit.unLockColor;
        newOutfit.nameOutfitTxt.color = newOutfit.lockColor;
        animGetNewWeapon.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[newOutfit.ID - 1].outfit.GetComponent<OufitController>().idAnim, Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
        animGetNewWeapon.OnStart(Manager.instance.outfitOfPlayers[newOutfit.ID - 1].outfit.GetComponent<OufitController>().idAnim, Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim, true);
        PlayerPrefsX.SetIntArray("OutfitUnlocked", outfitUnlockeds.ToArray());
        idCurrentOutfitUnlock = newOutfit.ID;
        // Clears a bow left over from an earlier bow announcement.
        if (newBowGetNewWeaponPanel.childCount > 0)
        {
            Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
        }
        outfitLockeds.Remove(newOutfit);
        isEquipBow = false;
    }

    public void PressedWatchVideooutfitPanel()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("8");
        }
    }
    /// <summary>
    /// Counts the video, shows +70 on the gold effect panel and hides the video button until the
    /// outfit panel is opened again.
    /// </summary>
    public void OutfitPanelAdsReward()
    {
        PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
        watchAdsOutfitPanel.SetActive(false);
        goldAddEffectGoldGift.text = "+" + 70;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        EffectGoldGiftPanel.SetActive(true);
        effectGoldGoldGift.Play();
    }
    #endregion

    #region BowStore
    /// <summary>
    /// Refreshes lock state of all bow slots. Groups with more than three children are regular bows
    /// whose order gives their 0-based ID; groups of two hold one special bow (VIP, starter pack or
    /// daily mission) and groups of three hold the two Noel bows.
    /// </summary>
    public void OnStartBowStorePanel()
    {
        watchAdsBowStorePanel.SetActive(true);
        int bowIndex = 0;
        bowlockeds.Clear();
        foreach (Transform contentChild in contentBowStorePanel)
        {
            if (contentChild.childCount > 3)
            {

                for (int j = 0; j < contentChild.childCount; j++)
                {
                    int missCount = 0;
                    for (int i = 0; i < bowUnlockeds.Count; i++)
                    {
                        // Bow IDs are 0-based, unlike outfit IDs.
                        if (bowUnlockeds[i] == bowIndex)
                        {
                            contentChild.GetChild(j).GetComponent<BowUI>().UpdateMission(true);
                            break;
                        }
                        missCount++;
                    }

                    if (missCount == bowUnlockeds.Count)
                    {
                        contentChild.GetChild(j).GetComponent<BowUI>().UpdateMission(false);
                        // bowlockeds feeds OnHome's collection count.
                        bowlockeds.Add(contentChild.GetChild(j).GetComponent<BowUI>());
                    }
                    bowIndex++;
                }
            }
            else if (contentChild.childCount == 2)
            {
                if (contentChild.GetChild(0).GetComponent<BowUI>().isVipAccess)
                {
                    if (GameController.instance.isVipAccess == 1)
                    {
                        contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                        contentChild.GetChild(0).GetComponent<BowUI>().canUse = true;
                    }
                    else
                    {
                        contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                        contentChild.GetChild(0).GetComponent<BowUI>().canUse = false;
                    }
                    contentChild.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                }
                else if (contentChild.GetChild(0).GetComponent<BowUI>().isStarterPack)
                {
                    if (PlayerPrefs.GetInt("IsStarterPack") == 1)
                    {
                        contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                        contentChild.GetChild(0).GetComponent<BowUI>().canUse = true;
                    }
                    else
                    {
                        contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                        contentChild.GetChild(0).GetComponent<BowUI>().canUse = false;
                    }
                    contentChild.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                }
                else if (contentChild.GetChild(0).GetComponent<BowUI>().isDailyMission)
                {
                    if (PlayerPrefs.GetInt("IsRewarded") == 1)
                    {
                        contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                        contentChild.GetChild(0).GetComponent<BowUI>().canUse = true;
                    }
                    else
                    {
                        contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                        contentChild.GetChild(0).GetComponent<BowUI>().canUse = false;
                    }
                    contentChild.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                }
            }
            // Update For Noel
            else if (contentChild.childCount == 3)
            {
                if (PlayerPrefs.GetInt("IsNoelPack") == 1)
                {
                    contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(false);
                    contentChild.GetChild(0).GetComponent<BowUI>().canUse = true;
                    contentChild.GetChild(1).GetComponent<BowUI>().mask.SetActive(false);
                    contentChild.GetChild(1).GetComponent<BowUI>().canUse = true;
                }
                else
                {
                    contentChild.GetChild(0).GetComponent<BowUI>().mask.SetActive(true);
                    contentChild.GetChild(0).GetComponent<BowUI>().canUse = false;
                    contentChild.GetChild(1).GetComponent<BowUI>().mask.SetActive(true);
                    contentChild.GetChild(1).GetComponent<BowUI>().canUse = false;
                }
                contentChild.GetChild(0).GetComponent<BowUI>().SetInfoBow();
                contentChild.GetChild(1).GetComponent<BowUI>().SetInfoBow();
            }
        }
        // The scroll is recalculated after the lock states change.
        bowStorePanel.GetComponent<SuperScrollUI>().SetValueContentScroll();
    }

    /// <summary>
    /// True when some bow has enough spare pieces: bowPiece - 1 at least 3 * (level + 1). At level
    /// 0 that means 4 copies, at level 1 seven.
    /// </summary>
    public bool SetNoticeBowStorePanel()
    {
        for (int i = 0; i < bowUI.Count; i++)
        {
            // Walks bowUI's count, so bowPiece and bowLevel must be at least that long.
            if (UpgradeManager.instance.bowPiece[i] - 1 >= (UpgradeManager.instance.bowLevel[i] + 1) * 3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Leaving the bow store refreshes the menu's progress and notices.
    /// </summary>
    public void PressedBackBtnBowStorePanel()
    {
        bowStorePanel.SetActive(false);
        mainPanel.SetActive(true);
        OnHome();
    }

    /// <summary>
    /// Swaps the preview to the pressed bow, updates texts and bars, and equips it if owned.
    /// </summary>
    public void PressedBowBtnBowStorePanel(BowUI bowSlot)
    {
        if (bowParentSelectedBowStore.childCount > 0)
        {
            bowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
            arrowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
        }
        Manager.instance.bows[bowSlot.ID].GetComponent<BowScript>().bowUI.Spawn(bowParentSelectedBowStore, Vector3.zero).transform.localScale = Vector3.one;
        Manager.instance.bows[bowSlot.ID].GetComponent<BowScript>().arrowUI.Spawn(arrowParentSelectedBowStore).transform.localScale = Vector3.one;
        animBowSelectedBowStore.GetComponent<BowUIAnim>().OnStartMove();
        bowSelected = bowSlot.ID;
        bowSelectedTxtBowStorePanel.text = bowSlot.nameBow;
        if (coInfoDmg != null)
        {
            StopCoroutine(coInfoDmg);
        }
        if (coInfoHp != null)
        {
            StopCoroutine(coInfoHp);
        }
        SetValueUpgradeBowSelectedBowStorePanel(bowSlot.ID);
        SetValueInfoBowSelecetedBowStorePanel(bowSlot.ID, false);
        // This animated HP bar adds a flat 2 per outfit level rather than hpUpgraded.
        float hpOutfit = 6.0f;
        if (GameController.instance.currentOutfit >= 0)
        {
            hpOutfit += Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().hpAdded;
            if (UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit] > 0)
            {
                hpOutfit += 2.0f * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
            }
        }
        // Animates from 0 to hp / 60, so 12 hp fills to 0.2.
        StartCoroutine(SetAnimProgressInfoHpBowStorePanel(hpOutfit / 60, 0f));
        infoNameBowStorePanel.text = bowSlot.nameBow;
        if (weaponSelectedBowStore.childCount > 0)
        {
            Destroy(weaponSelectedBowStore.GetChild(0).gameObject);
        }
        GameObject bowChild = Instantiate(bowSlot.character, weaponSelectedBowStore);
        bowChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        bowChild.transform.localPosition = Vector3.zero;
        if (bowSlot.canUse)
        {
            GameController.instance.currentBow = bowSlot.ID;
            PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
            // Regular bows get the info popup pinned to their slot; special bows open the
            // character info panel.
            if (!bowSlot.isStarterPack && !bowSlot.isVipAccess && !bowSlot.isDailyMission && !bowSlot.isNoel)
            {
                infoObjBowStorePanel.SetActive(true);
                infoObjBowStorePanel.transform.position = bowSlot.pick.position;
                infoObjBowStorePanel.transform.GetComponent<InfoCharStoreUI>().parent = bowSlot.pick;
            }
            else
            {
                infoCharBowStorePanel.SetActive(true);
            }
        }
        else
        {
            infoObjBowStorePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Fills and opens the upgrade panel for the equipped bow, then upgrades it. The name shows the
    /// level about to be reached, damageAdded is 30% of base damage, and the colour index is
    /// ceil(next level / 5), so +1 to +5 use index 1 and +6 index 2.
    /// </summary>
    public void PressedUpgraBowBowStore()
    {
        nameUpgradePanel.text = bowUI[GameController.instance.currentBow].nameBow + " +" + (UpgradeManager.instance.bowLevel[GameController.instance.currentBow] + 1);
        damageAddedTxtUpgradePanel.text = string.Empty + Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().damage * 0.3f;
        nameUpgradePanel.color = colorLevelUpgrade[Mathf.CeilToInt((UpgradeManager.instance.bowLevel[GameController.instance.currentBow] + 1) / 5.0f)];
        if (bowParentUpgradePanel.childCount > 0)
        {
            bowParentUpgradePanel.GetChild(0).gameObject.Recycle();
            arrowParentUpgradePanel.GetChild(0).gameObject.Recycle();
        }
        Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().bowUI.Spawn(bowParentUpgradePanel).transform.localScale = Vector3.one;
        Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().arrowUI.Spawn(arrowParentUpgradePanel).transform.localScale = Vector3.one;
        upgradeBowPanel.SetActive(true);

        // The texts above are set before the level rises; the refreshes below read the new level.
        UpgradeManager.instance.UpgradeBow(GameController.instance.currentBow);

        SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);
        SetValueInfoBowSelecetedBowStorePanel(GameController.instance.currentBow, true);
        bowUI[GameController.instance.currentBow].SetInfoBow();
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.upgrade);
    }
    /// <summary>
    /// Shows spare pieces against the need for the next level and enables upgrading when met.
    /// bowPiece counts copies including the unlocking one, so 5 copies at level 1 read 4/6. Level 6
    /// and above show a fixed text; an unowned bow reads 0 over the need.
    /// </summary>
    public void SetValueUpgradeBowSelectedBowStorePanel(int ID)
    {
        if (UpgradeManager.instance.bowPiece[ID] > 0)
        {
            if (UpgradeManager.instance.bowLevel[ID] < 6)
            {
                pieceBowBowStore.text = (UpgradeManager.instance.bowPiece[ID] - 1) + "/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
                infoPieceBowBowStore.text = (UpgradeManager.instance.bowPiece[ID] - 1) + "/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
                if (UpgradeManager.instance.bowPiece[ID] - 1 >= (UpgradeManager.instance.bowLevel[ID] + 1) * 3)
                {
                    upgradeBtnBowStore.raycastTarget = true;
                    infoUpgradeBtnBowStore.raycastTarget = true;
                    upgradeBtnBowStore.color = enoughUpgrade;
                    infoUpgradeBtnBowStore.color = enoughUpgrade;
                }
                else
                {
                    upgradeBtnBowStore.color = notCanUpgrade;
                    infoUpgradeBtnBowStore.color = notCanUpgrade;
                    upgradeBtnBowStore.raycastTarget = false;
                    infoUpgradeBtnBowStore.raycastTarget = false;
                }
            }
            else
            {
                upgradeBtnBowStore.color = notCanUpgrade;
                upgradeBtnBowStore.raycastTarget = false;
                infoUpgradeBtnBowStore.color = notCanUpgrade;
                infoUpgradeBtnBowStore.raycastTarget = false;
                pieceBowBowStore.text = "马上到来";
                infoPieceBowBowStore.text = "马上到来";
            }
        }
        else
        {
            upgradeBtnBowStore.color = notCanUpgrade;
            upgradeBtnBowStore.raycastTarget = false;
            infoUpgradeBtnBowStore.color = notCanUpgrade;
            infoUpgradeBtnBowStore.raycastTarget = false;
            if (UpgradeManager.instance.bowLevel[ID] < 6)
            {
                pieceBowBowStore.text = "0/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
                infoPieceBowBowStore.text = "0/" + (UpgradeManager.instance.bowLevel[ID] + 1) * 3;
            }
            else
            {
                pieceBowBowStore.text = "马上到来";
                infoPieceBowBowStore.text = "马上到来";
            }
        }
    }
    /// <summary>
    /// Colours the HP and damage cells and fills the damage and arrow texts for bow ID with the
    /// equipped outfit. Damage is base * (1 + 0.3 * level), so 10 at level 3 gives 19.
    /// </summary>
    public void SetValueInfoBowSelecetedBowStorePanel(int ID, bool isUpgrade)
    {
        float hpOutfit = 6.0f;
        // As in the outfit panel, an outfit adds its hpAdded at any level and hpUpgraded per level.
        if (GameController.instance.currentOutfit >= 0)
        {
            hpOutfit += Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().hpAdded;
            hpOutfit += Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().hpUpgraded * UpgradeManager.instance.outfitLevel[GameController.instance.currentOutfit];
        }
        int[] valueColor = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(hpOutfit));
        for (int i = 0; i < 10; i++)
        {
            progressHealthBowStore[i].color = colorLevelHp[valueColor[i]];
        }
        float bowDamage = Manager.instance.bows[ID].GetComponent<BowScript>().damage;
        if (UpgradeManager.instance.bowLevel[ID] > 0)
        {
            bowDamage += 0.3f * UpgradeManager.instance.bowLevel[ID] * bowDamage;
        }
        valueColor = CaculateProgressDamageAndHPOutfitStore(Mathf.RoundToInt(bowDamage));
        for (int i = 0; i < 10; i++)
        {
            progressDamageBowStore[i].color = colorLevelHp[valueColor[i]];
        }
        infoDamageBowStorePanel.text = string.Empty + bowDamage;
        // Arrow count comes from GameController.bows while damage comes from Manager.bows; both
        // are indexed by the same ID.
        if (GameController.instance.bows[ID].GetComponent<BowScript>().isDoubleArrowDiscrete)
        {
            infoRangeBowStorePanel.text = string.Empty + (2);
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(false);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else if (GameController.instance.bows[ID].GetComponent<BowScript>().isDoubleArrowTogether)
        {
            infoRangeBowStorePanel.text = string.Empty + (2);
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(false);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else if (GameController.instance.bows[ID].GetComponent<BowScript>().isTrippleArrowDiscrete)
        {
            infoRangeBowStorePanel.text = string.Empty + (3);
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(true);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else if (GameController.instance.bows[ID].GetComponent<BowScript>().isTrippleArrowTogether)
        {
            infoRangeBowStorePanel.text = string.Empty + (3);
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(true);
            amountArrowBowStore[2].gameObject.SetActive(true);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
        else
        {
            infoRangeBowStorePanel.text = string.Empty + (1);
            amountArrowBowStore[0].gameObject.SetActive(true);
            amountArrowBowStore[1].gameObject.SetActive(false);
            amountArrowBowStore[2].gameObject.SetActive(false);
            amountArrowBowStore[3].gameObject.SetActive(false);
            amountArrowBowStore[4].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Seven steps from start to progress, as on the outfit panel.
    /// </summary>
    public IEnumerator SetAnimProgressInfoDamageBowStorePanel(float progress, float start)
    {
        progressDmgBowStore.fillAmount = start;
        int count = 7;
        for (int i = 0; i < count; i++)
        {
            if (progressDmgBowStore.fillAmount + ((progress - start) / count) > progress)
            {
                progressDmgBowStore.fillAmount = progress;
            }
            else
            {
                progressDmgBowStore.fillAmount += ((progress - start) / count);
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    /// <summary>
    /// Resets the fill to 0 rather than start; the step still uses progress - start, and
    /// PressedBowBtnBowStorePanel passes 0 for start.
    /// </summary>
    public IEnumerator SetAnimProgressInfoHpBowStorePanel(float progress, float start)
    {
        progressHpBowStore.fillAmount = 0f;
        int count = 7;
        for (int i = 0; i < count; i++)
        {
            if (progressHpBowStore.fillAmount + ((progress - start) / count) > progress)
            {
                progressHpBowStore.fillAmount = progress;
            }
            else
            {
                progressHpBowStore.fillAmount += ((progress - start) / count);
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    public void PressedInfoBtnBowStorePanel()
    {
        infoCharBowStorePanel.SetActive(true);
    }

    // GetBow
    public void GetBowUnlockBowStorePanel(BowUI bowUI)
    {
        // Adds one copy of the bow: the first makes it owned, later ones are pieces. Inside this
        // method bowUI is the parameter, hiding the list field of the same name.
        bowUI.canUse = true;
        newBowPanel.SetActive(true);
        effectNewBow.SetActive(true);
        bowUnlockeds.Add(bowUI.ID);
        UpgradeManager.instance.bowPiece[bowUI.ID]++;
        // Refreshes the counter for the bow selected in the store, which may differ from this one.
        SetValueUpgradeBowSelectedBowStorePanel(bowSelected);
        // Shows the raw copy count, which includes the unlocking copy.
        bowUI.pieceBowTxt.text = string.Empty + UpgradeManager.instance.bowPiece[bowUI.ID];
        nameNewWeapon.text = bowUI.nameBow;
        bowUI.shopSlotImg.color = bowUI.unLockColor;
        bowUI.nameBowTxt.color = bowUI.unLockColorTxt;
        PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
        idCurrentBowUnlock = bowUI.ID;
        getNewWeaponPanel.SetActive(true);
        if (GameController.instance.music == ControlSound.Unmute)
        {
            getNewWeaponPanel.GetComponent<AudioSource>().Play();
        }
        if (newBowGetNewWeaponPanel.childCount > 0)
        {
            Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
        }
        GameObject bowChild = Instantiate(bowUI.character, Vector3.zero, Quaternion.identity, newBowGetNewWeaponPanel);
        bowChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        bowChild.transform.localPosition = Vector3.zero;
        bowlockeds.Remove(bowUI);
        // Tells the new-item panel's equip button to equip this bow.
        isEquipBow = true;
    }

    public void PressedWatchVideoBowStorePanel()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("9");
        }
    }
    /// <summary>
    /// Counts the video, hides the video button until the store reopens and shows +70 on the gold
    /// effect panel.
    /// </summary>
    public void BowStorePanelAdsReward()
    {
        PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
        watchAdsBowStorePanel.SetActive(false);
        goldAddEffectGoldGift.text = "+" + 70;
        EffectGoldGiftPanel.SetActive(true);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        effectGoldGoldGift.Play();
    }
    #endregion

    #region SettingPanel
    /// <summary>
    /// Missions are rescanned on leaving settings so newly met outfits are announced.
    /// </summary>
    public void PressedBackBtnSettingPanel()
    {
        UpdateListOutfitUnlockeds();
        OnHome();
        settingPanel.SetActive(false);
        mainPanel.SetActive(true);
    }

    public void PressedControlBtnSettingPanel()
    {
        // Flips between 0 and 1, then swaps the two-player score labels so each score follows its
        // side.
        GameController.instance.control = 1 - GameController.instance.control;
        PlayerPrefs.SetInt("Control", GameController.instance.control);
        ConvertScoreTxtMode2PlayerFollowControl();
        SetControlSettingPanel();
    }
    public void SetControlSettingPanel()
    {
        // The label reads the left or right text in the current language.
        if (GameController.instance.control == Control.Left)
        {
            controlTxtSettingPanel.text = LanguageManager.instance.left;
        }
        else
        {
            controlTxtSettingPanel.text = LanguageManager.instance.right;
        }
    }

    public void PressedSoundBtnSettingPanel()
    {
        // Flips the sound value between 0 and 1 and saves it under Sound.
        GameController.instance.sound = 1 - GameController.instance.sound;
        PlayerPrefs.SetInt("Sound", GameController.instance.sound);
        SetSoundSettingPanel();
    }
    /// <summary>
    /// soundSettingPanel is indexed by the setting: the entry at the current value hides and the
    /// other shows, so it needs two entries.
    /// </summary>
    public void SetSoundSettingPanel()
    {
        soundSettingPanel[GameController.instance.sound].SetActive(false);
        soundSettingPanel[1 - GameController.instance.sound].SetActive(true);
        SoundAndAudioManager.instance.SetSound(SoundAndAudioManager.instance.GetComponent<AudioSource>());
    }
    public void PressedMusicBtnSettingPanel()
    {
        // Music is saved under Audio, not Music.
        GameController.instance.music = 1 - GameController.instance.music;
        PlayerPrefs.SetInt("Audio", GameController.instance.music);
        SetMusicSettingPanel();
    }
    public void SetMusicSettingPanel()
    {
        // Same two-entry indexing as the sound toggle.
        musicSettingPanel[GameController.instance.music].SetActive(false);
        musicSettingPanel[1 - GameController.instance.music].SetActive(true);
    }
    /// <summary>
    /// Steps the language index through 0 to 3, wrapping at both ends, saves it and rewrites every
    /// text that depends on it.
    /// </summary>
    public void PressedLanguageBtnSettingPanel(bool isLeft)
    {
        if (isLeft)
        {
            GameController.instance.language = GameController.instance.language - 1;
            if (GameController.instance.language <= -1)
            {
                GameController.instance.language = 3;
            }
        }
        else
        {
            GameController.instance.language = GameController.instance.language + 1;
            if (GameController.instance.language > 3)
            {
                GameController.instance.language = 0;
            }
        }
        PlayerPrefs.SetInt("Language", GameController.instance.language);
        LanguageManager.instance.SetLanguageTxt();
        SetControlSettingPanel();
        SetLanguageSettingPanel();
        SetBestScoreTxtMainPanel();
        SetLevelTxtMainPanel();
        SetFbTxtSettingPanel();
        SetInsTxtSettingPanel();
    }


    /// <summary>
    /// Writes a fixed label whatever the language index.
    /// </summary>
    public void SetLanguageSettingPanel()
    {
        languageTxtSettingPanel.text = "CHN";
    }

    //Facebook
    public void SetFbTxtSettingPanel()
    {
        // After the first share the button shows the visit text and the reward icon hides.
        if (PlayerPrefs.GetInt("isShareFb") == 1)
        {
            fbTxtSettingPanel.text = LanguageManager.instance.visitUs;
            fbImgSettingPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The callback grants 100 gold on the first share only; the flag makes later callbacks give
    /// nothing.
    /// </summary>
    public void PressedFBBtnSettingPanel()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            if (PlayerPrefs.GetInt("isShareFb") == 0)
            {
                goldAddEffectGoldGift.text = "+" + 100;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                EffectGoldGiftPanel.SetActive(true);
                effectGoldGoldGift.Play();
                PlayerPrefs.SetInt("isShareFb", 1);
                SetFbTxtSettingPanel();
                // ShareGameNTime counts shares from every share button.
                PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowFacebook(callBack);
    }
    //Instagram
    public void PressedInsBtnSettingPanel()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            // Same first-time-only grant as the Facebook button, with its own flag.
            if (PlayerPrefs.GetInt("isShareIns") == 0)
            {
                goldAddEffectGoldGift.text = "+" + 100;
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
                EffectGoldGiftPanel.SetActive(true);
                effectGoldGoldGift.Play();
                PlayerPrefs.SetInt("isShareIns", 1);
                SetInsTxtSettingPanel();
                PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowInstagram(callBack);
    }

    public void SetInsTxtSettingPanel()
    {
        if (PlayerPrefs.GetInt("isShareIns") == 1)
        {
            insTxtSettingPanel.text = LanguageManager.instance.visitUs;
            insImgSettingPanel.gameObject.SetActive(false);
        }
    }

    // Restore
    public void PressedRestoreBtnSettingPanel()
    {
        // Restoring is left entirely to the bridge controller.
        LormeTix.Bridge.BridgeController.instance.RestorePurchase();
    }

    //Vip Access
    public void CancelVip()
    {
        // Clears the saved VIP flag, drops back to bow 0 and no outfit (-1), and shows the VIP
        // buttons again.
        PlayerPrefs.SetInt("IsVipAccess", 0);
        GameController.instance.currentBow = 0;
        GameController.instance.currentOutfit = -1;
        PlayerPrefs.SetInt("CurBow", 0);
        PlayerPrefs.SetInt("CurOutfit", -1);
        vipAccessMainPanel.gameObject.SetActive(true);
        vipAccessSettingPanel.gameObject.SetActive(true);
    }

    public void PressedVipAccessBtnSettingPanel()
    {
        // Opens the VIP panel from settings and replays its animation from the start.
        vipAccessPanel.SetActive(true);
        vipAccessAnim.Play(0, 0, 0f);
        goldPanel.SetActive(false);
    }
    #endregion

    #region Start Game
    /// <summary>
    /// Resets the campaign HUD for a new match.
    /// </summary>
    public void OnStartModeCampain()
    {
        // The gold label stops catching taps during play; the home handlers turn it back on.
        goldPanel.GetComponent<Text>().raycastTarget = false;
        item.gameObject.SetActive(true);
        animBoss.SetActive(false);
        // Left control uses the Start position; right control mirrors x about 0, so x = 3 becomes
        // -3.
        if (GameController.instance.control == Control.Left)
        {
            item.position = startPosItem;
        }
        else
        {
            item.position = new Vector3(-startPosItem.x, startPosItem.y, startPosItem.z);
        }
        // Score shows the saved CurScore, which carries over between matches.
        scoreTxtModeCampainPanel.text = string.Empty + PlayerPrefs.GetInt("CurScore");
        levelTxtModeCampainPanel.text = LanguageManager.instance.level + " " + GameController.instance.level;
        progressBarModeCampainPanel.transform.parent.gameObject.SetActive(true);
        progressBarModeCampainPanel.fillAmount = 0.0f;
        SetHealTxtModeCampain();
        SetShieldTxtModeCampain();
        // When isPlayTutorial is 1 the tutorial hand is hidden and isSpawnSuperHintFire is set to
        // 1.
        if (GameController.instance.isPlayTutorial == 1)
        {
            animTutorial.gameObject.SetActive(false);
            GameController.instance.isSpawnSuperHintFire = 1;
        }
    }
    public void SetScoreTxtModeCampain(int score)
    {
        scoreTxtModeCampainPanel.text = string.Empty + score;
    }
    /// <summary>
    /// exp 0 sets the fill directly, which is how the bar empties, since the animation only moves
    /// upward.
    /// </summary>
    public void SetProgressBarLevel(float expEnough)
    {
        if (GameController.instance.exp == 0f)
        {
            progressBarModeCampainPanel.fillAmount = GameController.instance.exp / expEnough;
        }
        else
        {
            StartCoroutine(SetAnimProgressBarLevel(expEnough));
        }
    }
    /// <summary>
    /// Raises the fill by 0.1 every 0.02 s and clamps the last step: from 0 to 0.35 it goes 0.1,
    /// 0.2, 0.3, 0.35. If the target is below the current fill the loop does not run.
    /// </summary>
    public IEnumerator SetAnimProgressBarLevel(float expEnough)
    {
        while (progressBarModeCampainPanel.fillAmount < GameController.instance.exp / expEnough)
        {
            if (progressBarModeCampainPanel.fillAmount + 0.1f > GameController.instance.exp / expEnough)
            {
                progressBarModeCampainPanel.fillAmount = GameController.instance.exp / expEnough;
            }
            else
            {
                progressBarModeCampainPanel.fillAmount += 0.1f;
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
    /// <summary>
    /// Names the boss for this level by its place in the round, (level - startLv) mod round length:
    /// start 12, end 15 and level 14 give index 2.
    /// </summary>
    public void OnBossStartAppear()
    {
        animBoss.transform.GetChild(0).gameObject.SetActive(true);
        animBoss.GetComponent<Animator>().enabled = true;
        animBoss.SetActive(true);
        if (GameController.instance.music == ControlSound.Unmute)
        {
            animBoss.GetComponent<AudioSource>().Play();
        }
        nameBoss.text = Manager.instance.outfitOfPlayers[outfitBlackLists[((GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1))]].outfit.GetComponent<OufitController>().nameOutfit;
        // The level progress bar hides during the boss; OnStartModeCampain and the resume handler
        // show it again.
        progressBarModeCampainPanel.transform.parent.gameObject.SetActive(false);
    }
    public void OnBossEndAppear()
    {
        animBoss.transform.GetChild(0).gameObject.SetActive(false);
    }
    // Heal And Shield
    // Heal
    public void PressedHealBtnModeCampain()
    {
        // Uses a heal item on player 1.
        Manager.instance.player1.GetHealItem(false);
    }
    /// <summary>
    /// The count text hides at 0. The button greys to 30% alpha and stops taking taps only with no
    /// heals and under 100 gold; otherwise it stays active, with valueHealModeCampain shown
    /// whenever the count is 0.
    /// </summary>
    public void SetHealTxtModeCampain()
    {
        if (GameController.instance.heal == 0)
        {
            healTxtModeCampainPanel.text = string.Empty;
        }
        else
        {
            healTxtModeCampainPanel.text = string.Empty + GameController.instance.heal;
        }
        if (GameController.instance.gold < 100 && GameController.instance.heal == 0)
        {
            healImgModeCampainPanel.color = new Color(1f, 1f, 1f, 0.3f);
            healImgModeCampainPanel.raycastTarget = false;
            valueHealModeCampain.SetActive(true);
        }
        else
        {
            if (GameController.instance.heal > 0)
            {
                valueHealModeCampain.SetActive(false);
            }
            else
            {
                valueHealModeCampain.SetActive(true);
            }
            healImgModeCampainPanel.color = Color.white;
            healImgModeCampainPanel.raycastTarget = true;
        }
    }

    // Shield
    public void PressedShieldBtnModeCampain()
    {
        Manager.instance.player1.GetShieldItem(5.0f, false);
    }
    /// <summary>
    /// Same rules as the heal button, for shields.
    /// </summary>
    public void SetShieldTxtModeCampain()
    {
        if (GameController.instance.shield == 0)
        {
            shieldTxtModeCampainPanel.text = string.Empty;
        }
        else
        {
            shieldTxtModeCampainPanel.text = string.Empty + GameController.instance.shield;
        }
        if (GameController.instance.gold < 100 && GameController.instance.shield == 0)
        {
            shieldImgModeCampainPanel.color = new Color(1f, 1f, 1f, 0.3f);
            shieldImgModeCampainPanel.raycastTarget = false;
            valueShieldModeCampain.SetActive(true);
        }
        else
        {
            if (GameController.instance.shield > 0)
            {
                valueShieldModeCampain.SetActive(false);
            }
            else
            {
                valueShieldModeCampain.SetActive(true);
            }
            shieldImgModeCampainPanel.color = Color.white;
            shieldImgModeCampainPanel.raycastTarget = true;
        }
    }

    /// <summary>
    /// Adds the score and saves it, and the best score when beaten, at once; only the shown number
    /// counts up. Under 10 it ticks one per 0.025 s; otherwise ten steps of score / 10 with the
    /// rest in the last, so 47 gives nine steps of 4 and a last of 11.
    /// </summary>
    public IEnumerator EffectScoreModeCampainPanel(int scoreAdded)
    {
        int shownScore = GameController.instance.score;
        GameController.instance.score += scoreAdded;
        PlayerPrefs.SetInt("CurScore", GameController.instance.score);
        if (GameController.instance.bestScore < GameController.instance.score)
        {
            GameController.instance.bestScore = GameController.instance.score;
            PlayerPrefs.SetInt("BestScore", GameController.instance.score);
            instance.SetBestScoreTxtMainPanel();
        }
        if (scoreAdded < 10)
        {
            for (int i = 0; i < scoreAdded; i++)
            {
                yield return new WaitForSeconds(0.025f);
                SetScoreTxtModeCampain(++shownScore);
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(0.025f);
                if (i == 9)
                {
                    shownScore += (scoreAdded - (scoreAdded / 10 * 9));
                }
                else
                {
                    shownScore += (scoreAdded / 10);
                }
                SetScoreTxtModeCampain(shownScore);
            }
        }
    }
    /// <summary>
    /// Non-coroutine entry point for the score effect.
    /// </summary>
    public void RunEffectScoreModeCampain(int scoreAdded)
    {
        StartCoroutine(EffectScoreModeCampainPanel(scoreAdded));
    }
    #endregion

    #region EndLoseGameModeCampain
    /// <summary>
    /// Shows the lose panel: cross-promotion icon and banner per remote flags, background music
    /// off, ad button on, state set to EndGame, then menu data and outfit missions refreshed.
    /// </summary>
    public void OnLoseGameModeCampain()
    {
        if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableCrossPromotion)
        {
            if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableIconOnMenu == 1)
            {
                CrossPromotionManager.instance.ShowIcon(CrossPromotionManager.instance.sprIconLoseGame);
            }
            else
            {
                CrossPromotionManager.instance.sprIconLoseGame.transform.parent.gameObject.SetActive(false);
            }
            if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableBannerOnSetting == 1)
            {
                CrossPromotionManager.instance.ShowBanner(CrossPromotionManager.instance.sprBannerLoseGame);
            }
            else
            {
                CrossPromotionManager.instance.sprBannerLoseGame.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            CrossPromotionManager.instance.sprIconLoseGame.transform.parent.gameObject.SetActive(false);
            CrossPromotionManager.instance.sprBannerLoseGame.transform.parent.gameObject.SetActive(false);
        }
        // Disabling the AudioSource stops background music; the restart and home handlers turn it
        // on again.
        SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = false;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameLose);
        watchAdsLoseGame.SetActive(true);
        GameController.instance.stateGame = StateGame.EndGame;
        modeCampainPanel.SetActive(false);
        endLoseModeCampainPanel.SetActive(true);
        SetScoreTxtLoseGameModeCampain();
        SetLevelTxtLoseGameModeCampain();
        OnHome();
        UpdateListOutfitUnlockeds();
    }

    public void SetScoreTxtLoseGameModeCampain()
    {
        // The lose panel shows the best score, not the last match's.
        scoreTxtEndLoseGameModeCampain.text = string.Empty + GameController.instance.bestScore;
    }
    public void SetLevelTxtLoseGameModeCampain()
    {
        levelTxtEndLoseGameModeCampain.text = LanguageManager.instance.level + " " + GameController.instance.level;
    }
    public void PressedShareBtnLoseGameModeCampain()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            // Counts the share when the bridge calls back.
            PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
        });
        LormeTix.Bridge.BridgeController.instance.ShareGame(callBack);
    }
    public void PressedAdsBtnLoseGameModeCampain()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("13");
        }
    }
    /// <summary>
    /// Counts the video, hides the button for this panel and shows +70 on the gold effect panel.
    /// </summary>
    public void AdsBtnLoseGameModeCampainAdsReward()
    {
        PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
        watchAdsLoseGame.SetActive(false);
        goldAddEffectGoldGift.text = "+" + 70;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        EffectGoldGiftPanel.SetActive(true);
        effectGoldGoldGift.Play();
    }
    /// <summary>
    /// The restart happens in the interstitial callback, as with the first start.
    /// </summary>
    public void PressedRestartLoseGameModeCampain()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            Manager.instance.OnStartGameModeCampain();
            OnStartModeCampain();
            GameController.instance.stateGame = StateGame.RunningGame;
            modeCampainPanel.SetActive(true);
            endLoseModeCampainPanel.SetActive(false);
            if (GameController.instance.sound == ControlSound.Unmute)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0f;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, callBack);
    }
    /// <summary>
    /// The interstitial gets no callback, so the menu is restored at once without waiting for the
    /// ad.
    /// </summary>
    public void PressedHomeLoseGameModeCampain()
    {
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, null);
        goldPanel.GetComponent<Text>().raycastTarget = true;
        GameController.instance.stateGame = StateGame.StartGame;
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        endLoseModeCampainPanel.SetActive(false);
        modeCampainPanel.SetActive(false);
        goldPanel.SetActive(true);
        if (GameController.instance.sound == ControlSound.Unmute)
        {
            SoundAndAudioManager.instance.isRunBG = true;
            SoundAndAudioManager.instance.curTime = 0f;
            SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
        }
    }
    #endregion

    #region EndWinGameModeCampain
    /// <summary>
    /// Shows the win panel with the next boss's name and a preview of its outfit and bow, all read
    /// at index (level - startLv) mod round length. isCheckMission decides whether menu data and
    /// outfit missions are rescanned.
    /// </summary>
    public void OnWinGameModeCampain(bool isCheckMission)
    {
        if (LormeTix.CrossPromotion.CrossPromotionController.instance.EnableCrossPromotion && LormeTix.CrossPromotion.CrossPromotionController.instance.EnableIconOnMenu == 1)
        {
            CrossPromotionManager.instance.ShowIcon(CrossPromotionManager.instance.sprIconWinGame);
        }
        else
        {
            CrossPromotionManager.instance.sprIconWinGame.transform.parent.gameObject.SetActive(false);
        }

        // Background music stops for the win jingle.
        SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = false;
        watchAdsWinGame.SetActive(true);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameWin);
        GameController.instance.stateGame = StateGame.EndGame;
        SetScoreTxtWinGameModeCampain();
        SetLevelTxtWinGameModeCampain();
        SetLevelTxtMainPanel();
        modeCampainPanel.SetActive(false);
        endWinModeCampainPanel.SetActive(true);
        nameNextBossEndWinGameModeCampain.text = Manager.instance.outfitOfPlayers[outfitBlackLists[((GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1))]].outfit.GetComponent<OufitController>().nameOutfit;
        animEndWinGame.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[outfitBlackLists[((GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1))]].outfit.GetComponent<OufitController>().idAnim, Manager.instance.bows[bowBlackLists[((GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1))]].GetComponent<BowScript>().idAnim);
        animEndWinGame.OnStart(Manager.instance.outfitOfPlayers[outfitBlackLists[((GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1))]].outfit.GetComponent<OufitController>().idAnim, Manager.instance.bows[bowBlackLists[((GameController.instance.level - GameController.instance.startLv) % (GameController.instance.endLv - GameController.instance.startLv + 1))]].GetComponent<BowScript>().idAnim, true);
        if (isCheckMission)
        {
            OnHome();
            UpdateListOutfitUnlockeds();
        }
    }
    public void SetScoreTxtWinGameModeCampain()
    {
        scoreTxtEndWinGameModeCampain.text = string.Empty + GameController.instance.score;
    }
    public void SetLevelTxtWinGameModeCampain()
    {
        // Shows GameController.level minus one, while the next-boss index uses the current level.
        levelTxtEndWinGameModeCampain.text = LanguageManager.instance.level + " " + (GameController.instance.level - 1);
    }
    public void SetImageNextBossWinGameModeCampain()
    {
    }
    public void PressedShareBtnWinGameModeCampain()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
        });
        // Counts the share when the bridge calls back.
        LormeTix.Bridge.BridgeController.instance.ShowInstagram(callBack);
    }
    public void PressedAdsBtnWinGameModeCampain()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("4");
        }
    }
    /// <summary>
    /// Counts the video, hides the button for this panel and shows +70 on the gold effect panel.
    /// </summary>
    public void WinGameModeCampainAdsReward()
    {
        PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
        watchAdsWinGame.SetActive(false);
        goldAddEffectGoldGift.text = "+" + 70;
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.openBox);
        EffectGoldGiftPanel.SetActive(true);
        effectGoldGoldGift.Play();
    }

    /// <summary>
    /// Continues with the next match after the interstitial; the level text reads the saved Level
    /// key.
    /// </summary>
    public void PressedResumeWinGameModeCampain()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            GameController.instance.stateGame = StateGame.RunningGame;
            modeCampainPanel.SetActive(true);
            endWinModeCampainPanel.SetActive(false);
            progressBarModeCampainPanel.transform.parent.gameObject.SetActive(true);
            SetShieldTxtModeCampain();
            SetHealTxtModeCampain();
            Manager.instance.OnStartGameModeCampain();
            animBoss.SetActive(false);
            levelTxtModeCampainPanel.text = LanguageManager.instance.level + " " + PlayerPrefs.GetInt("Level");
            if (GameController.instance.sound == ControlSound.Unmute)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0f;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, callBack);
    }
    /// <summary>
    /// Returns to the menu at once, giving the interstitial no callback.
    /// </summary>
    public void PressedHomeWinGameModeCampain()
    {
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, null);
        goldPanel.GetComponent<Text>().raycastTarget = true;
        GameController.instance.stateGame = StateGame.StartGame;
        modeCampainPanel.SetActive(false);
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        endWinModeCampainPanel.SetActive(false);
        goldPanel.SetActive(true);
        if (GameController.instance.sound == ControlSound.Unmute)
        {
            SoundAndAudioManager.instance.isRunBG = true;
            SoundAndAudioManager.instance.curTime = 0f;
            SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
        }
    }
    #endregion

    #region Mode2Player
    /// <summary>
    /// Hides the item buttons and gold panel, zeroes both scores and the match timer, and sets
    /// isPlayMode2Player.
    /// </summary>
    public void OnStartMode2Player()
    {
        item.gameObject.SetActive(false);
        goldPanel.SetActive(false);
        scorePlayer1TxtMode2Player.text = string.Empty + 0;
        scorePlayer2TxtMode2Player.text = string.Empty + 0;
        GameController.instance.timePlayCurMode2Player = 0f;
        GameController.instance.isPlayMode2Player = true;
    }
    /// <summary>
    /// Swaps the label references, not their texts, so later score updates go to the other label;
    /// the control toggle calls this on each flip.
    /// </summary>
    public void ConvertScoreTxtMode2PlayerFollowControl()
    {
        Text txtConvert = scorePlayer1TxtMode2Player;
        scorePlayer1TxtMode2Player = scorePlayer2TxtMode2Player;
        scorePlayer2TxtMode2Player = txtConvert;
    }
    /// <summary>
    /// Formats seconds as mm ss with a space, so 75 gives 01 15.
    /// </summary>
    public void SetTimeTxtMode2Player(int time)
    {
        int min = (time / 60);
        int sec = time % 60;
        if (min < 10)
        {
            if (sec < 10)
            {
                timeMode2PlayerTxt.text = "0" + min + " 0" + sec;
            }
            else
            {
                timeMode2PlayerTxt.text = "0" + min + " " + sec;
            }
        }
        else
        {
            if (sec < 10)
            {
                timeMode2PlayerTxt.text = min + " 0" + sec;
            }
            else
            {
                timeMode2PlayerTxt.text = min + " " + sec;
            }
        }
    }
    /// <summary>
    /// Returns to the menu and lets Manager close the match.
    /// </summary>
    public void PressedBackBtnMode2Player()
    {
        GameController.instance.stateGame = StateGame.StartGame;
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        mode2PlayerPanel.SetActive(false);
        Manager.instance.OnEndGamePvP();
    }
    #endregion

    #region Mode2PlayerPanel
    /// <summary>
    /// Writes only the score of the player named by the flag.
    /// </summary>
    public void SetScoreTxtPlayer(bool isPlayer1)
    {
        if (isPlayer1)
            scorePlayer1TxtMode2Player.text = string.Empty + GameController.instance.score1;
        else
            scorePlayer2TxtMode2Player.text = string.Empty + GameController.instance.score2;
    }
    /// <summary>
    /// Higher score wins; equal scores show the draw text and play the draw sound.
    /// </summary>
    public void OnEndGamePvP()
    {
        SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = false;
        Manager.instance.OnEndGamePvP();
        if (GameController.instance.score1 > GameController.instance.score2)
        {
            noticeEndgameModePvP.text = LanguageManager.instance.player + " 1 " + LanguageManager.instance.win;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameWin);
        }
        else if (GameController.instance.score1 < GameController.instance.score2)
        {
            noticeEndgameModePvP.text = LanguageManager.instance.player + " 2 " + LanguageManager.instance.win;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameWin);
        }
        else
        {
            noticeEndgameModePvP.text = LanguageManager.instance.draw;
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.endGameDraw);
        }
        score1EndPvP.text = string.Empty + GameController.instance.score1;
        headShot1EndPvP.text = string.Empty + GameController.instance.headShot1;
        score2EndPvP.text = string.Empty + GameController.instance.score2;
        headShot2EndPvP.text = string.Empty + GameController.instance.headShot2;
        endgamePvPPanel.SetActive(true);
        // Missions may have completed during the match, so the list is rescanned before the menu
        // refresh.
        UpdateListOutfitUnlockeds();
        OnHome();
    }
    public void PressedShareBtnEndGamePvP()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            PlayerPrefs.SetInt("ShareGameNTime", PlayerPrefs.GetInt("ShareGameNTime") + 1);
        });
        LormeTix.Bridge.BridgeController.instance.ShareGame(callBack);
    }
    /// <summary>
    /// The replay starts inside the interstitial callback.
    /// </summary>
    public void PressedReplayBtnEndGamePvP()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            endgamePvPPanel.SetActive(false);
            GameController.instance.stateGame = StateGame.RunningGame;
            Manager.instance.OnStartGameMode2Player();
            OnStartMode2Player();
            if (GameController.instance.sound == ControlSound.Unmute)
            {
                SoundAndAudioManager.instance.isRunBG = true;
                SoundAndAudioManager.instance.curTime = 0f;
                SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
            }
        });
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, callBack);
    }
    /// <summary>
    /// Returns to the menu at once, giving the interstitial no callback.
    /// </summary>
    public void PressedHomeBtnEndGamePvP()
    {
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd(true, null);
        endgamePvPPanel.SetActive(false);
        GameController.instance.stateGame = StateGame.StartGame;
        mainPanel.SetActive(true);
        bgMainPanel.SetActive(true);
        item.gameObject.SetActive(false);
        bgInGame.SetActive(false);
        mode2PlayerPanel.SetActive(false);
        goldPanel.SetActive(true);
        if (GameController.instance.sound == ControlSound.Unmute)
        {
            SoundAndAudioManager.instance.isRunBG = true;
            SoundAndAudioManager.instance.curTime = 0f;
            SoundAndAudioManager.instance.GetComponent<AudioSource>().enabled = true;
        }
    }
    #endregion

    #region GetNewWeaponPanel
    /// <summary>
    /// Closes the shared new-item panel and equips what it showed: bow idCurrentBowUnlock when
    /// isEquipBow, otherwise outfit idCurrentOutfitUnlock - 1. Then the next queued outfit, if any,
    /// is announced.
    /// </summary>
    public void PressedEquipGetNewWeaponPanel()
    {
        effectNewBow.SetActive(false);
        getNewWeaponPanel.SetActive(false);
        newBowPanel.SetActive(false);
        if (isEquipBow)
        {
            GameController.instance.currentBow = idCurrentBowUnlock;
            PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
            if (newBowGetNewWeaponPanel.childCount > 0)
            {
                Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
            }
            // The bow store, when open, is redrawn for the new bow.
            if (bowStorePanel.activeSelf)
            {
                if (bowParentSelectedBowStore.childCount > 0)
                {
                    bowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
                    Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().bowUI.Spawn(bowParentSelectedBowStore, Vector3.zero).transform.localScale = Vector3.one;
                    arrowParentSelectedBowStore.GetChild(0).gameObject.Recycle();
                    Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().arrowUI.Spawn(arrowParentSelectedBowStore).transform.localScale = Vector3.one;
                }
                animBowSelectedBowStore.GetComponent<BowUIAnim>().OnStartMove();
                SetValueUpgradeBowSelectedBowStorePanel(GameController.instance.currentBow);
                SetValueInfoBowSelecetedBowStorePanel(GameController.instance.currentBow, false);
            }
            // Returns to the watch-ads panel when the bow came from a tier claimed there with
            // tiers left.
            if (isOpenWatchAdsPanel)
            {
                OnStartWatchAdsBonusPanel();
            }
        }
        else
        {
            // Outfit IDs are 1-based.
            GameController.instance.currentOutfit = idCurrentOutfitUnlock - 1;
            PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
            if (outfitPanel.activeSelf)
            {
                if (GameController.instance.currentOutfit < 0)
                {
                    animOutfit.SetSkinAndWeapon("0", Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
                }
                else
                {
                    animOutfit.SetSkinAndWeapon(Manager.instance.outfitOfPlayers[GameController.instance.currentOutfit].outfit.GetComponent<OufitController>().idAnim, Manager.instance.bows[GameController.instance.currentBow].GetComponent<BowScript>().idAnim);
                }
                animOutfit.OnCompleteTweenEndAnim();
                SetValueUpgradeOutfitSelectedOufitStorePanel(GameController.instance.currentOutfit);
                SetValueInfoOutfitSelectedOutfitStorePanel(GameController.instance.currentOutfit, false);
            }
            animGetNewWeapon.gameObject.SetActive(false);
        }
        // Drops the head of the queue and shows the next outfit.
        if (newOutfits.Count > 0)
        {
            newOutfits.RemoveAt(0);
            if (newOutfits.Count > 0)
            {
                GetOutfitUnlockOutfitPanel(newOutfits[0]);
            }
        }
    }
    #endregion

    #region GetNewWeaponPanel
    /// <summary>
    /// Closes the panel without equipping; the queue advances the same way as with the equip
    /// button.
    /// </summary>
    public void PressedNoThankGetNewWeaponPanel()
    {
        effectNewBow.SetActive(false);
        getNewWeaponPanel.SetActive(false);
        newBowPanel.SetActive(false);
        if (isEquipBow)
        {
            if (newBowGetNewWeaponPanel.childCount > 0)
            {
                Destroy(newBowGetNewWeaponPanel.GetChild(0).gameObject);
            }
            if (isOpenWatchAdsPanel)
            {
                OnStartWatchAdsBonusPanel();
            }
        }
        else
        {
            animGetNewWeapon.gameObject.SetActive(false);
        }
        if (newOutfits.Count > 0)
        {
            newOutfits.RemoveAt(0);
            if (newOutfits.Count > 0)
            {
                GetOutfitUnlockOutfitPanel(newOutfits[0]);
            }
        }
    }
    #endregion

    #region EffectCoinMoneyPanel
    /// <summary>
    /// Changes GameController.gold by coinAdd at once and saves it with ObscuredPrefs, then counts
    /// the shown figure toward it. Positive amounts also raise maxGold, the saved total earned.
    /// </summary>
    public IEnumerator EffectCoinMoneyPanel(int coinAdd, bool isSound)
    {
        int gold = GameController.instance.gold;
        GameController.instance.gold += coinAdd;
        if (coinAdd > 0)
        {
            GameController.instance.maxGold += coinAdd;
            PlayerPrefs.SetInt("MaxGold", GameController.instance.maxGold);
        }
        // Store unlock buttons are refreshed for the new balance.
        if (bowStorePanel.activeSelf)
        {
            bowStorePanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
        }
        else if (outfitPanel.activeSelf)
        {
            outfitPanel.GetComponent<SuperScrollUI>().SetUnlockBtn();
        }
        ObscuredPrefs.SetInt("Gold", GameController.instance.gold);
        // Small positive amounts tick one at a time, 0.025 s apart.
        if (Mathf.Abs(coinAdd) < 10)
        {
            for (int i = 0; i < coinAdd; i++)
            {
                yield return new WaitForSeconds(0.025f);
                /*Effect +Gold*/
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.coinAdd, Manager.instance.audioGold);
                SetGoldTxtMainPanel(++gold);
            }
        }
        else
        {
            // Larger amounts take ten steps of coinAdd / 10 with the rest in the last: 1234 gives
            // nine steps of 123 and a last of 127, and -150 gives ten of -15.
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(0.025f);
                /*Effect +Gold*/
                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.coinAdd, Manager.instance.audioGold);
                if (i == 9)
                {
                    gold += (coinAdd - (coinAdd / 10 * 9));
                }
                else
                {
                    gold += (coinAdd / 10);
                }
                SetGoldTxtMainPanel(gold);
            }
        }
    }
    #endregion

    /// <summary>
    /// Non-coroutine entry point for the gold effect, for callers such as purchase callbacks.
    /// </summary>
    public void RunEffectGold(int goldAdded, bool isSound)
    {
        StartCoroutine(EffectCoinMoneyPanel(goldAdded, isSound));
    }

    #region Starter Pack
    /// <summary>
    /// Opens the starter pack offer.
    /// </summary>
    public void OnStartStarterPackPanel()
    {
        starterPackPanel.SetActive(true);
    }
    public void PressedBackBtnStarterPanel()
    {
        starterPackPanel.SetActive(false);
    }
    public void PressedBuyNowStarterPackPanel()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("7");
        }
    }
    /// <summary>
    /// Grants 10 heals, 10 shields, 1000 gold and bow 31, and sets IsStarterPack, which hides the
    /// icon on later launches and unlocks the starter bow slot in the store.
    /// </summary>
    public void StarterPackPanelAdsReward()
    {
        GameController.instance.heal += 10;
        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
        GameController.instance.shield += 10;
        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
        StartCoroutine(EffectCoinMoneyPanel(1000, true));
        starterPackPanel.SetActive(false);
        PlayerPrefs.SetInt("IsStarterPack", 1);
        iconStarterPack.SetActive(false);
        GetBowUnlockBowStorePanel(bowUI[31]);
    }
    #endregion

    #region Noel Pack
    /// <summary>
    /// Opens the Noel pack offer.
    /// </summary>
    public void OnStartNoelPackPanel()
    {
        noelPackPanel.SetActive(true);
    }
    public void PressedBackBenNoelPackPanel()
    {
        noelPackPanel.SetActive(false);
    }
    /// <summary>
    /// Buys the Noel pack; the callback grants items only when the returned string matches the
    /// product ID.
    /// </summary>
    public void PressedBuyNowNoelPackPanel()
    {
        string sku = "christmast_pack_999";
        UnityStringEvent callBack = new UnityStringEvent();
        callBack.AddListener(delegate (string result)
        {
            if (result.Equals(sku))
            {
                GameController.instance.heal += 8;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                GameController.instance.shield += 7;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                StartCoroutine(EffectCoinMoneyPanel(1500, true));
                noelPackPanel.SetActive(false);
                // Equips Noel bow 32 and outfit 19 and adds one copy each of bows 32 and 33, the
                // two slots of the store's three-child Noel group.
                GameController.instance.currentBow = 32;
                PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
                PlayerPrefs.SetInt("IsNoelPack", 1);
                GameController.instance.currentOutfit = 19;
                PlayerPrefs.SetInt("CurOutfit", GameController.instance.currentOutfit);
                iconNoelPack.SetActive(false);
                bowUnlockeds.Add(32);
                UpgradeManager.instance.bowPiece[32]++;
                bowUnlockeds.Add(33);
                UpgradeManager.instance.bowPiece[33]++;
                PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
            }
        });
        LormeTix.Bridge.BridgeController.instance.PurchaseProduct(sku, callBack);
    }
    #endregion

    #region Rate Panel
    public void OpenRatePanel()
    {
        Debug.LogError("有对象尝试打开评分页面/SomeObject try to open the rate panel");
        // Sets isShowRatePanel, which UpdateListOutfitUnlockeds checks before offering the rate
        // prompt.
        GameController.instance.isShowRatePanel = true;
    }
    public void PressedRateNowRatePanel()
    {
        UnityEvent callBack = new UnityEvent();
        callBack.AddListener(delegate
        {
            // IsRate is saved only when the bridge calls back.
            PlayerPrefs.SetInt("IsRate", 1);
            ratePanel.SetActive(false);
        });
        LormeTix.Bridge.BridgeController.instance.RateGame(callBack);
    }
    public void PressedLaterNowRatePanel()
    {
        ratePanel.SetActive(false);
    }
    #endregion

    #region Watch Ads Ball
    public void ShowWatchAdsBonusPanel()
    {
        OnStartWatchAdsBonusPanel();
    }
    /// <summary>
    /// Opens the five-tier video reward panel on the next unclaimed tier, countWatchAdsBonus.
    /// Earlier tabs show as claimed and the current one is highlighted with its button active. Tier
    /// bows are loaded from IDBowBonusWatAdsBonusPanel or, the first time, drawn and saved so they
    /// stay the same.
    /// </summary>
    public void OnStartWatchAdsBonusPanel()
    {
        curBonusWatAdsBonusPanel = GameController.instance.countWatchAdsBonus;
        idBowBonusWatAdsBonusPanel = PlayerPrefsX.GetIntArray("IDBowBonusWatAdsBonusPanel");
        List<int> candidates = new List<int>();
        List<int> bonusBowIds = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            if (i == GameController.instance.countWatchAdsBonus)
            {
                contentWatchAdsBonusPanel.GetChild(i).gameObject.SetActive(true);
                btnTabWatchAdsBonusPanel[i].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
                glowBtntWatchAdsBonusPanel[i].SetActive(true);
                claimTabWatchAdsBonusPanel[i].SetActive(true);
                unClaimTabWatchAdsBonusPanel[i].SetActive(false);
            }
            else
            {
                btnTabWatchAdsBonusPanel[i].GetComponent<TweenUI>().OnEndScaleUpdate();
                contentWatchAdsBonusPanel.GetChild(i).gameObject.SetActive(false);
                glowBtntWatchAdsBonusPanel[i].SetActive(false);
                if (i < GameController.instance.countWatchAdsBonus)
                {
                    claimTabWatchAdsBonusPanel[i].SetActive(false);
                    unClaimTabWatchAdsBonusPanel[i].SetActive(true);
                }
                else
                {
                    claimTabWatchAdsBonusPanel[i].SetActive(true);
                    unClaimTabWatchAdsBonusPanel[i].SetActive(false);
                }
            }
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }
        // With saved IDs, the five bow previews are rebuilt from them.
        if (idBowBonusWatAdsBonusPanel.Length != 0)
        {
            for (int i = 0; i < 5; i++)
            {
                if (bowParentWatchAdsBonusPanel[i].childCount > 0)
                {
                    Destroy(bowParentWatchAdsBonusPanel[i].GetChild(0).gameObject);
                }
                GameObject bowChild = Instantiate(bowUI[idBowBonusWatAdsBonusPanel[i]].character, bowParentWatchAdsBonusPanel[i]);
                bowChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                bowChild.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            // Draws five IDs from four bands: one from 0 to 5, one from 6 to 11 without 8, two
            // distinct from 12 to 17 without 17, and one from 18 to 23 without 22, giving tiers 0
            // to 4 in that order.
            int pick = -1;
            for (int i = 0; i < 4; i++)
            {
                candidates.Clear();
                switch (i)
                {
                    case 0:
                        for (int j = 0; j < 6; j++)
                        {
                            candidates.Add(j);
                        }
                        pick = Random.Range(0, candidates.Count);
                        bonusBowIds.Add(candidates[pick]);
                        break;
                    case 1:
                        for (int j = 6; j < 12; j++)
                        {
                            if (j != 8)
                            {
                                candidates.Add(j);
                            }
                        }
                        pick = Random.Range(0, candidates.Count);
                        bonusBowIds.Add(candidates[pick]);
                        break;
                    case 2:
                        for (int j = 12; j < 18; j++)
                        {
                            if (j != 17)
                            {
                                candidates.Add(j);
                            }
                        }
                        pick = Random.Range(0, candidates.Count);
                        bonusBowIds.Add(candidates[pick]);
                        candidates.RemoveAt(pick);
                        pick = Random.Range(0, candidates.Count);
                        bonusBowIds.Add(candidates[pick]);
                        break;
                    case 3:
                        for (int j = 18; j < 24; j++)
                        {
                            if (j != 22)
                            {
                                candidates.Add(j);
                            }
                        }
                        pick = Random.Range(0, candidates.Count);
                        bonusBowIds.Add(candidates[pick]);
                        break;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                if (bowParentWatchAdsBonusPanel[i].childCount > 0)
                {
                    Destroy(bowParentWatchAdsBonusPanel[i].GetChild(0).gameObject);
                }
                GameObject bowChild = Instantiate(bowUI[bonusBowIds[i]].character, bowParentWatchAdsBonusPanel[i]);
                bowChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                bowChild.transform.localPosition = Vector3.zero;
            }
            PlayerPrefsX.SetIntArray("IDBowBonusWatAdsBonusPanel", bonusBowIds.ToArray());
            idBowBonusWatAdsBonusPanel = bonusBowIds.ToArray();
        }
        // Arrows hide at the ends, tab 0 and tab 4.
        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        watchAdsBonusPanel.SetActive(true);
    }
    // RewardWatchAdsBonusPanel
    public void PressedWatchAdsBonusBtn()
    {
        if (SingletonNoMono<SystemCaller>.Instance != null)
        {
            SingletonNoMono<SystemCaller>.Instance.RewardVideo("6");
        }
    }
    /// <summary>
    /// Counts the video, grants the current tier with reopening allowed, and closes the panel.
    /// </summary>
    public void WatchAdsBonusAdsReward()
    {
        PlayerPrefs.SetInt("WatchAds", PlayerPrefs.GetInt("WatchAds") + 1);
        GetVideoRewardWatchAdsBonusPanel(true);
        watchAdsBonusPanel.SetActive(false);
    }
    /// <summary>
    /// Grants tier countWatchAdsBonus: one copy of its bow plus extras per tier, then advances the
    /// counter. The reward panel is set up before the increment because it reads the counter for
    /// the tier just granted.
    /// </summary>
    public void GetVideoRewardWatchAdsBonusPanel(bool isOpenWatchAds)
    {
        bowUnlockeds.Add(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].ID);
        UpgradeManager.instance.bowPiece[bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].ID]++;
        PlayerPrefsX.SetIntArray("BowUnlocked", bowUnlockeds.ToArray());
        OnStartGetVideoRewardPanel();
        switch (GameController.instance.countWatchAdsBonus)
        {
            // Tier extras: 0 one heal and 35 gold, 1 one shield and 50 gold, 2 one of each, 3 two
            // of each, 4 200 gold and three shields.
            case 0:
                GameController.instance.heal += 1;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                RunEffectGold(35, true);
                break;
            case 1:
                GameController.instance.shield += 1;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                RunEffectGold(50, true);
                break;
            case 2:
                GameController.instance.heal += 1;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                GameController.instance.shield += 1;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                break;
            case 3:
                GameController.instance.heal += 2;
                PlayerPrefs.SetInt("Heal", GameController.instance.heal);
                GameController.instance.shield += 2;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                break;
            case 4:
                RunEffectGold(200, true);
                GameController.instance.shield += 3;
                PlayerPrefs.SetInt("Shield", GameController.instance.shield);
                break;
        }
        GameController.instance.countWatchAdsBonus++;
        PlayerPrefs.SetInt("CountWatchAdsBonus", GameController.instance.countWatchAdsBonus);
        // isOpenWatchAdsPanel decides whether closing the reward panel returns here; it stays
        // false once all five tiers are done.
        if (isOpenWatchAds)
        {
            if (GameController.instance.countWatchAdsBonus >= 5)
            {
                watchAdsBonusIcon.SetActive(false);
                watchAdsBonusIconLosePanel.SetActive(false);
                watchAdsBonusIconWinPanel.SetActive(false);
                isOpenWatchAdsPanel = false;
            }
            else
            {
                isOpenWatchAdsPanel = true;
            }
        }
        else
        {
            isOpenWatchAdsPanel = false;
            if (GameController.instance.countWatchAdsBonus >= 5)
            {
                watchAdsBonusIcon.SetActive(false);
                watchAdsBonusIconLosePanel.SetActive(false);
                watchAdsBonusIconWinPanel.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Switches the visible tab. The video button works only on the tab equal to
    /// countWatchAdsBonus; earlier tabs are masked and later ones masked with a fixed message per
    /// tier. The later-tab branch never sees tab 0, since tabIndex is then above a count of at
    /// least 0.
    /// </summary>
    public void PressedTabBtnWatchAdsBonusPanel(int tabIndex)
    {
        // If Differ Tab
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(false);
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(false);
        contentWatchAdsBonusPanel.GetChild(tabIndex).gameObject.SetActive(true);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnEndScaleUpdate();
        btnTabWatchAdsBonusPanel[tabIndex].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        glowBtntWatchAdsBonusPanel[tabIndex].gameObject.SetActive(true);
        curBonusWatAdsBonusPanel = tabIndex;
        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(false);
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        else
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        if (tabIndex == GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }
        else if (tabIndex < GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = false;
            maskWatchAdsBonusPanel.SetActive(true);
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
        else
        {
            switch (tabIndex)
            {
                case 1:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取铁宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 2:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取青铜宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 3:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取银宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 4:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取金宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
            }
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
    }
    /// <summary>
    /// Moves one tab back; the left arrow is hidden on tab 0, so it cannot be pressed there.
    /// </summary>
    public void PressedLeftBtnWatchAdsBonusPanel()
    {
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(false);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnEndScaleUpdate();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(false);
        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        curBonusWatAdsBonusPanel--;
        if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(false);
        }
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(true);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(true);
        if (curBonusWatAdsBonusPanel == GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }
        else if (curBonusWatAdsBonusPanel < GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = false;
            maskWatchAdsBonusPanel.SetActive(true);
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
        else
        {
            switch (curBonusWatAdsBonusPanel)
            {
                case 1:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取铁宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 2:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取青铜宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 3:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取银宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 4:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取黄金宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
            }
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
    }
    /// <summary>
    /// Moves one tab forward; the right arrow is hidden on tab 4, so it cannot be pressed there.
    /// </summary>
    public void PressedRightBtnWatchAdsBonusPanel()
    {
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(false);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnEndScaleUpdate();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(false);
        if (curBonusWatAdsBonusPanel == 0)
        {
            leftBtnWatchAdsBonusPanel.gameObject.SetActive(true);
        }
        curBonusWatAdsBonusPanel++;
        if (curBonusWatAdsBonusPanel == 4)
        {
            rightBtnWatchAdsBonusPanel.gameObject.SetActive(false);
        }
        contentWatchAdsBonusPanel.GetChild(curBonusWatAdsBonusPanel).gameObject.SetActive(true);
        btnTabWatchAdsBonusPanel[curBonusWatAdsBonusPanel].GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        glowBtntWatchAdsBonusPanel[curBonusWatAdsBonusPanel].gameObject.SetActive(true);
        if (curBonusWatAdsBonusPanel == GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = true;
            maskWatchAdsBonusPanel.SetActive(false);
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnStartScaleUpdateWatchAds();
        }
        else if (curBonusWatAdsBonusPanel < GameController.instance.countWatchAdsBonus)
        {
            txtWatchAdsBonusPanel.gameObject.SetActive(false);
            raycastWatchAdsBonusPanel.raycastTarget = false;
            maskWatchAdsBonusPanel.SetActive(true);
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
        else
        {
            switch (curBonusWatAdsBonusPanel)
            {
                case 1:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取铁宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 2:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取青铜宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 3:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取银宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
                case 4:
                    txtWatchAdsBonusPanel.gameObject.SetActive(true);
                    txtWatchAdsBonusPanel.text = "观看视频领取金宝箱";
                    raycastWatchAdsBonusPanel.raycastTarget = false;
                    maskWatchAdsBonusPanel.SetActive(true);
                    break;
            }
            raycastWatchAdsBonusPanel.transform.GetComponent<TweenUI>().OnEndScaleUpdateWatchAds();
        }
    }
    /// <summary>
    /// Offers the one-time recompense to players above level 1 on the first close. The flag is
    /// saved even when the panel was not shown, so this check happens once.
    /// </summary>
    public void PressedBackWatchAdsBonusPanel()
    {
        isOpenWatchAdsPanel = false;
        watchAdsBonusPanel.SetActive(false);
        if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
        {
            OnStartRecompense();
        }
        PlayerPrefs.SetInt("IsReceiveRecompense", 1);
    }
    #endregion

    #region GetVideoRewardPanel
    /// <summary>
    /// Shows what tier countWatchAdsBonus gives, before the counter moves on. The two text fields
    /// act as first and second reward labels: tier 0 shows +35 and x1, tier 4 shows x3 and +200.
    /// </summary>
    public void OnStartGetVideoRewardPanel()
    {
        if (bowParentGetVideoRewardPanel.childCount > 0)
        {
            Destroy(bowParentGetVideoRewardPanel.GetChild(0).gameObject);
        }
        switch (GameController.instance.countWatchAdsBonus)
        {
            case 0:
                coin1GetVideoRewardPanel.SetActive(true);
                shieldGetVideoRewardPanel.SetActive(false);
                coin2GetVideoRewardPanel.SetActive(false);
                healGetVideoRewardPanel.SetActive(true);
                shieldBonusGetVideoRewardPanel.text = "+35";
                healBonusGetVideoRewardPanel.text = "x1";
                break;
            case 1:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(true);
                healGetVideoRewardPanel.SetActive(false);
                shieldBonusGetVideoRewardPanel.text = "x1";
                healBonusGetVideoRewardPanel.text = "+50";
                break;
            case 2:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(false);
                healGetVideoRewardPanel.SetActive(true);
                shieldBonusGetVideoRewardPanel.text = "x1";
                healBonusGetVideoRewardPanel.text = "x1";
                break;
            case 3:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(false);
                healGetVideoRewardPanel.SetActive(true);
                shieldBonusGetVideoRewardPanel.text = "x2";
                healBonusGetVideoRewardPanel.text = "x2";
                break;
            case 4:
                coin1GetVideoRewardPanel.SetActive(false);
                shieldGetVideoRewardPanel.SetActive(true);
                coin2GetVideoRewardPanel.SetActive(true);
                healGetVideoRewardPanel.SetActive(false);
                shieldBonusGetVideoRewardPanel.text = "x3";
                healBonusGetVideoRewardPanel.text = "+200";
                break;
        }
        GameObject bowChild = Instantiate(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]].character, bowParentGetVideoRewardPanel);
        // Removes the bow from the locked list so OnHome counts it.
        bowlockeds.Remove(bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus]]);
        bowChild.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        bowChild.transform.localPosition = Vector3.zero;
        getVideoRewardPanel.SetActive(true);
    }
    public void PressedEquipGetVideoRewardPanel()
    {
        getVideoRewardPanel.SetActive(false);
        // count - 1 because the counter was advanced after the grant.
        GameController.instance.currentBow = bowUI[idBowBonusWatAdsBonusPanel[GameController.instance.countWatchAdsBonus - 1]].ID;
        PlayerPrefs.SetInt("CurBow", GameController.instance.currentBow);
        if (bowParentGetVideoRewardPanel.childCount > 0)
        {
            Destroy(bowParentGetVideoRewardPanel.GetChild(0).gameObject);
        }
        OnHome();
        if (isOpenWatchAdsPanel)
        {
            OnStartWatchAdsBonusPanel();
        }
        else
        {
            // Without a pending reopen, the recompense check runs as in
            // PressedBackWatchAdsBonusPanel.
            if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
            {
                OnStartRecompense();
            }
            PlayerPrefs.SetInt("IsReceiveRecompense", 1);
        }
    }
    /// <summary>
    /// Same close path as the equip button, without changing the equipped bow.
    /// </summary>
    public void PressedNoThanksGetVideoRewardPanel()
    {
        getVideoRewardPanel.SetActive(false);
        if (bowParentGetVideoRewardPanel.childCount > 0)
        {
            Destroy(bowParentGetVideoRewardPanel.GetChild(0).gameObject);
        }
        OnHome();
        if (isOpenWatchAdsPanel)
        {
            OnStartWatchAdsBonusPanel();
        }
        else
        {
            if (PlayerPrefs.GetInt("IsReceiveRecompense") == 0 && GameController.instance.level > 1)
            {
                OnStartRecompense();
            }
            PlayerPrefs.SetInt("IsReceiveRecompense", 1);
        }
    }
    #endregion

    #region OnLoseGame
    /// <summary>
    /// Opens the one-time recompense panel.
    /// </summary>
    public void OnStartRecompense()
    {
        recompensePanel.SetActive(true);
    }
    /// <summary>
    /// Grants 2 heals, 2 shields and 500 gold, then refreshes the menu.
    /// </summary>
    public void PressedOkRecompensePanel()
    {
        GameController.instance.heal += 2;
        PlayerPrefs.SetInt("Heal", GameController.instance.heal);
        GameController.instance.shield += 2;
        PlayerPrefs.SetInt("Shield", GameController.instance.shield);
        RunEffectGold(500, true);
        recompensePanel.SetActive(false);
        OnHome();
    }
    #endregion
}
