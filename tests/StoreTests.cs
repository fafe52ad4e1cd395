using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using LormeTix.Bridge;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The bow, outfit and coin stores, upgrades, the VIP offer, the packs, the watch-ads ladder, recompense and rate.</summary>
    public class StoreTests
    {
        const string Bows = "Canvas/bowStorePanel/contentBowStorePanel/", Outfits = "Canvas/outfitPanel/contentOutfitPanel/";

        static string Pick(string slot) => "point " + slot + "/HetTenDep";

        static int Gold => ObscuredPrefs.GetInt("Gold");

        /// <summary>A second start of the same day, after the given saves.</summary>
        static GameRun Saved(int gold, System.Action save = null)
        {
            var game = GameRun.Fresh();
            game.Do("wait 1");
            ObscuredPrefs.SetInt("Gold", gold);
            save?.Invoke();
            game.Restart();
            game.Do("wait 1");
            return game;
        }

        [Fact]
        public void BowStorePicksSnapsSpinsForABowAndPaysTheVideo()
        {
            using var game = Saved(600);
            string screen = game.Do("tap UIManager.PressedBowStoreBtnMainPanel", Pick(Bows + "page0/bowUI3"), "show");
            Assert.Contains("bowSelectedTxtBowStorePanel: Bow 4", screen);
            Assert.Contains("infoDamageBowStorePanel: 1.3", screen);
            Assert.Equal(1f / 25, UIManager.instance.progressDmgBowStore.fillAmount, 3);
            Assert.False(UIManager.instance.infoObjBowStorePanel.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("CurBow"));

            game.Do(Pick(Bows + "page0/bowUI0"), "point Canvas/bowStorePanel/infoObjBowStorePanel");
            Assert.True(UIManager.instance.infoCharBowStorePanel.activeSelf);

            Assert.Contains("valueUnlock: 1000", game.Do("drag 900 400 600 400 " + Bows + "page0/bowUI3/HetTenDep", "wait 1", "show"));
            Assert.Contains("valueUnlock: 500", game.Do("drag 300 400 600 400 " + Bows + "page1/bowUI8/HetTenDep", "wait 1", "show"));

            screen = game.Do("tap SuperScrollUI.PressedUnlockBowBtn", "wait 5", "show");
            int won = PlayerPrefsX.GetIntArray("BowUnlocked").Last();
            Assert.InRange(won, 0, 5);
            Assert.Contains("nameNewWeapon: Bow " + (won + 1), screen);
            Assert.Equal(100, Gold);
            game.Do("tap UIManager.PressedEquipGetNewWeaponPanel", "tap UIManager.PressedWatchVideoBowStorePanel", "wait 2");
            Assert.Equal(won, PlayerPrefs.GetInt("CurBow"));
            Assert.Equal(170, Gold);
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedWatchVideoBowStorePanel"));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void SpinNeedsThePagePriceInGold()
        {
            using var game = Saved(499);
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedBowStoreBtnMainPanel", "tap SuperScrollUI.PressedUnlockBowBtn"));
            UIManager.instance.bowStorePanel.GetComponent<SuperScrollUI>().PressedUnlockBowBtn();
            game.Do("wait 4");
            Assert.Equal(499, Gold);
            Assert.Single(PlayerPrefsX.GetIntArray("BowUnlocked"));
        }

        [Fact]
        public void BowUpgradeWaitsForItsPiecesAndStopsAtLevelSix()
        {
            using var game = Saved(0, () => PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, 0, 0 }));
            Assert.Contains("pieceBowBowStore: 2/3", game.Do("tap UIManager.PressedBowStoreBtnMainPanel", "show"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgraBowBowStore"));

            PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, 0, 0, 0 });
            game.Restart();
            string screen = game.Do("wait 1", "tap UIManager.PressedBowStoreBtnMainPanel", "tap UIManager.PressedUpgraBowBowStore", "show");
            Assert.Contains("nameUpgradePanel: Bow 1 +1", screen);
            Assert.Contains("pieceBowBowStore: 3/6", screen);
            Assert.Equal(1, PlayerPrefsX.GetIntArray("BowLevel")[0]);

            PlayerPrefsX.SetIntArray("BowLevel", new[] { 6 });
            PlayerPrefsX.SetIntArray("BowUnlocked", Enumerable.Repeat(0, 40).ToArray());
            game.Restart();
            Assert.Contains("pieceBowBowStore: 马上到来", game.Do("wait 1", "tap UIManager.PressedBowStoreBtnMainPanel", "show"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgraBowBowStore"));
        }

        [Fact]
        public void OutfitMissionsUnlockOneByOneAndAPickEquipsOrShowsTheMission()
        {
            // Just enough for the first six missions: kill 10, 5 headshots, 50 arrows, 2 days, 3 bosses (level 4), 1000 gold.
            using var game = Saved(0, () =>
            {
                foreach (var (key, value) in new[] { ("EnemyCount", 10), ("HeadshotCount", 5), ("ArrowShootedCount", 50), ("Day", 2), ("Level", 4), ("MaxGold", 1000) })
                    PlayerPrefs.SetInt(key, value);
            });
            for (int id = 1; id <= 6; id++)
                Assert.Contains("nameNewWeapon: Outfit " + id, game.Do("show", id < 6 ? "tap UIManager.PressedNoThankGetNewWeaponPanel" : "tap UIManager.PressedEquipGetNewWeaponPanel"));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, PlayerPrefsX.GetIntArray("OutfitUnlocked"));
            Assert.Equal(5, PlayerPrefs.GetInt("CurOutfit"));

            game.Do("tap UIManager.PressedOutFitBtnMainPanel", Pick(Outfits + "page0/outfitUI2"));
            Assert.Equal(2, PlayerPrefs.GetInt("CurOutfit"));
            string screen = game.Do(Pick(Outfits + "page1/outfitUI6"), "show");
            Assert.Contains("missionInfoCharOutfitPanel: 杀掉50 敌人", screen);
            Assert.Contains("progressTxtInfoOutfitPanel: 10/50", screen);
            Assert.True(UIManager.instance.infoObjOutfitPanel.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("CurOutfit"));
        }

        [Fact]
        public void OutfitUpgradeCostsDoubleEachLevelAndThePagePriceBuysARandomOutfit()
        {
            using var game = Saved(2200, () => { PlayerPrefsX.SetIntArray("OutfitUnlocked", new[] { 1 }); PlayerPrefs.SetInt("CurOutfit", 0); });
            game.Do("tap UIManager.PressedOutFitBtnMainPanel", "tap UIManager.PressedUpgradeOutfitStore", "tap UIManager.PressedUpgradeOutfitStore");
            Assert.Equal(1900, Gold);
            Assert.Equal(2, PlayerPrefsX.GetIntArray("OutfitLevel")[0]);

            string page1 = Outfits + "page1/outfitUI7/HetTenDep";
            string screen = game.Do("drag 900 400 600 400 " + Outfits + "page0/outfitUI1/HetTenDep", "wait 1", "drag 900 400 600 400 " + page1, "wait 1",
                "tap SuperScrollUI.PressedUnlockBowBtn", "wait 5", "show");
            int won = PlayerPrefsX.GetIntArray("OutfitUnlocked").Last();
            Assert.InRange(won, 13, 18);
            Assert.Contains("nameNewWeapon: Outfit " + won, screen);
            Assert.Equal(400, Gold);

            screen = game.Do("tap UIManager.PressedNoThankGetNewWeaponPanel", "tap UIManager.PressedWatchVideooutfitPanel", "wait 2",
                "tap UIManager.PressedUpgradeOutfitStore", "show");
            Assert.Equal(70, Gold);
            Assert.Contains("goldEnoughUpgradeOutfitStore: 800", screen);
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgradeOutfitStore"));

            PlayerPrefsX.SetIntArray("OutfitLevel", new[] { 6 });
            ObscuredPrefs.SetInt("Gold", 100000);
            game.Restart();
            Assert.Contains("goldEnoughUpgradeOutfitStore: 马上到来", game.Do("wait 1", "tap UIManager.PressedOutFitBtnMainPanel", "show"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgradeOutfitStore"));
        }

        [Fact]
        public void CoinStoreGivesHealShieldAndGoldForVideosAndTheRemovedPacksOnlyPrint()
        {
            using var game = Saved(0);
            int heal = PlayerPrefs.GetInt("Heal"), shield = PlayerPrefs.GetInt("Shield");
            game.Do("tap UIManager.PressedCoinStoreMainPanel", "tap UIManager.PressedItemTabCoinStore",
                "tap UIManager.PressedBuyItemCoinStore 0", "tap UIManager.PressedBuyItemCoinStore 1", "tap UIManager.PressedCoinTabCoinStore",
                "tap UIManager.PressedBuyCoinCoinStore 2", "tap UIManager.PressedBuyCoinCoinStore 4", "wait 1");
            Assert.Equal((heal + 5, shield + 5, 1000), (PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), Gold));
            Assert.True(UIManager.instance.scrollCoinCoinStore.activeSelf && !UIManager.instance.scrollItemCoinStore.activeSelf);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void VipCarouselMovesOnItsOwnAndUnpaidBillingGrantsNothing()
        {
            using var game = Saved(0);
            UIManager ui = UIManager.instance;
            Assert.Contains("pricePackTxt: $4.99", game.Do("tap UIManager.PressedVipAccessBtnMainPanel", "show"));
            game.Do("wait 3.6");
            Assert.Equal((1, -581f), (ui.curBenefitVipAccess, ui.contentVipAccess.anchoredPosition.x));
            Assert.True(ui.infoDailyGift.activeSelf && !ui.infoArmor.activeSelf);

            // Back from the last card to the third: the card ahead wraps round to the first.
            ui.curBenefitVipAccess = 3;
            ui.SetOuterGlowVipAccessPanel(true, true);
            game.Do("wait 1");
            Assert.Equal(0f, ((RectTransform)ui.contentVipAccess.GetChild(0)).anchoredPosition.x);

            game.Do("tap UIManager.PressedGetVipAccessPanel");
            Assert.Equal((0, 0), (PlayerPrefs.GetInt("IsVipAccess"), PlayerPrefs.GetInt("CurOutfit") + 1));
            Assert.Single(PlayerPrefsX.GetIntArray("BowUnlocked"));
            Assert.True(ui.vipAccessPanel.activeSelf);
            game.Do("tap UIManager.PressedBackBtnVipAccesPanel");
            Assert.False(ui.vipAccessPanel.activeSelf);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void PaidVipGrantsItsOutfitAndBowThenProIsOffered()
        {
            using var game = Saved(0);
            try
            {
                BridgeController.paidAnswerForTests = "expert_package_499";
                game.Do("tap UIManager.PressedVipAccessBtnMainPanel", "tap UIManager.PressedGetVipAccessPanel");
                Assert.Equal((1, 18), (PlayerPrefs.GetInt("IsVipAccess"), PlayerPrefs.GetInt("CurOutfit")));
                Assert.Contains(30, PlayerPrefsX.GetIntArray("BowUnlocked"));
                string screen = game.Do("tap UIManager.PressedEquipGetNewWeaponPanel", "tap UIManager.PressedVipAccessBtnMainPanel", "show");
                Assert.Contains("pricePackTxt: $9.99", screen);
                game.Do("tap UIManager.PressedGetVipAccessPanel");
                Assert.Equal(0, PlayerPrefs.GetInt("IsProAccess"));
            }
            finally
            {
                BridgeController.paidAnswerForTests = null;
            }
        }

        [Fact]
        public void HolidayPackUnpaidGrantsNothingAndTheStarterPackVideoGrantsOnce()
        {
            using var game = Saved(0);
            int heal = PlayerPrefs.GetInt("Heal");
            game.Do("tap UIManager.PressedNoelPackBtnMainPanel", "tap UIManager.PressedBuyNowNoelPackPanel", "tap UIManager.PressedBackBenNoelPackPanel");
            Assert.Equal((0, heal, 0), (PlayerPrefs.GetInt("IsNoelPack"), PlayerPrefs.GetInt("Heal"), Gold));
            Assert.DoesNotContain(32, PlayerPrefsX.GetIntArray("BowUnlocked"));

            string screen = game.Do("tap UIManager.OnStartStarterPackPanel", "tap UIManager.PressedBuyNowStarterPackPanel", "wait 1", "show");
            Assert.Contains("nameNewWeapon: Starter Bow", screen);
            Assert.Equal((1, heal + 10, 1000), (PlayerPrefs.GetInt("IsStarterPack"), PlayerPrefs.GetInt("Heal"), Gold));
            Assert.Equal(new[] { 0, 31 }, PlayerPrefsX.GetIntArray("BowUnlocked"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedEquipGetNewWeaponPanel", "tap UIManager.OnStartStarterPackPanel"));
            Assert.Equal(31, PlayerPrefs.GetInt("CurBow"));

            game.Restart();
            Assert.Contains("can't tap", game.Do("wait 1", "tap UIManager.OnStartStarterPackPanel"));
            Assert.False(UIManager.instance.bowUI[31].mask.activeSelf);
        }

        [Fact]
        public void WatchAdsLadderGrantsFiveTiersThroughItsTabsAndArrows()
        {
            using var game = GameRun.Fresh();
            int heal = PlayerPrefs.GetInt("Heal"), shield = PlayerPrefs.GetInt("Shield");
            game.Do("wait 1", "tap UIManager.PressedWatchAdsBonusBtn", "wait 1");
            int[] bows = PlayerPrefsX.GetIntArray("IDBowBonusWatAdsBonusPanel");
            Assert.True(UIManager.instance.getVideoRewardPanel.activeSelf);
            game.Do("tap UIManager.PressedEquipGetVideoRewardPanel");
            Assert.Equal(bows[0], PlayerPrefs.GetInt("CurBow"));

            Assert.Contains("can't tap", game.Do("tap UIManager.PressedRightBtnWatchAdsBonusPanel", "tap UIManager.PressedWatchAdsBonusBtn"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedTabBtnWatchAdsBonusPanel 0", "tap UIManager.PressedLeftBtnWatchAdsBonusPanel"));
            for (int tier = 1; tier < 5; tier++)
                game.Do("tap UIManager.PressedTabBtnWatchAdsBonusPanel " + tier, "tap UIManager.PressedWatchAdsBonusBtn", "tap UIManager.PressedNoThanksGetVideoRewardPanel");
            game.Do("wait 1");

            Assert.Equal(5, PlayerPrefs.GetInt("CountWatchAdsBonus"));
            Assert.Equal(new[] { 0 }.Concat(bows), PlayerPrefsX.GetIntArray("BowUnlocked"));
            Assert.Equal((heal + 4, shield + 7, 285), (PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), Gold));
            Assert.False(UIManager.instance.watchAdsBonusPanel.activeSelf);
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedWatchAdsBonusMainPanel"));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void RewardShownTwiceKeepsOneBowInItsHolder()
        {
            using var game = GameRun.Fresh();
            game.Do("wait 1", "tap UIManager.PressedWatchAdsBonusBtn");
            // The trade of the list's reward wheel grants the next tier while this one is still shown.
            UIManager.instance.GetVideoRewardWatchAdsBonusPanel(false);
            game.Do("wait 1");
            Assert.Equal(1, UIManager.instance.bowParentGetVideoRewardPanel.childCount);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void RecompenseComesOnceAboveLevelOne()
        {
            using var game = GameRun.Fresh();
            game.Do("wait 1", "tap UIManager.PressedBackWatchAdsBonusPanel");
            Assert.False(UIManager.instance.recompensePanel.activeSelf);

            PlayerPrefs.SetInt("IsReceiveRecompense", 0);
            PlayerPrefs.SetInt("Level", 2);
            game.Restart();
            int heal = PlayerPrefs.GetInt("Heal"), shield = PlayerPrefs.GetInt("Shield");
            Assert.Contains("[recompensePanel]", game.Do("wait 1", "show"));
            game.Do("tap UIManager.PressedOkRecompensePanel", "wait 1");
            Assert.Equal((heal + 2, shield + 2, 500), (PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), Gold));

            game.Restart();
            Assert.DoesNotContain("[recompensePanel]", game.Do("wait 1", "show"));
        }

        [Fact]
        public void RateNowSavesIsRate()
        {
            using var game = GameRun.Fresh();
            game.Do("wait 1", "tap UIManager.PressedRateNowRatePanel");
            Assert.Equal(1, PlayerPrefs.GetInt("IsRate"));
        }
    }
}
