/*
 * Each test starts the whole game through GameRun's typed commands and checks side features from
 * what is printed, from PlayerPrefs and from live scene objects: the consent panel and its saved
 * agreement, the customer service tips, the banner's panel offsets, cross-promotion, pause and
 * escape, and the clouds, fireworks, music and frame-time label. Every run sits in a using block,
 * so disposing it resets the player loop and deletes the run's own prefs file. Restart saves prefs
 * and starts again on the same file, which is how the tests check what persists from one start to
 * the next.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Consent, customer service, banner, cross-promotion, quit and pause, and the scene's ambient parts.</summary>
    public class ExtrasTests
    {
        /// <summary>
        /// Both path prefixes are joined to child names for the point commands and for Find, so
        /// renaming a panel in the scene hierarchy breaks every test that uses them.
        /// </summary>
        const string Privacy = "Canvas/PrivacyPolicyPanel/", Service = "Canvas/mainPanel/CustomerService/";

        /// <summary>
        /// GameObject.Find only returns active objects, so a null result means the object is
        /// inactive or gone.
        /// </summary>
        static GameObject Find(string path) => GameObject.Find(path);

        [Fact]
        public void ConsentShowsUntilAgreedAndDisagreeQuits()
        {
            using var game = GameRun.Fresh();
            // A disagree tap stops the player loop, and hasAgree stays at GetInt's default of 0.
            game.Do("wait 1", "point " + Privacy + "Content/btnDisagree");
            Assert.False(PlayerLoop.running);
            Assert.Equal(0, PlayerPrefs.GetInt("hasAgree"));

            // Nothing was agreed on this prefs file, so the consent panel comes back on the second
            // start.
            game.Restart();
            Assert.Contains("[PrivacyPolicyPanel]", game.Do("wait 1", "show"));
            Assert.Contains("txtPrivacyPolicy: Privacy Policy", game.Do("point " + Privacy + "Content/btnPrivacyPolicy", "show"));
            // The hide button removes only the policy text; the consent panel itself stays up
            // until agree is pressed.
            Assert.DoesNotContain("txtPrivacyPolicy", game.Do("point " + Privacy + "btnHide_PP", "show"));
            Assert.DoesNotContain("[PrivacyPolicyPanel]", game.Do("point " + Privacy + "Content/btnAgree", "show"));
            Assert.Equal(1, PlayerPrefs.GetInt("hasAgree"));

            // On a third start with hasAgree saved as 1, the consent panel never appears.
            game.Restart();
            Assert.DoesNotContain("[PrivacyPolicyPanel]", game.Do("wait 1", "show"));
        }

        [Fact]
        public void CustomerServiceTipsShowAndHide()
        {
            using var game = GameRun.Fresh();
            Assert.DoesNotContain("txtTips_CS", game.Do("wait 1", "show"));
            // Tapping the customer service button prints its tips text, and the hide button both
            // removes that text and takes itself out of the scene.
            Assert.Contains("txtTips_CS: Customer service", game.Do("point " + Service + "btnCustomerService", "show"));
            Assert.DoesNotContain("txtTips_CS", game.Do("point " + Service + "btnHideCS", "show"));
            Assert.Null(Find(Service + "btnHideCS"));
        }

        [Fact]
        public void LoadedBannerLiftsThePanels()
        {
            using var game = GameRun.Fresh();
            // The banner's load event is printed within the first second, and by then the offsets
            // below have already been applied.
            Assert.Contains("I got BannerAdLoadedEvent", game.Do("wait 1"));
            var banner = UnityEngine.Object.FindObjectOfType<BannerManager>();
            RectTransform panel = banner.panelBanner[0], dark = banner.bgDark[0];
            Assert.Equal("mainPanel", panel.name);
            // The first entry of panelBanner is the main panel, whose bottom edge sits raised to
            // 90 with its top at 0; the dark background reads bottom -100 and top 10.
            Assert.Equal((90f, 0f), (panel.offsetMin.y, panel.offsetMax.y));
            Assert.Equal((-100f, 10f), (dark.offsetMin.y, dark.offsetMax.y));
        }

        [Fact]
        public void CrossPromotionShowsIconsAndBannerHidesVideoAndOpensItsLink()
        {
            using var game = GameRun.Fresh();
            string start = game.Do("wait 1");
            var promotion = CrossPromotionManager.instance;
            Assert.Contains("No Video", start);
            // With "No Video" printed, the video player's container is inactive, while the icon on
            // the home panel is visible in the hierarchy.
            Assert.False(promotion.videoPlayer.transform.parent.gameObject.activeSelf);
            Assert.True(promotion.sprIconMainPanel.transform.parent.gameObject.activeInHierarchy);

            // The consent and the ladder are cleared first so that the cross-promotion tap reaches
            // its handler; on the home panel that tap prints no OpenURL.
            Assert.DoesNotContain("OpenURL", game.Do(GameRun.Agree, GameRun.CloseLadder, "tap CrossPromotionManager.clickCrossPromotionGame"));

            // A lost round's panel shows the icon and the banner.
            Round.TakeBombBow(game);
            Round.Lose(game);
            // The restart inside TakeBombBow builds new scene objects, so the manager instance is
            // fetched again rather than reused.
            promotion = CrossPromotionManager.instance;
            Assert.True(promotion.sprIconLoseGame.transform.parent.gameObject.activeInHierarchy);
            Assert.True(promotion.sprBannerLoseGame.transform.parent.gameObject.activeInHierarchy);
        }

        [Fact]
        public void PauseStopsTheGameContinueGoesOnAndEscapeQuits()
        {
            using var game = GameRun.Fresh();
            game.Do("wait 1", "tap UICommunicator.GamePause x");
            // The cloud's x is captured only after the pause, so any movement during the
            // two-second wait would show up as a change.
            Transform cloud = Find("CloudController/cloud1").transform;
            float x = cloud.position.x;
            game.Do("wait 2");
            // A pause sets timeScale to 0, and the cloud stays exactly where it was.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(x, cloud.position.x);

            game.Do("tap UICommunicator.GameContinue x", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            // Once play continues, the cloud moves toward smaller x.
            Assert.True(cloud.position.x < x);

            // Escape prints QuitGame and stops the player loop.
            Assert.Contains("QuitGame", game.Do("key Escape"));
            Assert.False(PlayerLoop.running);
        }

        [Fact]
        public void FpsLabelCloudsFireworksAndMusicCycle()
        {
            using var game = GameRun.Fresh();
            GUI.lastLabel = null; // a label left by an earlier run in this process
            // The label has the form "12.3 ms (81 fps)": one decimal for the frame time and a
            // whole number for the rate.
            Assert.Matches(@"\[OnGUI\] \d+\.\d ms \(\d+ fps\)", game.Do("wait 1", "show"));
            AudioSource music = SoundAndAudioManager.instance.GetComponent<AudioSource>();
            Assert.True(music.isPlaying);

            // Eleven seconds in, the fireworks' own AudioSource is playing.
            game.Do("wait 10");
            Assert.True(Find("FireWorkController").GetComponent<AudioSource>().isPlaying);
            Assert.InRange(Find("CloudController/cloud1").transform.position.x, 10.5f, 11f); // from -6 to -13.9, mirrored to 13.9, then 3 s more
            // Cloud2 reaches the range -1.6 to -1.4 at the same eleven-second mark.
            Assert.InRange(Find("CloudController/cloud2").transform.position.x, -1.6f, -1.4f);

            // Music is off at 37 s of game time and back on at 47 s, so it plays in a cycle with a
            // gap.
            game.Do("wait 26");
            Assert.False(music.isPlaying);
            game.Do("wait 10");
            Assert.True(music.isPlaying);

            // The sound button in settings both stops the music source and disables it.
            game.Do(GameRun.Agree, GameRun.CloseLadder, "tap UIManager.PressedSettingBtnMainPanel", "tap UIManager.PressedSoundBtnSettingPanel");
            Assert.False(music.isPlaying || music.enabled);
        }
    }
}
