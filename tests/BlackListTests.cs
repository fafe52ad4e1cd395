using System;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BlackListTests
    {
        /// <summary>
        /// Tap commands that name UIManager handlers.
        /// </summary>
        const string List = "tap UIManager.PressedBlackListBtnMainPanel", Claim = "tap UIManager.PressedClaimBtnCompleteBlackList",
            Refresh = "tap UIManager.PressedRefreshBtnCompleteBlackListPanel";
        /// <summary>
        /// The wheel's four gold slots, indexed as the wheel indexes them. An index of 4 or more is
        /// a bow slot.
        /// </summary>
        static readonly int[] baseGold = { 50, 100, 150, 200 };

        /// <summary>A player past the tutorial, on a new start at the given level, with no login gift due.</summary>
        static GameRun Started(int level, int watchedBonus = 0, int day = 0)
        {
            var game = GameRun.Home();
            // The prefs are set before Restart so that the new start reads them.
            PlayerPrefs.SetInt("IsPlayTutorial", 1);
            PlayerPrefs.SetInt("IsFirstGetGift", 1);
            PlayerPrefs.SetInt("Day", day);
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("CountWatchAdsBonus", watchedBonus);
            game.Restart();
            game.Do("wait 1");
            game.DeclineNewOutfits();
            // Seeded after the start, so everything drawn from then on repeats from one run of the
            // test to the next.
            UnityEngine.Random.InitState(level);
            return game;
        }

        /// <summary>A round of the run's last level, won; the wheel's buttons have grown.</summary>
        static string WinLastLevel(GameRun game)
        {
            Round.Win(game);
            return game.Do("wait 2", "show");
        }

        static int[] Saved(string key) => PlayerPrefsX.GetIntArray(key);

        /// <summary>
        /// -1 while no slot is lit.
        /// </summary>
        static int Lit() => Array.FindIndex(UIManager.instance.gift, g => g.gameObject.activeSelf);

        static int[] Gold(string screen)
        {
            var gold = new int[4];
            // If a slot is missing from the screen, Groups[1] is empty and int.Parse throws, which
            // fails the test.
            for (int i = 0; i < 4; i++) gold[i] = int.Parse(Regex.Match(screen, "goldBonusTxt" + i + @": (\d+)").Groups[1].Value);
            return gold;
        }

        /// <summary>Each gold slot shown is from low to high times its base, high excluded.</summary>
        static void GoldTimes(string screen, int low, int high)
        {
            // The upper bound excludes high: slot 1 (base 100) with 2 and 4 must lie in 200..399.
            for (int i = 0; i < 4; i++) Assert.InRange(Gold(screen)[i], baseGold[i] * low, baseGold[i] * high - 1);
        }

        [Fact]
        public void TheRunsBossesAreListedWithTheDefeatedStampedAndEachLevelFightsTheNextOne()
        {
            using var game = GameRun.Home();
            // A fresh home gets the run of levels 1 to 3, with bosses 0, 1 and 2.
            Assert.Equal((1, 3), (PlayerPrefs.GetInt("StartLv"), PlayerPrefs.GetInt("EndLv")));
            Assert.Equal(new[] { 0, 1, 2 }, Saved("BowBoss"));
            Assert.Equal(new[] { 0, 1, 2 }, Saved("OutfitBoss"));
            string screen = game.Do(List, "wait 2", "show");
            Assert.Matches(@"\[blackListPanel\]\s+name: Outfit 1\s+name: Outfit 2\s+name: Outfit 3", screen);
            Assert.DoesNotContain("DEFEATED", screen);
            Assert.Contains("[mainPanel]", game.Do("tap UIManager.PressedBackBtnBlackListPanel", "show"));

            // A saved level of 2 means level 1's boss is beaten: one stamp, and one of three
            // bosses shows as 33%.
            PlayerPrefs.SetInt("Level", 2);
            PlayerPrefs.SetInt("IsPlayTutorial", 1);
            game.Restart();
            screen = game.Do("wait 1", List, "wait 2", "show");
            Assert.Matches(@"stamp: DEFEATED\s+name: Outfit 1\s+name: Outfit 2\s+name: Outfit 3", screen);
            Assert.Contains("progressBlackListMainPanel: 33%", screen);
            // Level 2's boss, when it comes, is the run's second: bow 1 and outfit 1 (named "Outfit 2").
            game.Do("tap UIManager.PressedBackBtnBlackListPanel", Round.Play, "wait 0.3");
            BossController boss = Round.ToTheBoss(game);
            Assert.Equal("Bow 1(Clone)", boss.bow.name);
            Assert.Equal("Outfit 1(Clone)", boss.GetComponentInChildren<OufitController>().name);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void WinningTheRunsLastLevelOpensTheWheelWhoseSlotIsPaidOrTradedAndDrawsTheNextRun()
        {
            using var game = Started(level: 3);
            string screen = WinLastLevel(game);
            Assert.Equal(3, Regex.Matches(screen, "stamp: DEFEATED").Count);
            Assert.Equal(baseGold, Gold(screen));
            Assert.Equal(1, UIManager.instance.bowCompleteBlackList.transform.childCount);
            // The next run starts at the level after the won level 3 and again has three bosses.
            Assert.Equal((4, 6), (PlayerPrefs.GetInt("StartLv"), PlayerPrefs.GetInt("EndLv")));
            Assert.Equal(new[] { 3, 4, 5 }, Saved("OutfitBoss"));

            // Read before the claim so the payout can be measured.
            int gold = ObscuredPrefs.GetInt("Gold"), bows = Saved("BowUnlocked").Length;
            // The wait lets the spin stop; until then nothing is lit.
            game.Do(Claim, "wait 5.5");
            int first = Lit();
            // A claimed wheel refuses a second claim.
            Assert.Contains("can't tap", game.Do(Claim));
            Assert.Equal(first < 4, UIManager.instance.coinFromTrade.activeInHierarchy);
            screen = game.Do("tap UIManager.PressedNoTrade", "wait 1.5", "show");
            Assert.Contains("claimed" + first + ": claimed", screen);
            // A gold slot pays its base. A bow slot unlocks one more bow instead.
            if (first < 4) Assert.Equal(gold + baseGold[first], ObscuredPrefs.GetInt("Gold"));
            else Assert.Equal(bows + 1, Saved("BowUnlocked").Length);

            // Spin again, for a video: never the slot already claimed; yes trades it for the ladder's first bow.
            int ladderBow = Saved("IDBowBonusWatAdsBonusPanel")[0];
            game.Do("tap UIManager.PressedSpinAgainCompleteBlackListPanel", "wait 5.5");
            Assert.NotEqual(first, Lit());
            screen = game.Do("tap UIManager.PressedYesTrade", "show");
            Assert.Contains("[getVideoRewardPanel]", screen);
            Assert.Equal(ladderBow, Saved("BowUnlocked")[^1]);
            // Trading for the video counts one watched bonus. A second spin-again is then refused.
            Assert.Equal(1, PlayerPrefs.GetInt("CountWatchAdsBonus"));
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedSpinAgainCompleteBlackListPanel"));

            // Leaving both panels closes the wheel.
            Assert.DoesNotContain("[completeBlackListPanel]", game.Do("tap UIManager.PressedNoThanksGetVideoRewardPanel", "tap UIManager.PressedBackBtnCompleteBlackListPanel", "show"));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AfterTheFifthLoginGiftTheStartsFirstRoundWonOnTheRunsLastLevelOpensTheWheel()
        {
            using var game = Started(level: 3, day: 5);
            Assert.Contains("[completeBlackListPanel]", WinLastLevel(game));
            Assert.Equal((4, 6), (PlayerPrefs.GetInt("StartLv"), PlayerPrefs.GetInt("EndLv")));
            Assert.Empty(PlayerLoop.errors);
        }

        [Theory]
        [InlineData(9, new[] { 8, 9, 0 }, new[] { 8, 9, 10 })]
        [InlineData(10, new[] { 9, 0, 1, 2 }, new[] { 9, 10, 11, 12 })]
        [InlineData(21, new[] { 10, 11, 12, 13 }, new[] { 2, 3, 4, 5 })]
        [InlineData(22, new[] { 11, 12, 13, 14, 10 }, new[] { 3, 4, 5, 6, 7 })]
        [InlineData(40, new[] { 24, 15, 16, 17, 18 }, new[] { 3, 4, 5, 6, 7 })]
        public void ARunHasThreeFourOrFiveBossesByLevelWithBowsFromTheLevelsPool(int level, int[] bows, int[] outfits)
        {
            // A start past the saved run's end draws the next one from the level reached.
            using var game = Started(level);
            // The run spans level to level + bosses - 1: with five bosses from level 22, that is
            // levels 22 to 26.
            Assert.Equal((level, level + bows.Length - 1), (PlayerPrefs.GetInt("StartLv"), PlayerPrefs.GetInt("EndLv")));
            Assert.Equal(bows, Saved("BowBoss"));
            Assert.Equal(outfits, Saved("OutfitBoss"));
        }

        [Fact]
        public void RefreshIsFreeOnceThenAVideoRaisingTheGoldTwoToFourTimesThenFourToEightWithANewBow()
        {
            using var game = Started(level: 3);
            WinLastLevel(game);
            GameObject bow = UIManager.instance.bowCompleteBlackList.transform.GetChild(0).gameObject;
            string screen = game.Do(Refresh, "show");
            // The first refresh uses up the free one, and the button turns to a video.
            Assert.Equal(1, PlayerPrefs.GetInt("IsFreeRefresh"));
            Assert.Contains("watchAdsRefreshCompleteBlackList: video", screen);
            Assert.DoesNotContain("freeRefresh", screen);
            GoldTimes(screen, 2, 4);
            // Compared with ==, because a destroyed object equals null only through Unity's
            // operator, not as a reference.
            Assert.True(bow == null);
            // The refreshed bow is one of BowUI 1 to 11.
            Assert.Matches(@"^BowUI ([1-9]|1[01])\(Clone\)$", UIManager.instance.bowCompleteBlackList.transform.GetChild(0).name);

            // The first three refreshes keep the gold at two to four times its base; the fourth
            // lifts it to four to eight times.
            GoldTimes(game.Do(Refresh, Refresh, "show"), 2, 4);
            GoldTimes(game.Do(Refresh, "show"), 4, 8);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void OnceTheLadderIsUsedUpTheTradeOffersDoubleGoldOrFiveHundredForTheBow()
        {
            // Five watched bonuses leave the ladder used up, so the trade offers coins.
            using var game = Started(level: 3, watchedBonus: 5);
            WinLastLevel(game);
            int gold = ObscuredPrefs.GetInt("Gold");
            game.Do(Claim, "wait 5.5");
            int slot = Lit();
            Assert.True(UIManager.instance.coinToTrade.activeInHierarchy);
            game.Do("tap UIManager.PressedYesTrade", "wait 1.5");
            // A gold slot pays double, for example slot 2 pays 300; a bow slot pays 500.
            Assert.Equal(gold + (slot < 4 ? 2 * baseGold[slot] : 500), ObscuredPrefs.GetInt("Gold"));
            Assert.Empty(PlayerLoop.errors);
        }
    }
}
