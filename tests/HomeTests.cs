/*
 * Checks the home screen after a first start: its printed labels, the settings toggles and
 * language cycling, the timed gift, the social-page rewards, the screenshot share and the policy
 * pages. Most tests begin from GameRun.Home, which agrees to consent and closes the day's ladder
 * so that taps reach the home panel. Gold is read through ObscuredPrefs and every other saved
 * value through PlayerPrefs, and "can't tap" in the output marks a refused tap.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static Tests.Read;

namespace Tests
{
    public class HomeTests
    {
        [Fact]
        public void StartUpShowsGoldLevelBestScoreAndStoreBarsInTheCurrentLanguage()
        {
            // A fresh start with no waiting command beyond one second already prints the main
            // panel's labels, and PlayerLoop.errors stays empty.
            using var game = GameRun.Fresh();
            string screen = game.Do("wait 1", "show");
            Assert.Contains("[mainPanel]", screen);
            Assert.Contains("goldTxtMainPanel: 0", screen);
            Assert.Contains("levelTxtMainPanel: 关卡 1", screen);
            Assert.Contains("bestScoreTxtMainPanel: 最高: 0", screen);
            Assert.Contains("progressBowStoreMainPanel: 3%", screen);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void SettingsFlipTheirValuesAndLabelsAndLanguageRetextsTheLabels()
        {
            using var game = GameRun.Home();
            // The settings button opens the panel, then each of the three taps flips one saved
            // value, leaving Control 1, Sound 0 and Audio 0.
            game.Do("tap UIManager.PressedSettingBtnMainPanel", "tap UIManager.PressedControlBtnSettingPanel",
                "tap UIManager.PressedSoundBtnSettingPanel", "tap UIManager.PressedMusicBtnSettingPanel");
            Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("Control"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Audio")));

            // The false argument steps the language backward, landing on 0 and English labels;
            // with sound off, only offSound is printed and onSound is absent.
            string screen = game.Do("tap UIManager.PressedLanguageBtnSettingPanel false", "show");
            Assert.Equal(0, PlayerPrefs.GetInt("Language"));
            Assert.Contains("controlTxtSettingPanel: Right", screen);
            Assert.Contains("offSound: Off", screen);
            Assert.DoesNotContain("onSound", screen);
            Assert.Contains("setting: Settings", screen);

            // Two forward steps from 0 land on language 2, whose settings title reads
            // Einstellungen.
            screen = game.Do("tap UIManager.PressedLanguageBtnSettingPanel true", "tap UIManager.PressedLanguageBtnSettingPanel true", "show");
            Assert.Equal(2, PlayerPrefs.GetInt("Language"));
            Assert.Contains("setting: Einstellungen", screen);

            // Back closes the settings panel, so its sound button is no longer tappable
            // afterwards.
            screen = game.Do("tap UIManager.PressedBackBtnSettingPanel", "show");
            Assert.Contains("[mainPanel]", screen);
            Assert.Contains("levelTxtMainPanel: Level 1", screen);
            Assert.DoesNotContain("[settingPanel]", screen);
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedSoundBtnSettingPanel"));
        }

        [Fact]
        public void TimedGiftOpensAfterItsIntervalAndPaysWhenThePopupEnds()
        {
            using var game = GameRun.Home();
            // The gift button refuses taps until its countdown ends; 300 seconds brings the timer
            // to 00 00.
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedGiftBtnMainPanel"));
            Assert.Contains("timeGiftTxt: 00 00", game.Do("wait 300", "show"));

            // Paid reads the amount from the popup text. The gold is not yet saved at the tap and
            // is added only once the popup ends two seconds later.
            string screen = game.Do("tap UIManager.PressedGiftBtnMainPanel", "show");
            int paid = Paid(screen);
            Assert.Equal(0, ObscuredPrefs.GetInt("Gold"));
            game.Do("wait 2");
            Assert.Equal(paid, ObscuredPrefs.GetInt("Gold"));
            // After the gift is paid, the saved TimeOfGift reads 10.
            Assert.Equal(10, PlayerPrefs.GetInt("TimeOfGift"));
        }

        [Fact]
        public void SocialPagesPayOnceEachAndCountTheShares()
        {
            using var game = GameRun.Home();
            // The second Facebook tap pays nothing more: gold stays at 100 and the share count at
            // 1.
            string printed = game.Do("tap UIManager.PressedSettingBtnMainPanel", "tap UIManager.PressedFBBtnSettingPanel", "wait 2",
                "tap UIManager.PressedFBBtnSettingPanel", "wait 2");
            Assert.Contains("Facebook", printed);
            Assert.Equal(100, ObscuredPrefs.GetInt("Gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("ShareGameNTime"));
            // Instagram pays its own 100, for a total of 200, and raises the share count to 2.
            Assert.Contains("Instagram", game.Do("tap UIManager.PressedInsBtnSettingPanel", "wait 2"));
            Assert.Equal(200, ObscuredPrefs.GetInt("Gold"));
            Assert.Equal(2, PlayerPrefs.GetInt("ShareGameNTime"));
        }

        [Fact]
        public void PhotoPanelShareWritesTheScreenAsPngAndSharesIt()
        {
            using var game = GameRun.Home();
            string file = System.IO.Path.Combine(Application.temporaryCachePath, "shared img.png");
            // The file is deleted first, so reading it afterwards proves this tap wrote it.
            System.IO.File.Delete(file);
            Assert.Contains("would share file \"" + file + "\"", game.Do("tap ShareScreenShot.Share", "wait 0.1"));
            byte[] png = System.IO.File.ReadAllBytes(file);
            // These bytes are the 4-byte PNG signature followed by the IHDR width and height as
            // big-endian 32-bit values: 0x0500 is 1280 and 0x02D0 is 720.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0, 0, 5, 0, 0, 0, 2, 0xD0 }, png[..4].Concat(png[16..24]));
        }

        [Fact]
        public void PolicyPagesPrintAndRestoreGrantsNothing()
        {
            using var game = GameRun.Home();
            // The terms and privacy buttons print OpenURL lines, while restore leaves VIP at 0 and
            // gold at 0.
            string printed = game.Do("tap UIManager.PressedSettingBtnMainPanel", "tap UIManager.PressedTermOfService", "tap UIManager.PressedPrivacyPolicy", "tap UIManager.PressedRestoreBtnSettingPanel", "wait 1");
            Assert.Contains("OpenURL http://publisher.example/terms-of-service/", printed);
            Assert.Contains("OpenURL http://publisher.example/privacy-policy/", printed);
            Assert.Equal(0, PlayerPrefs.GetInt("IsVipAccess"));
            Assert.Equal(0, ObscuredPrefs.GetInt("Gold"));
        }
    }
}
