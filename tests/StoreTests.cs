/*
 * Drives the bow, outfit and coin stores, upgrades, VIP and packs, the watch-ads ladder,
 * recompense and the ladder's limits, checking gold, saved unlocks and printed labels. Saved
 * builds most starting states: it reaches home once, writes gold and any extra saves, then
 * restarts on the same prefs file so that the game reads them on its next start. The worked gold
 * sums follow one pattern throughout: a spin costs its page price, a store video pays 70, and
 * outfit upgrades cost 100, 200, 400 and 800 for successive levels.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Bow, outfit and coin stores, upgrades, VIP, packs, the watch-ads ladder, recompense and rate.</summary>
    public class StoreTests
    {
        /// <summary>
        /// Slot paths are these prefixes plus a page and slot name, as in page0/bowUI3.
        /// </summary>
        const string Bows = "Canvas/bowStorePanel/contentBowStorePanel/", Outfits = "Canvas/outfitPanel/contentOutfitPanel/";
        /// <summary>
        /// Gold is stored through ObscuredPrefs, so it is read there rather than with PlayerPrefs.
        /// </summary>
        static int Gold => ObscuredPrefs.GetInt("Gold");
        static UIManager UI => UIManager.instance;
        static string Pick(string slot) => "point " + slot + "/HetTenDep";
        /// <summary>
        /// A horizontal drag at y 400 from one x to another, aimed at the slot's child, scrolls the
        /// store's pages.
        /// </summary>
        static string Drag(string slot, int from, int to) => $"drag {from} 400 {to} 400 {slot}/HetTenDep";

        /// <summary>A second start of the same day with this gold and these saves.</summary>
        static GameRun Saved(int gold, System.Action save = null)
        {
            // Home clears consent and the ladder first. The gold and saves written after it only
            // take effect because Restart saves them and the game reads them on its next start.
            var game = GameRun.Home();
            ObscuredPrefs.SetInt("Gold", gold);
            save?.Invoke();
            game.Restart();
            // The one-second wait lets the second start finish loading before the test taps
            // anything.
            game.Do("wait 1");
            return game;
        }

        [Fact]
        public void BowStorePicksSnapsSpinsForABowAndPaysTheVideo()
        {
            using var game = Saved(600);
            // Picking bowUI3 shows damage 1.3 and fills the damage bar to 1/25, compared to three
            // decimals.
            string screen = game.Do("tap UIManager.PressedBowStoreBtnMainPanel", Pick(Bows + "page0/bowUI3"), "show");
            Assert.Contains("infoDamageBowStorePanel: 1.3", screen);
            Assert.Equal(1f / 25, UI.progressDmgBowStore.fillAmount, 3);
            Assert.False(UI.infoObjBowStorePanel.activeSelf);
            // After bowUI0 is picked, pointing at the info object opens the character info.
            game.Do(Pick(Bows + "page0/bowUI0"), "point Canvas/bowStorePanel/infoObjBowStorePanel");
            Assert.True(UI.infoCharBowStorePanel.activeSelf);
            // Each drag scrolls the store, and the unlock price follows the page left in view:
            // 1000 after the leftward drag and 500 after dragging the other way from page1.
            Assert.Contains("valueUnlock: 1000", game.Do(Drag(Bows + "page0/bowUI3", 900, 600), "wait 1", "show"));
            Assert.Contains("valueUnlock: 500", game.Do(Drag(Bows + "page1/bowUI8", 300, 600), "wait 1", "show"));

            // The spin costs 500 of the 600 gold. The bow won is added after the starting bow 0,
            // and its popup names it with a 1-based number, so index 3 reads "Bow 4".
            screen = game.Do("tap SuperScrollUI.PressedUnlockBowBtn", "wait 5", "show");
            int won = PlayerPrefsX.GetIntArray("BowUnlocked")[1];
            Assert.Contains("nameNewWeapon: Bow " + (won + 1), screen);
            Assert.InRange(won, 0, 5);
            // Equipping sets CurBow to the bow won. The video then pays 70, so gold ends at 600 −
            // 500 + 70 = 170, and a second video is refused.
            game.Do("tap UIManager.PressedEquipGetNewWeaponPanel", "tap UIManager.PressedWatchVideoBowStorePanel", "wait 2");
            Assert.Equal((won, 170), (PlayerPrefs.GetInt("CurBow"), Gold));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedWatchVideoBowStorePanel"));
        }

        [Fact]
        public void ASpinCutShortByClosingTheStoreEndsOnReopening()
        {
            using var game = Saved(500);
            // The spin is cut off by closing the store after 3 s and still finishes on reopening.
            // Gold goes from 500 to 0, and exactly one bow is added.
            string screen = game.Do("tap UIManager.PressedBowStoreBtnMainPanel", "tap SuperScrollUI.PressedUnlockBowBtn", "wait 3",
                "tap UIManager.PressedBackBtnBowStorePanel", "tap UIManager.PressedBowStoreBtnMainPanel", "wait 5", "show");
            Assert.Contains("nameNewWeapon: Bow", screen);
            Assert.Equal((0, 2), (Gold, PlayerPrefsX.GetIntArray("BowUnlocked").Length));
        }

        [Fact]
        public void SpinNeedsThePagePriceInGold()
        {
            using var game = Saved(499);
            // At 499, one short of the page price, the spin is refused: no gold is spent and no
            // bow is added.
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedBowStoreBtnMainPanel", "tap SuperScrollUI.PressedUnlockBowBtn", "wait 5"));
            Assert.Equal((499, 1), (Gold, PlayerPrefsX.GetIntArray("BowUnlocked").Length));
        }

        [Fact]
        public void BowUpgradeWaitsForItsPiecesAndStopsAtLevelSix()
        {
            // Three entries of bow 0 show as 2 of the 3 pieces the first upgrade needs, so the
            // upgrade tap is refused.
            using var game = Saved(0, () => PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, 0, 0 }));
            Assert.Contains("pieceBowBowStore: 2/3", game.Do("tap UIManager.PressedBowStoreBtnMainPanel", "show"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgraBowBowStore"));

            // With four entries, the upgrade goes through: BowLevel[0] becomes 1, the popup reads
            // "Bow 1 +1" and the piece label reads 3/6.
            PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, 0, 0, 0 });
            game.Restart();
            string screen = game.Do("wait 1", "tap UIManager.PressedBowStoreBtnMainPanel", "tap UIManager.PressedUpgraBowBowStore", "show");
            Assert.Contains("nameUpgradePanel: Bow 1 +1", screen);
            Assert.Contains("pieceBowBowStore: 3/6", screen);
            Assert.Equal(1, PlayerPrefsX.GetIntArray("BowLevel")[0]);
            // SetDeactivePanel closes the upgrade popup.
            Assert.DoesNotContain("[upgradeBowPanel]", game.Do("tap UIEffect.SetDeactivePanel", "show"));

            // At level 6, even 39 extra pieces show the placeholder label in place of a count, and
            // the upgrade is refused.
            PlayerPrefsX.SetIntArray("BowLevel", new[] { 6 });
            PlayerPrefsX.SetIntArray("BowUnlocked", Enumerable.Repeat(0, 40).ToArray());
            game.Restart();
            Assert.Contains("pieceBowBowStore: 马上到来", game.Do("wait 1", "tap UIManager.PressedBowStoreBtnMainPanel", "show"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgraBowBowStore"));
        }

        [Fact]
        public void OutfitMissionsUnlockOneByOneAndAPickEquipsOrShowsTheMission()
        {
            // Just enough for the first six missions: 10 kills, 5 headshots, 50 arrows, 2 days, 3 bosses, 1000 gold.
            using var game = Saved(0, () =>
            {
                foreach (var (key, value) in new[] { ("EnemyCount", 10), ("HeadshotCount", 5), ("ArrowShootedCount", 50), ("Day", 2), ("Level", 4), ("MaxGold", 1000) })
                    PlayerPrefs.SetInt(key, value);
            });
            // The mission unlocks come as popups one at a time, in order 1 to 6; the first five
            // are declined and the sixth is equipped.
            for (int id = 1; id <= 6; id++)
                Assert.Contains("nameNewWeapon: Outfit " + id, game.Do("show", "tap UIManager.Pressed" + (id < 6 ? "NoThank" : "Equip") + "GetNewWeaponPanel"));
            // OutfitUnlocked holds the numbers shown in the popups, while CurOutfit is saved as
            // that number minus one: equipping Outfit 6 saves 5.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, PlayerPrefsX.GetIntArray("OutfitUnlocked"));
            Assert.Equal(5, PlayerPrefs.GetInt("CurOutfit"));

            // Picking an unlocked slot equips it, and outfitUI2 saves CurOutfit 2.
            game.Do("tap UIManager.PressedOutFitBtnMainPanel", Pick(Outfits + "page0/outfitUI2"));
            Assert.Equal(2, PlayerPrefs.GetInt("CurOutfit"));
            // Picking a locked slot only shows its mission, a kill count with progress 10/50 taken
            // from the saved EnemyCount of 10, and leaves CurOutfit at 2.
            string screen = game.Do(Pick(Outfits + "page1/outfitUI6"), "show");
            Assert.Contains("missionInfoCharOutfitPanel: 杀掉50 敌人", screen);
            Assert.Contains("progressTxtInfoOutfitPanel: 10/50", screen);
            Assert.Equal(2, PlayerPrefs.GetInt("CurOutfit"));
        }

        [Fact]
        public void OutfitUpgradeCostsDoubleEachLevelAndThePagePriceBuysARandomOutfit()
        {
            using var game = Saved(2200, () => { PlayerPrefsX.SetIntArray("OutfitUnlocked", new[] { 1 }); PlayerPrefs.SetInt("CurOutfit", 0); });
            // Two upgrades cost 100 and then 200, so 2200 − 300 = 1900, and the outfit reaches
            // level 2.
            game.Do("tap UIManager.PressedOutFitBtnMainPanel", "tap UIManager.PressedUpgradeOutfitStore", "tap UIManager.PressedUpgradeOutfitStore");
            Assert.Equal((1900, 2), (Gold, PlayerPrefsX.GetIntArray("OutfitLevel")[0]));

            // Two drags bring the page whose price is 1500 into view. The spin leaves 1900 − 1500
            // = 400 gold and adds one outfit numbered 13 to 18.
            string screen = game.Do(Drag(Outfits + "page0/outfitUI1", 900, 600), "wait 1", Drag(Outfits + "page1/outfitUI7", 900, 600), "wait 1",
                "tap SuperScrollUI.PressedUnlockBowBtn", "wait 5", "show");
            int won = PlayerPrefsX.GetIntArray("OutfitUnlocked")[1];
            Assert.Contains("nameNewWeapon: Outfit " + won, screen);
            Assert.Equal((true, 400), (won >= 13 && won <= 18, Gold));

            // The video pays 70, making 470, and the next upgrade costs 400, leaving 70. The
            // following level asks 800, which 70 gold can't cover.
            screen = game.Do("tap UIManager.PressedNoThankGetNewWeaponPanel", "tap UIManager.PressedWatchVideooutfitPanel", "wait 2",
                "tap UIManager.PressedUpgradeOutfitStore", "show");
            Assert.Equal(70, Gold);
            Assert.Contains("goldEnoughUpgradeOutfitStore: 800", screen);
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgradeOutfitStore"));

            // At level 6, even 100000 gold can't buy an upgrade; the placeholder label shows in
            // place of the price.
            PlayerPrefsX.SetIntArray("OutfitLevel", new[] { 6 });
            ObscuredPrefs.SetInt("Gold", 100000);
            game.Restart();
            Assert.Contains("goldEnoughUpgradeOutfitStore: 马上到来", game.Do("wait 1", "tap UIManager.PressedOutFitBtnMainPanel", "show"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedUpgradeOutfitStore"));
        }

        [Fact]
        public void CoinStoreVideosGiveHealShieldAndGold()
        {
            using var game = Saved(0);
            int heal = PlayerPrefs.GetInt("Heal"), shield = PlayerPrefs.GetInt("Shield");
            // Two item videos add 5 heal and 5 shield. Coin videos 2 and 4 together pay 1000 gold,
            // and the last tab pressed leaves the coin list showing.
            game.Do("tap UIManager.PressedCoinStoreMainPanel", "tap UIManager.PressedItemTabCoinStore", "tap UIManager.PressedBuyItemCoinStore 0",
                "tap UIManager.PressedBuyItemCoinStore 1", "tap UIManager.PressedCoinTabCoinStore", "tap UIManager.PressedBuyCoinCoinStore 2",
                "tap UIManager.PressedBuyCoinCoinStore 4", "wait 1");
            Assert.Equal((heal + 5, shield + 5, 1000), (PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), Gold));
            Assert.True(UI.scrollCoinCoinStore.activeSelf && !UI.scrollItemCoinStore.activeSelf);
        }

        [Fact]
        public void VipCarouselMovesBothWaysAndUnpaidBillingGrantsNothing()
        {
            using var game = Saved(0);
            // About 3.6 s after the panel opens, the carousel rests on benefit 1, with its content
            // at x −581 and the daily gift info shown in place of the armor info.
            Assert.Contains("pricePackTxt: $4.99", game.Do("tap UIManager.PressedVipAccessBtnMainPanel", "wait 3.6", "show"));
            Assert.Equal((1, -581f), (UI.curBenefitVipAccess, UI.contentVipAccess.anchoredPosition.x));
            Assert.True(UI.infoDailyGift.activeSelf && !UI.infoArmor.activeSelf);

            // With no paid answer from billing, the buy tap grants nothing: VIP stays 0, CurOutfit
            // stays −1 and only bow 0 is unlocked.
            game.Do("tap UIManager.PressedGetVipAccessPanel");
            Assert.Equal((0, -1, 1), (PlayerPrefs.GetInt("IsVipAccess"), PlayerPrefs.GetInt("CurOutfit"), PlayerPrefsX.GetIntArray("BowUnlocked").Length));
            game.Do("tap UIManager.PressedBackBtnVipAccesPanel");
            Assert.False(UI.vipAccessPanel.activeSelf);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void BillingsAnswerForTheAskedSkuGrantsTheVipPackAndItsBow()
        {
            using var game = Saved(0);
            // Setting the bridge's test answer to the VIP pack's SKU makes the buy tap come back
            // paid.
            LormeTix.Bridge.BridgeController.paidAnswerForTests = "expert_package_499";
            game.Do("tap UIManager.PressedVipAccessBtnMainPanel", "tap UIManager.PressedGetVipAccessPanel", "wait 1");
            // A paid VIP saves IsVipAccess 1, equips CurOutfit 18, adds bow 30 and closes the
            // panel.
            Assert.Equal((1, 18), (PlayerPrefs.GetInt("IsVipAccess"), PlayerPrefs.GetInt("CurOutfit")));
            Assert.Contains(30, PlayerPrefsX.GetIntArray("BowUnlocked"));
            Assert.False(UI.vipAccessPanel.activeSelf);
        }

        [Fact]
        public void HolidayPackUnpaidGrantsNothingAndTheStarterPackVideoGrantsOnce()
        {
            using var game = Saved(0);
            int heal = PlayerPrefs.GetInt("Heal");
            // An unpaid holiday pack changes none of the flag, heal, gold or bows.
            game.Do("tap UIManager.PressedNoelPackBtnMainPanel", "tap UIManager.PressedBuyNowNoelPackPanel", "tap UIManager.PressedBackBenNoelPackPanel");
            Assert.Equal((0, heal, 0, 1), (PlayerPrefs.GetInt("IsNoelPack"), PlayerPrefs.GetInt("Heal"), Gold, PlayerPrefsX.GetIntArray("BowUnlocked").Length));

            // The starter pack's video grants it once: the flag is set, heal rises by 10, gold
            // becomes 1000 and bow 31 is added.
            string screen = game.Do("tap UIManager.OnStartStarterPackPanel", "tap UIManager.PressedBuyNowStarterPackPanel", "wait 1", "show");
            Assert.Contains("nameNewWeapon: Starter Bow", screen);
            Assert.Equal((1, heal + 10, 1000), (PlayerPrefs.GetInt("IsStarterPack"), PlayerPrefs.GetInt("Heal"), Gold));
            Assert.Equal(new[] { 0, 31 }, PlayerPrefsX.GetIntArray("BowUnlocked"));
            // Equipping sets CurBow to 31. Reopening the pack and buying again are both refused.
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedEquipGetNewWeaponPanel", "tap UIManager.OnStartStarterPackPanel"));
            Assert.Equal(31, PlayerPrefs.GetInt("CurBow"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedBuyNowStarterPackPanel"));

            // After a restart, the pack still can't be opened, and bow 31's slot has no mask, so
            // it shows as owned.
            game.Restart();
            Assert.Contains("can't tap", game.Do("wait 1", "tap UIManager.OnStartStarterPackPanel"));
            Assert.False(UI.bowUI[31].mask.activeSelf);
        }

        [Fact]
        public void WatchAdsLadderGrantsFiveTiersThroughItsTabsAndArrows()
        {
            using var game = GameRun.Fresh();
            int heal = PlayerPrefs.GetInt("Heal"), shield = PlayerPrefs.GetInt("Shield");
            // Fresh is used without CloseLadder, so the ladder is still open. Its first tier is
            // watched and its bow equipped, which sets CurBow to the first entry of the saved
            // ladder bow list.
            game.Do("wait 1", GameRun.Agree, "tap UIManager.PressedWatchAdsBonusBtn", "tap UIManager.PressedEquipGetVideoRewardPanel");
            int[] bows = PlayerPrefsX.GetIntArray("IDBowBonusWatAdsBonusPanel");
            Assert.Equal(bows[0], PlayerPrefs.GetInt("CurBow"));

            // Each of these two pairs of taps prints at least one refusal.
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedRightBtnWatchAdsBonusPanel", "tap UIManager.PressedWatchAdsBonusBtn"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedTabBtnWatchAdsBonusPanel 0", "tap UIManager.PressedLeftBtnWatchAdsBonusPanel"));
            // Tiers 1 to 4 are each chosen by tab, watched, and their popup declined; declining
            // still keeps the reward.
            for (int tier = 1; tier < 5; tier++)
                game.Do("tap UIManager.PressedTabBtnWatchAdsBonusPanel " + tier, "tap UIManager.PressedWatchAdsBonusBtn", "tap UIManager.PressedNoThanksGetVideoRewardPanel");
            game.Do("wait 1");
            // All ladder bows follow the starting bow 0. Five watches add 4 heal, 7 shield and 285
            // gold in total.
            Assert.Equal(new[] { 0 }.Concat(bows), PlayerPrefsX.GetIntArray("BowUnlocked"));
            Assert.Equal((5, heal + 4, shield + 7, 285), (PlayerPrefs.GetInt("CountWatchAdsBonus"), PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), Gold));
            // With all five tiers taken, the home panel's ladder button is refused.
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedWatchAdsBonusMainPanel"));
        }

        [Fact]
        public void RecompenseComesOnceAboveLevelOne()
        {
            using var game = GameRun.Home();
            // A first start at level 1 shows no recompense panel.
            Assert.False(UI.recompensePanel.activeSelf);

            // Clearing the received flag and saving level 2 makes the next start show the panel.
            PlayerPrefs.SetInt("IsReceiveRecompense", 0);
            PlayerPrefs.SetInt("Level", 2);
            game.Restart();
            int heal = PlayerPrefs.GetInt("Heal"), shield = PlayerPrefs.GetInt("Shield");
            game.Do("wait 1");
            Assert.True(UI.recompensePanel.activeSelf);
            // OK grants 2 heal, 2 shield and 500 gold. After another restart the panel stays away,
            // because the grant was saved as received.
            game.Do("tap UIManager.PressedOkRecompensePanel", "wait 1");
            Assert.Equal((heal + 2, shield + 2, 500), (PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), Gold));
            game.Restart();
            Assert.DoesNotContain("[recompensePanel]", game.Do("wait 1", "show"));
        }
    }
}
