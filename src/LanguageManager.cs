/*
 * Fills the game's UI labels with text for the selected language. SetLanguageTxt indexes
 * dataLanguage.listLanguages with GameController.instance.language and copies strings from that
 * entry's contentLanguages into Inspector-assigned Text components and into a few plain string
 * fields. Midway it calls SetLanguageVipAccess, which builds the VIP offer labels from
 * GameController.instance.typePack. The vipPanel flag, set through SetVipText, picks which of two
 * startForFree strings appears. GameController.instance must be set and every Text reference
 * assigned before SetLanguageTxt runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Static reference to the LanguageManager whose Awake ran first; Awake never replaces it once
    /// it is set.
    /// </summary>
    public static LanguageManager instance;
    /// <summary>
    /// Asset with one entry per language, and each entry's contentLanguages supplies every string
    /// this class reads. Its list must have an entry at GameController.instance.language, or
    /// SetLanguageTxt throws on its first line.
    /// </summary>
    public ScriptableObjectLanguage dataLanguage;

    /// <summary>
    /// Chooses the startForFree wording: true shows startForFree[1], false shows startForFree[0].
    /// SetVipText sets it, and the label takes the new value the next time SetLanguageTxt runs.
    /// </summary>
    public bool vipPanel;


    /// <summary>
    /// Translated strings held as plain fields instead of being written to a Text. HideInInspector
    /// keeps them serialized but hides them in the Inspector. SetLanguageTxt fills level, best,
    /// score, player, win, draw, left, right and visitUs, and this class writes no other field in
    /// this group.
    /// </summary>
    [HideInInspector]
    public string level;
    [HideInInspector]
    public string vip;
    [HideInInspector]
    public string access;
    [HideInInspector]
    public string blackList;
    [HideInInspector]
    public string outfit;
    [HideInInspector]
    public string bowStore;
    [HideInInspector]
    public string coinStore;
    [HideInInspector]
    public string share;
    [HideInInspector]
    public string replay;
    [HideInInspector]
    public string menu;
    [HideInInspector]
    public string best;
    [HideInInspector]
    public string score;
    [HideInInspector]
    public string player;
    [HideInInspector]
    public string win;
    [HideInInspector]
    public string draw;
    [HideInInspector]
    public string left;
    [HideInInspector]
    public string right;
    [HideInInspector]
    public string visitUs;



    #region Main Panel
    /// <summary>
    /// Labels are grouped by panel through Header attributes. SetLanguageTxt dereferences each one
    /// without a null check, so one unassigned label stops the method with an exception and leaves
    /// every label after it in its old language.
    /// </summary>
    [Header("Main Panel")]
    public Text modeCampain;
    public Text mode2Player;
    /// <summary>
    /// vipMain is filled from the expertPack string, not from a vip string.
    /// </summary>
    public Text vipMain;
    public Text blackListMain;
    public Text outfitMain;
    public Text bowStoreMain;
    public Text coinStoreMain;
    #endregion

    #region VipAccess Panel
    [Header("VipAccess Panel")]
    public Text vipHelmet;
    /// <summary>
    /// dailyGift, money, removeAds and the three info labels are written only by
    /// SetLanguageVipAccess, which adds percentages and day counts that depend on typePack.
    /// </summary>
    public Text dailyGift;
    public Text money;
    public Text removeAds;
    public Text startForFree;

    public Text infoBonusDailyGift;
    public Text infoBonusGoldIngame;
    public Text infoRemoveAds;


    #endregion

    #region Mainplay Panel
    [Header("ModeCampain")]
    public Text howToPlay;
    public Text killHim;
    #endregion

    #region Revive Panel
    [Header("Revive")]
    public Text continueTitle;
    public Text continueBtn;
    public Text noThankBtn;
    #endregion

    #region Mode 2 player Panel
    [Header("Mode 2 Player")]
    public Text time;
    #endregion

    #region EndWin Panel ModeCampain
    [Header("EndWinModeCampain Panel")]
    public Text nextLevel;
    public Text menuEndWin;
    public Text bestScoreEndWin;
    public Text crushYourEnemyTotally;
    #endregion

    #region EndLose Panel ModeCampain
    [Header("EndLoseModeCampain Panel")]
    public Text replayEndLose;
    public Text menuEndLose;
    public Text bestScoreEndLose;
    public Text shareEndLose;
    #endregion

    #region End 2 player Panel
    [Header("EndMode2Player Panel")]
    public Text player1EndPvP;
    public Text player2EndPvP;

    /// <summary>
    /// Both score labels get the same score word, and both headShot labels get the same headShot
    /// word.
    /// </summary>
    public Text score1EndPvP;
    public Text score2EndPvP;
    public Text headShot1EndPvP;
    public Text headShot2EndPvP;
    public Text shareEndPvp;
    public Text replayEndPvP;
    public Text menuEndPvp;
    #endregion

    #region BlackList Panel
    [Header("BlackList Panel")]
    public Text blackListBlackListPanel;
    public Text list;
    public Text titleCompletBlackList;
    #endregion

    #region CompleteBlackList Panel
    [Header("CompleteBlackList Panel")]
    public Text getAReward;
    public Text spinAgain;
    #endregion

    #region Daily Panel
    [Header("DailyBonus Panel")]
    public Text dailyReward;
    public Text comeBackDailyToGiftBetterReward;

    /// <summary>
    /// One label per day of the daily bonus, each filled from its own day1 to day5 string.
    /// </summary>
    public Text day1;
    public Text day2;
    public Text day3;
    public Text day4;
    public Text day5;

    public Text ok;
    #endregion

    #region Setting Panel
    [Header("Setting Panel")]
    public Text setting;
    public Text sound;
    public Text music;
    public Text control;
    public Text language;
    public Text restorePurchase;
    /// <summary>
    /// The on and off labels for sound and music share one on string and one off string.
    /// </summary>
    public Text onSound;
    public Text onMusic;

    public Text vipSetting;
    public Text accessSetting;

    public Text offSound;
    public Text offMusic;


    #endregion

    #region GetNewWeapon Panel
    [Header("GetNewWeapon")]
    public Text equip;
    public Text noThank;

    #endregion

    #region BowStore Panel
    [Header("BowStore Panel")]
    public Text unLockRandom;
    public Text bowStoreBowStorePanel;

    #endregion

    #region OutfitPanel 
    [Header("Outfit Panel")]
    public Text outfitOutFitPanel;


    #endregion

    #region Noti Panel 
    [Header("Noti Panel")]
    public Text notiNotiPanel;

    #endregion

    #region CoinStore Panel
    [Header("CoinStore Panel")]
    public Text coinStorePanel;


    #endregion

    /// <summary>
    /// Keeps the first instance as the static reference. A second LanguageManager leaves instance
    /// unchanged and stays in the scene, so calls made through instance never reach it.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

    }

    /// <summary>
    /// Reads the current language entry again on every line and caches nothing between calls, so
    /// running it again after GameController.instance.language changes relabels everything.
    /// </summary>
    public void SetLanguageTxt()
    {
        // These string fields are written before any Text, so they already hold the new language
        // even if a missing label later stops the method.
        level = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.level;

        best = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.best;
        score = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        player = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.player;
        win = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.win;
        draw = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.draw;
        left = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.left;
        right = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.right;
        visitUs = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.visitUs;

        //Main Panel
        modeCampain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.modeCampain;
        mode2Player.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.mode2Player;
        vipMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.expertPack;
        outfitMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.outfit;
        bowStoreMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.bowStore;
        coinStoreMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.coinStore;
        blackListMain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.blackList;

        //VipAccess Panel
        vipHelmet.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.vipHelmet.ToUpper();
        // Builds the six VIP offer labels from typePack. When typePack is not 0, 1 or 2, those
        // labels keep their previous text.
        SetLanguageVipAccess();
        // startForFree must have two entries, because index 1 is read when vipPanel is true and
        // index 0 when it is false.
        startForFree.text = (vipPanel) ? dataLanguage.listLanguages[GameController.instance.language].contentLanguages.startForFree[1] : dataLanguage.listLanguages[GameController.instance.language].contentLanguages.startForFree[0];

        //ModeCampain
        howToPlay.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.howToPlay;
        killHim.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.killHim;

        //Revive
        continueTitle.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.continueTxt + "?";
        // continueTitle above uses this same continueTxt string with a question mark appended, so
        // editing that one entry changes both revive labels.
        continueBtn.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.continueTxt;
        noThankBtn.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.noThank;

        //Mode2Player
        time.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.time;

        //win ModeCampain
        nextLevel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.nextLevel;
        menuEndWin.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.menu;
        // Joins two entries with a space. For example, best "Best" and score "Score" give "Best
        // Score". The lose panel builds the same text below.
        bestScoreEndWin.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.best + " " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        crushYourEnemyTotally.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.crushYourEnemyTotally;

        //end 2 player
        headShot1EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.headShot;
        headShot2EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.headShot;
        score1EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        score2EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        // Appends a fixed digit to the translated word, so "Player" becomes "Player 1" here and
        // "Player 2" on the next line.
        player1EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.player + " 1";
        player2EndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.player + " 2";
        shareEndPvp.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.share;
        replayEndPvP.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.replay;
        menuEndPvp.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.menu;

        //lose ModeCampain
        replayEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.replay;
        menuEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.menu;
        bestScoreEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.best + " " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.score;
        shareEndLose.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.share;

        //BlackList
        blackListBlackListPanel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.blackList;

        //CompleteBlackList
        getAReward.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.getAReward;
        spinAgain.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.spinAgain;
        // titleCompletBlackList is declared under the BlackList Panel header but is filled here
        // from the completeBlackList string.
        titleCompletBlackList.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.completeBlackList;

        //DailyBonus
        dailyReward.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyReward;
        comeBackDailyToGiftBetterReward.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.comeBackDailyToGiftBetterReward;
        day1.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day1;
        day2.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day2;
        day3.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day3;
        day4.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day4;
        day5.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.day5;
        // The ok button text comes from its own ok string and is not shared with any other panel.
        ok.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.ok;

        //Setting
        setting.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.setting;
        sound.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.sound;
        music.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.music;
        control.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.control;
        language.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.language;
        restorePurchase.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.restorePurchase;
        onSound.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.on;
        onMusic.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.on;

        offSound.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.off;
        // offMusic is shown in upper case, while offSound keeps the stored casing.
        offMusic.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.off.ToUpper();

        //GetNewWeapon
        equip.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.equip;
        // Uses the same noThank string as noThankBtn on the revive panel.
        noThank.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.noThank;

        //BowStore
        unLockRandom.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.unLockRandom;
        // The bowStore string also fills bowStoreMain on the main panel. Likewise, outfit and
        // coinStore each fill one main-panel label and one panel label below.
        bowStoreBowStorePanel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.bowStore;

        //outfit
        outfitOutFitPanel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.outfit;

        //coinStore
        coinStorePanel.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.coinStore;
    }

    /// <summary>
    /// Stores whether the VIP panel variant is active. When the value is true, it also calls
    /// UIManager.instance's main-panel VIP button handler. Passing false only clears the flag, and
    /// neither case rewrites startForFree here.
    /// </summary>
    public void SetVipText(bool isVipPanel)
    {

        vipPanel = isVipPanel;

        if (vipPanel)
        {
            UIManager.instance.PressedVipAccessBtnMainPanel();

        }

    }

    /// <summary>
    /// Uses a fixed set of bonus figures for each typePack and joins them with translated words.
    /// Pack 0 uses 130%/120%, 3 days and 30%/20%; pack 1 uses 150%/130%, 7 days and 50%/30%; pack 2
    /// uses 200%/150%, 14 days and 100%/50%. The switch has no default, so any other value changes
    /// nothing, and the figures live only in this code.
    /// </summary>
    public void SetLanguageVipAccess()
    {
        switch (GameController.instance.typePack)
        {
            case 0:
                dailyGift.text = "130% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyGift;
                money.text = "120% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.money;
                // The button label upper-cases both translated words. For example, "Remove ads"
                // and "days" give "REMOVE ADS 3 DAYS". The info label at the end of this case
                // keeps the stored casing.
                removeAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds.ToUpper() + " 3 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days.ToUpper();

                // Each info percentage equals the matching headline figure minus 100. Here 130%
                // daily gift gives 30% and 120% money gives 20%, and the other cases follow the
                // same rule.
                infoBonusDailyGift.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 30% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldDailyBonus;
                infoBonusGoldIngame.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 20% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldIngame;
                infoRemoveAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds + " 3 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days;
                break;
            case 1:
                dailyGift.text = "150% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyGift;
                money.text = "130% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.money;
                removeAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds.ToUpper() + " 7 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days.ToUpper();

                infoBonusDailyGift.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 50% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldDailyBonus;
                infoBonusGoldIngame.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 30% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldIngame;
                infoRemoveAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds + " 7 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days;
                break;
            case 2:
                dailyGift.text = "200% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.dailyGift;
                money.text = "150% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.money;
                removeAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds.ToUpper() + " 14 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days.ToUpper();

                infoBonusDailyGift.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 100% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldDailyBonus;
                infoBonusGoldIngame.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.more + " 50% " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.goldIngame;
                infoRemoveAds.text = dataLanguage.listLanguages[GameController.instance.language].contentLanguages.removeAds + " 14 " + dataLanguage.listLanguages[GameController.instance.language].contentLanguages.days;
                break;
        }
    }
}
