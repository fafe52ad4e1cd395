/*
 * Creates buttons under the scene's panels and hooks each press to a handler named by string on a
 * target component, sometimes passing an int, bool or GameObject argument. Most handlers sit on
 * UIManager. The upgrade panel, revive panel, photo panel and promotion images use their own
 * components. The code relies on objects that BuildFighters and BuildExtras make, so those
 * builders must run first. These include the revive panel's ReviveController, the end panels'
 * video buttons, the promotion images, and the share and FaceBook objects. A few results, such as
 * the scroll lists and the black list's reward button, are stored back on UIManager for other code
 * to use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scene1
    {
        /// <summary>
        /// The buttons a player presses, each in its panel, wired as the scene wires its onClick (those built with their
        /// panel's parts stand in the other builders). Made after the other builders, as they press on their parts.
        /// </summary>
        static void BuildButtons(UIManager ui, CrossPromotionManager crossPromotion)
        {
            // Each group starts from a panel transform that an earlier builder put in the shared
            // panels map. Its buttons are made as children of that transform.
            Transform home = panels["mainPanel"];
            WiredButton(Ui("settingBtnMainPanel", home), ui, "PressedSettingBtnMainPanel");
            WiredButton(Ui("modeCampainBtnMainPanel", home), ui, "PressedModeCampainBtnMainPanel");
            WiredButton(Ui("bowStoreBtnMainPanel", home), ui, "PressedBowStoreBtnMainPanel");
            WiredButton(Ui("outfitBtnMainPanel", home), ui, "PressedOutFitBtnMainPanel");
            WiredButton(Ui("coinStoreBtnMainPanel", home), ui, "PressedCoinStoreMainPanel");

            Transform setting = panels["settingPanel"];
            WiredButton(Ui("controlBtnSettingPanel", setting), ui, "PressedControlBtnSettingPanel");
            WiredButton(Ui("soundBtnSettingPanel", setting), ui, "PressedSoundBtnSettingPanel");
            WiredButton(Ui("musicBtnSettingPanel", setting), ui, "PressedMusicBtnSettingPanel");
            // Both arrows call the same handler, and the bool tells the directions apart: true for
            // the left arrow, false for the right.
            WiredButton(Ui("languageLeftSettingPanel", setting), ui, "PressedLanguageBtnSettingPanel", true);
            WiredButton(Ui("languageRightSettingPanel", setting), ui, "PressedLanguageBtnSettingPanel", false);
            WiredButton(Ui("fbBtnSettingPanel", setting), ui, "PressedFBBtnSettingPanel");
            WiredButton(Ui("insBtnSettingPanel", setting), ui, "PressedInsBtnSettingPanel");
            WiredButton(Ui("termOfService", setting), ui, "PressedTermOfService");
            WiredButton(Ui("privacyPolicy", setting), ui, "PressedPrivacyPolicy");
            WiredButton(Ui("restoreBtnSettingPanel", setting), ui, "PressedRestoreBtnSettingPanel");
            WiredButton(Ui("vipAccessBtnSettingPanel", setting), ui, "PressedVipAccessBtnSettingPanel");
            WiredButton(Ui("backBtnSettingPanel", setting), ui, "PressedBackBtnSettingPanel");

            // The coin store: two tabs, each showing its list; the item list shows first.
            Transform coinStore = panels["coinStorePanel"];
            WiredButton(Ui("itemTabBtnCoinStore", coinStore), ui, "PressedItemTabCoinStore");
            WiredButton(Ui("coinTabBtnCoinStore", coinStore), ui, "PressedCoinTabCoinStore");
            // The two scroll objects are stored on UIManager before the loops below, because those
            // loops parent the buy buttons under them. The false keeps the coin list hidden at
            // first.
            ui.scrollItemCoinStore = Ui("scrollItemCoinStore", coinStore);
            ui.scrollCoinCoinStore = Ui("scrollCoinCoinStore", coinStore, false);
            // Each slot passes its index, so one handler serves every slot: buyItem0 and buyItem1
            // send 0 and 1, and buyCoin0 to buyCoin4 send 0 to 4. Changing a loop bound changes
            // which indexes the handler can receive.
            for (int i = 0; i < 2; i++) WiredButton(Ui("buyItem" + i, ui.scrollItemCoinStore.transform), ui, "PressedBuyItemCoinStore", i);
            for (int i = 0; i < 5; i++) WiredButton(Ui("buyCoin" + i, ui.scrollCoinCoinStore.transform), ui, "PressedBuyCoinCoinStore", i);
            WiredButton(Ui("backBtnCoinStorePanel", coinStore), ui, "PressedBackBtnCoinStorePanel");

            WiredButton(Ui("backBtnBowStorePanel", panels["bowStorePanel"]), ui, "PressedBackBtnBowStorePanel");
            WiredButton(Ui("backBtnOutFitPanel", panels["outfitPanel"]), ui, "PressedBackBtnOutFitPanel");
            // The upgrade panel's close: UIEffect hides the panel it is given.
            GameObject upgrade = ui.upgradeBowPanel;
            // The target is a UIEffect added here to the upgrade panel, and the argument is that
            // same panel. The button therefore hides its own panel without going through
            // UIManager.
            WiredButton(Ui("closeUpgradePanel", upgrade.transform), upgrade.AddComponent<UIEffect>(), "SetDeactivePanel", upgrade);

            WiredButton(Ui("getVipAccessPanel", panels["vipAccessPanel"]), ui, "PressedGetVipAccessPanel");
            WiredButton(Ui("backBtnVipAccesPanel", panels["vipAccessPanel"]), ui, "PressedBackBtnVipAccesPanel");
            WiredButton(Ui("buyNowNoelPackPanel", panels["noelPackPanel"]), ui, "PressedBuyNowNoelPackPanel");
            WiredButton(Ui("backBenNoelPackPanel", panels["noelPackPanel"]), ui, "PressedBackBenNoelPackPanel");
            WiredButton(Ui("buyNowStarterPackPanel", panels["starterPackPanel"]), ui, "PressedBuyNowStarterPackPanel");
            WiredButton(Ui("backBtnStarterPanel", panels["starterPackPanel"]), ui, "PressedBackBtnStarterPanel");
            WiredButton(Ui("okRecompensePanel", panels["recompensePanel"]), ui, "PressedOkRecompensePanel");
            WiredButton(Ui("equipGetNewWeaponPanel", panels["getNewWeaponPanel"]), ui, "PressedEquipGetNewWeaponPanel");
            WiredButton(Ui("noThankGetNewWeaponPanel", panels["getNewWeaponPanel"]), ui, "PressedNoThankGetNewWeaponPanel");
            WiredButton(Ui("equipGetVideoRewardPanel", panels["getVideoRewardPanel"]), ui, "PressedEquipGetVideoRewardPanel");
            WiredButton(Ui("noThanksGetVideoRewardPanel", panels["getVideoRewardPanel"]), ui, "PressedNoThanksGetVideoRewardPanel");
            WiredButton(Ui("backWatchAdsBonusPanel", panels["watchAdsBonusPanel"]), ui, "PressedBackWatchAdsBonusPanel");
            WiredButton(Ui("rateNowRatePanel", panels["ratePanel"]), ui, "PressedRateNowRatePanel");
            WiredButton(Ui("laterNowRatePanel", panels["ratePanel"]), ui, "PressedLaterNowRatePanel");
            // The returned button's GameObject is kept on UIManager as rewardBtnBlackList.
            ui.rewardBtnBlackList = WiredButton(Ui("rewardBtnBlackList", panels["blackListPanel"]), ui, "PressedRewardBlackListPanel").gameObject;

            // The round's items: a button's image stops taking the pointer while it has nothing to give.
            Transform campaign = panels["modeCampainPanel"];
            // The heal and shield buttons are made by StoreButton rather than WiredButton. Its
            // result is stored in UIManager's image fields for these items.
            ui.healImgModeCampainPanel = StoreButton("healBtnModeCampain", campaign, ui, "PressedHealBtnModeCampain");
            ui.shieldImgModeCampainPanel = StoreButton("shieldBtnModeCampain", campaign, ui, "PressedShieldBtnModeCampain");
            // BuildFighters adds this ReviveController to revivePanel. If that has not happened
            // yet, GetComponent returns null and both revive buttons get a null target.
            var revive = ui.revivePanel.GetComponent<ReviveController>();
            WiredButton(Ui("videoBtnRevive", ui.revivePanel.transform), revive, "PressedVideoBtn");
            WiredButton(Ui("noThanksBtnRevive", ui.revivePanel.transform), revive, "PressedNoThanksBtn");

            // The end panels: the video for 70 gold is its own button, hidden once watched.
            Transform win = panels["endWinModeCampainPanel"], lose = panels["endLoseModeCampainPanel"];
            WiredButton(Ui("shareBtnWinGameModeCampain", win), ui, "PressedShareBtnWinGameModeCampain");
            // BuildFighters makes watchAdsWinGame and watchAdsLoseGame and stores them on
            // UIManager, so they are wired as they are instead of being made through Ui.
            WiredButton(ui.watchAdsWinGame, ui, "PressedAdsBtnWinGameModeCampain");
            WiredButton(Ui("resumeWinGameModeCampain", win), ui, "PressedResumeWinGameModeCampain");
            WiredButton(Ui("homeWinGameModeCampain", win), ui, "PressedHomeWinGameModeCampain");
            WiredButton(Ui("shareBtnLoseGameModeCampain", lose), ui, "PressedShareBtnLoseGameModeCampain");
            WiredButton(ui.watchAdsLoseGame, ui, "PressedAdsBtnLoseGameModeCampain");
            WiredButton(Ui("restartLoseGameModeCampain", lose), ui, "PressedRestartLoseGameModeCampain");
            WiredButton(Ui("homeLoseGameModeCampain", lose), ui, "PressedHomeLoseGameModeCampain");

            // The photo panel's shares.
            Transform photo = panels["takePhotoPanel"];
            // FindObjectOfType finds the ShareScreenShot and FaceBook objects that BuildExtras
            // creates. It returns null when none exists in the scene, so BuildExtras must run
            // before this.
            WiredButton(Ui("shareScreenShot", photo), Object.FindObjectOfType<ShareScreenShot>(), "Share");
            WiredButton(Ui("shareGame", photo), Object.FindObjectOfType<FaceBook>(), "ShareGame");

            // The promotion icons and banner open the promoted game.
            foreach (Image icon in new[] { crossPromotion.sprIconMainPanel, crossPromotion.sprIconWinGame, crossPromotion.sprIconLoseGame, crossPromotion.sprBannerLoseGame })
                WiredButton(icon.gameObject, crossPromotion, "clickCrossPromotionGame");
        }
    }
}
