/*
 * Checks the daily systems that hang on saved dates: the five-day login gift paid when the first
 * round ends, the daily and weekly missions whose claims add points toward a thousand-point
 * reward, and the holiday boxes with cooldowns and a cap on openings per day. A new day is made by
 * writing a past date with DaysAgo and restarting, since the game compares saved dates as it
 * starts. Amounts are read from the pay popup with Paid, and the saved gold is checked once a few
 * seconds have passed.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static Tests.Read;

namespace Tests
{
    public class DailyTests
    {
        /// <summary>
        /// Commands to open the mission panel from the main panel and to claim the login gift.
        /// </summary>
        const string Missions = "tap DailyBonusManager.PressedBtnMissionMainPanel", Gift = "tap DailyBonusManager.GetGiftDaily";

        // The saved date the code compares: days ago.
        static void DaysAgo(string key, int days = 1) => PlayerPrefs.SetString(key, DateTime.Now.Date.AddDays(-days).ToString());

        static void Restart(GameRun game)
        {
            // The same restart sequence as the campaign tests' Started, without the random seed.
            game.Restart();
            game.Do("wait 1");
            game.DeclineNewOutfits();
        }

        /// <summary>A first start, then a player past the tutorial with the bomb bow, on a new start the same day.</summary>
        static GameRun Started()
        {
            var game = GameRun.Home();
            Round.TakeBombBow(game);
            return game;
        }

        // The session's first round ends: lost to the bomb bow's shots at the player's own feet.
        static string EndFirstRound(GameRun game) => Round.Lose(game);

        [Fact]
        public void FirstRoundEndShowsTheDaysGiftAndOkPaysItThroughThePopup()
        {
            using var game = Started();
            // The gift cannot be claimed before a round has ended.
            Assert.Contains("can't tap", game.Do(Gift));
            Assert.Contains("[dailyBonusPanel]", EndFirstRound(game));
            // The first gift is day 1's, and it pays 100.
            Assert.Equal(1, PlayerPrefs.GetInt("Day"));

            Assert.Equal(100, Paid(game.Do(Gift, "show")));
            game.Do("wait 3");
            // The 100 gold is saved only within 3 s of the claim.
            Assert.Equal(100, ObscuredPrefs.GetInt("Gold"));
        }

        [Fact]
        public void TheGiftComesOnceADayTimesThePackBonusAndTheFifthIsABow()
        {
            using var game = Started();
            EndFirstRound(game);
            game.Do(Gift, "wait 3");
            Restart(game);
            // A second round end on the same day brings no panel, and Day stays 1.
            Assert.DoesNotContain("[dailyBonusPanel]", EndFirstRound(game));
            Assert.Equal(1, PlayerPrefs.GetInt("Day"));

            // Pro access plus a last open day of yesterday bring day 2's gift, which pays 300.
            PlayerPrefs.SetInt("IsProAccess", 1);
            DaysAgo("LastOpenDay");
            Restart(game);
            Assert.Contains("[dailyBonusPanel]", EndFirstRound(game));
            // Today's slot is highlighted; it and the days before it are checked.
            Assert.Equal(DailyBonusManager.instance.selectedColor, DailyBonusManager.instance.gift[1].color);
            Assert.Equal(new[] { true, true, false }, Array.ConvertAll(DailyBonusManager.instance.check[..3], c => c.gameObject.activeSelf));
            Assert.Equal(300, Paid(game.Do(Gift, "show")));

            // Day 4 saved plus yesterday makes the next gift the fifth: a bow instead of gold,
            // with an id from 1 to 5 added as the last entry of BowUnlocked.
            PlayerPrefs.SetInt("Day", 4);
            DaysAgo("LastOpenDay");
            Restart(game);
            EndFirstRound(game);
            string screen = game.Do(Gift, "show");
            Assert.Contains("[getNewWeaponPanel]", screen);
            Assert.DoesNotContain("goldAddEffectGoldGift", screen);
            Assert.InRange(PlayerPrefsX.GetIntArray("BowUnlocked")[^1], 1, 5);

            // After the fifth the panel no longer comes, and Day stays at 5.
            DaysAgo("LastOpenDay");
            Restart(game);
            Assert.DoesNotContain("[dailyBonusPanel]", EndFirstRound(game));
            Assert.Equal(5, PlayerPrefs.GetInt("Day"));
        }

        [Fact]
        public void MissionPanelShowsTodaysProgressAndADoneMissionsClaimPaysScoreAndGoldOnce()
        {
            using var game = GameRun.Home();
            // Sharing on Facebook and Instagram pays 100 gold each: today's "earn 200 gold" is done.
            game.Do("tap UIManager.PressedSettingBtnMainPanel", "tap UIManager.PressedFBBtnSettingPanel", "wait 1.5",
                "tap UIManager.PressedInsBtnSettingPanel", "wait 1.5", "tap UIManager.PressedBackBtnSettingPanel");
            string screen = game.Do(Missions, "show");
            // Unfinished missions show their progress in red, for example (1/3); done ones show it
            // in green, here (200/200).
            Assert.Contains("contentMission2: 到达第3关<color=red>(1/3)</color>", screen);
            Assert.Contains("contentMission4: 累计获得200金币<color=green>(200/200)</color>", screen);
            Assert.Contains("contentMission5: 完成第1天的全部任务<color=red>(1/5)</color>", screen);
            Assert.Contains("progressRewardTxt: 0/1000", screen);

            // An unfinished mission cannot be claimed; the finished one pays 50 once and then
            // locks.
            Assert.Contains("can't tap", game.Do("tap DailyBonusManager.PressedGetGoldMission 2"));
            Assert.Equal(50, Paid(game.Do("tap DailyBonusManager.PressedGetGoldMission 4", "show")));
            Assert.Contains("can't tap", game.Do("tap DailyBonusManager.PressedGetGoldMission 4"));
            // The claim adds 30 points toward 1000; gold is the 200 from sharing plus the 50
            // claimed.
            Assert.Contains("progressRewardTxt: 30/1000", game.Do("wait 3", "show"));
            Assert.Equal(250, ObscuredPrefs.GetInt("Gold"));
            // In a day's slot array 2 marks a claimed mission; the other slots stay 0.
            Assert.Equal(new[] { 0, 0, 0, 0, 2, 0 }, PlayerPrefsX.GetIntArray("Day1"));
        }

        [Fact]
        public void AtAThousandPointsTheWeeklyRewardIsClaimedOnce()
        {
            using var game = GameRun.Home();
            // Day 6 of the first week: days 1 to 4 all claimed, day 5 claimed but for one done mission (970 points).
            PlayerPrefs.SetInt("DayMission", 6);
            // Slot states: 2 is claimed, 1 is done but unclaimed.
            for (int day = 1; day <= 4; day++) PlayerPrefsX.SetIntArray("Day" + day, new[] { 2, 2, 2, 2, 2, 2 });
            PlayerPrefsX.SetIntArray("Day5", new[] { 2, 2, 2, 2, 1, 2 });
            Restart(game);
            Assert.Contains("progressRewardTxt: 970/1000", game.Do(Missions, "show"));
            // At 970 points the weekly reward is still locked.
            Assert.Contains("can't tap", game.Do("tap DailyBonusManager.PressedRewardButton"));

            // Tab 4 is day 5; its slot 4 text carries no progress tag. Claiming the slot pays 150
            // gold and the last 30 points.
            Assert.Contains("contentMission4: 收集4把弓\n", game.Do("tap DailyBonusManager.LoadDataMission 4", "show"));
            Assert.Equal(150, Paid(game.Do("tap DailyBonusManager.PressedGetGoldMission 4", "show")));
            Assert.Contains("progressRewardTxt: 1000/1000", game.Do("wait 3", "show"));

            // At 1000 the reward panel opens; claiming saves 16 heals, 16 shields, bow 34 as
            // current and unlocked, and IsRewarded 1.
            Assert.Contains("[GetGiftDailyMissionPanel]", game.Do("tap DailyBonusManager.PressedRewardButton", "show"));
            game.Do("tap DailyBonusManager.PressedClaimGiftDailyMission", "wait 1");
            Assert.Equal((16, 16, 34, 1), (PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), PlayerPrefs.GetInt("CurBow"), PlayerPrefs.GetInt("IsRewarded")));
            Assert.Equal(5150, ObscuredPrefs.GetInt("Gold"));
            Assert.Equal(new[] { 0, 34, 34, 34 }, PlayerPrefsX.GetIntArray("BowUnlocked"));

            // On a later start the reward stays locked, and gold is unchanged at 5150.
            Restart(game);
            game.Do(Missions);
            Assert.Contains("can't tap", game.Do("tap DailyBonusManager.PressedRewardButton"));
            Assert.Equal(5150, ObscuredPrefs.GetInt("Gold"));
        }

        [Fact]
        public void EachNewDayAdvancesTheMissionDayByOneAndResetsTheCounters()
        {
            using var game = GameRun.Home();
            // One share sets ShareGameNTime to 1, and a same-day restart keeps it and DayMission
            // 1.
            game.Do("tap UIManager.PressedSettingBtnMainPanel", "tap UIManager.PressedFBBtnSettingPanel", "wait 1.5");
            Restart(game);
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("DayMission"), PlayerPrefs.GetInt("ShareGameNTime")));

            // A last visit three days back still advances DayMission by only one, to 2, and resets
            // the share count; day 2's slot 2 is the share mission, at 0 of 1.
            DaysAgo("LastOpenDayMission", 3);
            Restart(game);
            Assert.Equal((2, 0), (PlayerPrefs.GetInt("DayMission"), PlayerPrefs.GetInt("ShareGameNTime")));
            string screen = game.Do(GameRun.CloseLadder, Missions, "show");
            Assert.Contains("contentMission2: 分享游戏1次<color=red>(0/1)</color>", screen);
            Assert.Contains("progressDay: 17%", screen);
        }

        [Fact]
        public void FromDayEightTheWeeksMissionsAreDrawnFromTheWeeklyPools()
        {
            using var game = GameRun.Home();
            PlayerPrefs.SetInt("DayMission", 7);
            PlayerPrefs.SetInt("IsRewarded", 1);
            PlayerPrefsX.SetIntArray("Day3", new[] { 2, 2, 2, 2, 2, 2 });
            DaysAgo("LastOpenDayMission");
            // Day 7 seen yesterday rolls to day 8, which starts a fresh week: IsRewarded clears
            // and day arrays empty to six zeros.
            Restart(game);
            Assert.Equal((8, 0), (PlayerPrefs.GetInt("DayMission"), PlayerPrefs.GetInt("IsRewarded")));
            Assert.Equal(new int[6], PlayerPrefsX.GetIntArray("Day3"));
            // Each day's bow to unlock is drawn from the bow group its slot-1 mission names.
            int[] bows = PlayerPrefsX.GetIntArray("CountMission");
            for (int day = 1; day <= 7; day++)
            {
                int group = PlayerPrefsX.GetIntArray("Day" + day + "Week")[1];
                // For example group 2 allows bows 12 to 17, while group 0 allows 1 to 5, since
                // Math.Max leaves bow 0 out.
                Assert.InRange(bows[day - 1], Math.Max(1, 6 * group), 6 * group + 5);
            }

            string screen = game.Do(GameRun.CloseLadder, Missions, "show");
            // Tab 0 shows the new week's day 1, and tab 2 shows its day 3.
            Assert.Matches(@"contentMission0: 通过\d个关卡<color=red>\(0/\d\)</color>", screen);
            Assert.Matches(@"contentMission1: 解锁 .+ bow<color=red>\(0/1\)</color>", screen);
            Assert.Contains("contentMission5: 完成全部任务：天 1<color=red>(0/5)</color>", screen);
            Assert.Contains("progressRewardTxt: 0/1000", screen);
            Assert.Matches(@"contentMission5: 完成全部任务：天 3\n", game.Do("tap DailyBonusManager.LoadDataMission 2", "show"));

            // A save past day 8 with no week drawn goes back to day 8 and draws one.
            PlayerPrefs.SetInt("DayMission", 12);
            PlayerPrefs.SetString("Day1Week", "");
            Restart(game);
            Assert.Equal(8, PlayerPrefs.GetInt("DayMission"));
            // The redrawn week saves six entries for day 1, one per mission slot.
            Assert.Equal(6, PlayerPrefsX.GetIntArray("Day1Week").Length);
        }

        [Fact]
        public void InTheWeeklyCyclesAClaimOnAnotherDaysTabPaysThatDaysMission()
        {
            using var game = GameRun.Home();
            PlayerPrefs.SetInt("DayMission", 7);
            DaysAgo("LastOpenDayMission");
            // Passing day 7 a day later draws the week at day 8.
            Restart(game);
            // Day 8 drew the week; its slot 2 (a win at full health) is worth 100 gold and 40 points on day 1, 300 and 60 on day 2.
            int[] day1 = PlayerPrefsX.GetIntArray("Day1Week"), day2 = PlayerPrefsX.GetIntArray("Day2Week");
            (day1[2], day2[2]) = (0, 2);
            // The edited picks for slot 2 are saved before the next start; Day1 {0,0,1,...} marks
            // day 1's slot 2 done but unclaimed.
            PlayerPrefsX.SetIntArray("Day1Week", day1);
            PlayerPrefsX.SetIntArray("Day2Week", day2);
            PlayerPrefsX.SetIntArray("Day1", new[] { 0, 0, 1, 0, 0, 0 });
            // One more day passes, so today is the week's second day while the claim is made on
            // day 1's tab.
            DaysAgo("LastOpenDayMission");
            Restart(game);

            Assert.Contains("contentGoldMission2: 100\n", game.Do(GameRun.CloseLadder, Missions, "tap DailyBonusManager.LoadDataMission 0", "show"));
            // The claim pays day 1's 100 gold and 40 points, not today's 300 and 60.
            Assert.Equal(100, Paid(game.Do("tap DailyBonusManager.PressedGetGoldMission 2", "show")));
            Assert.Contains("progressRewardTxt: 40/1000", game.Do("wait 3", "show"));
            Assert.Equal(100, ObscuredPrefs.GetInt("Gold"));
        }

        [Fact]
        public void ADaySavedInOneCultureIsTheSameDayInAnother()
        {
            using var game = GameRun.Home();
            // Box 1 is marked as opened once today, so a wrong new-day reset would show as a count
            // of 0.
            PlayerPrefs.SetInt("CountGiftNoel1", 1);
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // The device turns to Thai, with its Buddhist calendar, before a start later that day.
                CultureInfo.CurrentCulture = new CultureInfo("th-TH");
                // Dates saved under the previous culture are read under th-TH; neither DayMission
                // nor the box count resets, and no error is logged.
                Restart(game);
            }
            finally
            {
                // Restored in finally so the Thai culture cannot leak into later tests on the same
                // thread.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Empty(PlayerLoop.errors);
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("DayMission"), PlayerPrefs.GetInt("CountGiftNoel1")));
        }

        [Fact]
        public void HolidayBoxesCountDownAndAnOpenBoxPaysItsRollThroughThePopup()
        {
            using var game = GameRun.Home();
            string screen = game.Do("show");
            // A fresh start shows 00 58, 02 58 and 04 58 on the three boxes, minutes and seconds
            // apart, and box 1's shown roll is between 35 and 49.
            Assert.Contains("timeGiftTxt1: 00 58", screen);
            Assert.Contains("timeGiftTxt2: 02 58", screen);
            Assert.Contains("timeGiftTxt3: 04 58", screen);
            int shown = int.Parse(Regex.Match(screen, @"giftTxt1: \+(\d+)").Groups[1].Value);
            Assert.InRange(shown, 35, 49);
            // Box 1 is locked while its cooldown runs.
            Assert.Contains("can't tap", game.Do("tap NoelManager.PressedGiftBtnNoel 1"));

            // The cooldowns, 1, 3 and 5 minutes, count game seconds.
            screen = game.Do("wait 49", "show");
            // 49 s later each timer has dropped by 49: 58 to 09.
            Assert.Contains("timeGiftTxt1: 00 09", screen);
            Assert.Contains("timeGiftTxt2: 02 09", screen);
            Assert.Contains("timeGiftTxt3: 04 09", screen);
            // Ten more seconds bring box 1 to 00 00, while box 2 is still locked.
            Assert.Contains("timeGiftTxt1: 00 00", game.Do("wait 10", "show"));
            Assert.Contains("can't tap", game.Do("tap NoelManager.PressedGiftBtnNoel 2"));
            // Opening pays the shown roll, restarts the timer at 00 59 and shows a new roll, the
            // one saved as GiftNoel1.
            screen = game.Do("tap NoelManager.PressedGiftBtnNoel 1", "show");
            Assert.Equal(shown, Paid(screen));
            Assert.Contains("timeGiftTxt1: 00 59", screen);
            Assert.Contains("giftTxt1: +" + PlayerPrefs.GetInt("GiftNoel1"), screen);
            game.Do("wait 1.5");
            Assert.Equal(shown, ObscuredPrefs.GetInt("Gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("CountGiftNoel1"));
        }

        [Fact]
        public void TheFifthOpeningLocksABoxUntilANewDay()
        {
            using var game = GameRun.Home();
            // Box 3 was opened four times today and its cooldown has run out.
            PlayerPrefs.SetInt("CountGiftNoel3", 4);
            PlayerPrefs.SetFloat("TimeGift3", 300f);
            Restart(game);
            // The fifth opening sets the count to 5 and hides box 3's roll text, while box 2 stays
            // shown.
            game.Do("tap NoelManager.PressedGiftBtnNoel 3");
            Assert.Equal(5, PlayerPrefs.GetInt("CountGiftNoel3"));
            string screen = game.Do("show");
            Assert.DoesNotContain("giftTxt3", screen);
            Assert.Contains("timeGiftTxt2", screen);

            // Even with its timer run out again, box 3 stays locked on a same-day start.
            PlayerPrefs.SetFloat("TimeGift3", 300f);
            Restart(game);
            Assert.Contains("can't tap", game.Do("tap NoelManager.PressedGiftBtnNoel 3"));

            // A new holiday day resets the count to 0 and the timer to 00 00, so box 3 opens again
            // and counts 1.
            DaysAgo("LastOpenDayNoel");
            Restart(game);
            Assert.Equal(0, PlayerPrefs.GetInt("CountGiftNoel3"));
            Assert.Contains("timeGiftTxt3: 00 00", game.Do("show"));
            game.Do("tap NoelManager.PressedGiftBtnNoel 3");
            Assert.Equal(1, PlayerPrefs.GetInt("CountGiftNoel3"));
        }
    }
}
