/*
 * Plays whole campaign rounds through a scripted game runner and checks both the screen's text
 * dump and live scene objects. Each test builds its start state with Started, which writes saved
 * preferences and then restarts so the game loads them. It then passes command strings (taps,
 * drags, aims and waits in game seconds) to game.Do, which returns the screen text when "show" is
 * among them. Exact hp, row and barrier values depend on the random seed set in Started. Every
 * test ends by checking that PlayerLoop collected no errors.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static Tests.Read;
using static Tests.Round;

namespace Tests
{
    public class CampaignTests
    {
        /// <summary>
        /// A player past the tutorial, with the given saves, on a new start: a first kill (that brings the item tutorial)
        /// only if asked for, and the day's falling gift has come unless asked for.
        /// </summary>
        static GameRun Started(int level = 1, int bow = 0, bool gift = false, int gold = 0, int shield = 1, bool firstKill = false, int score = 0)
        {
            var game = GameRun.Home();
            // The tutorial and first-gift flags are set to 1 so this start skips both; the keys
            // after them seed level, bow, shield stock, score and gold.
            PlayerPrefs.SetInt("IsPlayTutorial", 1);
            PlayerPrefs.SetInt("IsFirstGetGift", 1);
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("CurBow", bow);
            // Unlocked bows are saved as {0, bow}, so with the default bow 0 the list holds 0
            // twice.
            PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, bow });
            PlayerPrefs.SetInt("Shield", shield);
            // EnemyCount 0 means no kill yet, which lets the next kill bring the item tutorial; 1
            // marks the first kill as already made.
            PlayerPrefs.SetInt("EnemyCount", firstKill ? 0 : 1);
            PlayerPrefs.SetInt("CurScore", score);
            // The flag is inverted: 0 means today's falling gift has not come yet, so gift: true
            // lets it fall in the round.
            PlayerPrefs.SetInt("CountGiftNoelIngame", gift ? 0 : 1);
            ObscuredPrefs.SetInt("Gold", gold);
            // The saved values take effect only through this restart, because the game reads them
            // as it starts; every write above must come first.
            game.Restart();
            game.Do("wait 1");
            game.DeclineNewOutfits();
            // Seeding after the restart and the outfit prompt makes the rounds that Play starts
            // draw the same random sequence on each run, which the exact values asserted below
            // rely on.
            UnityEngine.Random.InitState(5);
            return game;
        }

        /// <summary>
        /// Taps the campaign button on the main panel; nearly every test opens its round with this
        /// command.
        /// </summary>
        const string Play = "tap UIManager.PressedModeCampainBtnMainPanel";

        static int PlayerArrowsFlying()
        {
            // Counts only player arrows still in flight, leaving out stuck arrows and enemy
            // arrows; the multi-arrow test uses it to see how many leave on the same frame.
            int n = 0;
            foreach (Arrow a in UnityEngine.Object.FindObjectsOfType<Arrow>())
                if (a.isFly && a.ownArrow == OwnArrow.Player) n++;
            return n;
        }

        [Fact]
        public void StartingALevelBringsThePlayerAnEnemyAndTheHud()
        {
            using var game = Started();
            // Half a second after Play the HUD shows level 1, score 0 and the saved shield stock
            // of 1, and the main panel is gone.
            string screen = game.Do(Play, "wait 0.5", "show");
            Assert.Contains("[modeCampainPanel]", screen);
            Assert.Contains("levelTxtModeCampainPanel: 关卡 1", screen);
            Assert.Contains("scoreTxtModeCampainPanel: 0", screen);
            Assert.Contains("healTxtModeCampainPanel: 1", screen);
            Assert.Contains("shieldTxtModeCampainPanel: 1", screen);
            Assert.DoesNotContain("[mainPanel]", screen);
            // Two children under the character root, the player and one enemy, with the player
            // left of x = 0 and the enemy right of it.
            Assert.Equal(2, Manager.instance.characterTF.childCount);
            Assert.True(Manager.instance.player1.transform.position.x < 0 && Foe().transform.position.x > 0);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AboveLevelThirtyTwoEnemiesStandOnDifferentRowsOrOneMoves()
        {
            using var game = Started(level: 31);
            game.Do(Play, "wait 0.5");
            // Distinct row ids of the enemies: when player1.isMove is set all enemies share one
            // row, otherwise there are two rows.
            var rows = new System.Collections.Generic.HashSet<int>();
            foreach (Transform t in Manager.instance.characterTF)
                if (t.GetComponent<EnemyController>() is EnemyController e) rows.Add(e.idPostion);
            Assert.Equal(Manager.instance.player1.isMove ? 1 : 2, rows.Count);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void ADragLoosesAnArrowThatSticksInTheHeadForDoubleDamageAndTheBodyForSingle()
        {
            using var game = Started();
            game.Do(Play, "wait 0.3");
            StickMan foe = Foe();
            // The head shot takes the first enemy from 6 to 4 hp while the floating text shows
            // -20, ten times the hp lost; the arrow is parented to bodyPart[0], the part that was
            // struck.
            string screen = game.Do(Aim(Head(foe)), "wait 0.6", "show");
            Assert.Equal(4, foe.curHp);
            Assert.Contains("HeadShotTxt(Clone)", screen);
            Assert.Contains("DamageGotTxt(Clone): -20", screen);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Arrow>(), a => a.transform.parent == foe.bodyPart[0].transform);

            // The body shot then takes one more hp, 4 to 3, shown as -10.
            screen = game.Do("wait 1", Aim(Belly(foe)), "wait 0.6", "show");
            Assert.Equal(3, foe.curHp);
            Assert.Contains("DamageGotTxt(Clone): -10", screen);
            // ArrowShootedCount counts every arrow loosed: two shots, two.
            Assert.Equal(2, PlayerPrefs.GetInt("ArrowShootedCount"));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AfterTheFirstKillAnEnemyShootsOnItsOwnAndThePlayersBarFalls()
        {
            using var game = Started(firstKill: true);
            game.Do(Play, "wait 0.3");
            // After the first kill the next enemy shoots; within 4 s the player has lost 3 of 10
            // hp, so the bar reads 7 / 10 = 0.7, checked to three decimals.
            Kill(game, Foe());
            PlayerController player = Manager.instance.player1;
            game.Do("wait 4");
            Assert.Equal(7, player.curHp);
            Assert.Equal(0.7f, player.healthBar.fillAmount, 3);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void KillsPayScoreExpAndCoinsAndTheBossesDefeatWinsTheLevel()
        {
            using var game = Started();
            game.Do(Play, "wait 0.3");
            Kill(game, Foe());
            // One kill pays 2 score and 2 exp at once; its 2 gold are saved only within the next 3
            // s.
            Assert.Equal((2, 2), (GameController.instance.score, GameController.instance.exp));
            game.Do("wait 3");
            Assert.Equal(2, ObscuredPrefs.GetInt("Gold"));

            // The boss's kill ends the level: the win panel names level 1, the one just won, while
            // the saved level is already 2 and the character root is emptied.
            Kill(game, ToTheBoss(game));
            string screen = game.Do("wait 4", "show");
            Assert.Contains("[endWinModeCampainPanel]", screen);
            Assert.Contains("levelTxtEndWinGameModeCampain: 关卡 1", screen);
            Assert.Equal(2, PlayerPrefs.GetInt("Level"));
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("CountPassLevel"), PlayerPrefs.GetInt("PlayModeCampainNTime")));
            Assert.Equal(0, Manager.instance.characterTF.childCount);

            // The 2 s wait lets earlier gold land before the baseline is read, so the difference
            // checked below is the ad and share reward alone.
            game.Do("wait 2");
            int gold = ObscuredPrefs.GetInt("Gold");
            game.Do("tap UIManager.PressedAdsBtnWinGameModeCampain", "wait 1.5", "tap UIManager.PressedShareBtnWinGameModeCampain");
            Assert.Equal(gold + 70, ObscuredPrefs.GetInt("Gold"));
            // After one use the ad button on the win panel is hidden.
            Assert.False(UIManager.instance.watchAdsWinGame.activeSelf);
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("WatchAds"), PlayerPrefs.GetInt("ShareGameNTime")));
            // Resume starts level 2 with a new player and enemy.
            screen = game.Do("tap UIManager.PressedResumeWinGameModeCampain", "wait 0.5", "show");
            Assert.Contains("levelTxtModeCampainPanel: 关卡 2", screen);
            Assert.Equal(2, Manager.instance.characterTF.childCount);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void DyingOffersARevivalWithAShieldAndTheSecondDeathLosesTheScore()
        {
            // The bomb bow's shots at the player's own feet are what kills here.
            using var game = Started(bow: 5, score: 8);
            // The saved score of 8 shows on the HUD; the second death below resets it to 0.
            Assert.Contains("scoreTxtModeCampainPanel: 8", game.Do(Play, "wait 0.3", "show"));
            // A point 1.5 right of and 2.8 below the player is the ground just in front of them,
            // where the bomb bow's blast also hurts the player.
            string down = Aim(Manager.instance.player1.transform.position + new Vector3(1.5f, -2.8f));
            Fall(game);
            // The first death opens the revive panel instead of the lose panel.
            Assert.True(UIManager.instance.revivePanel.activeSelf);

            // Reviving through the video gives full hp and a shield; a blast at the feet while
            // shielded takes nothing.
            game.Do("tap ReviveController.PressedVideoBtn");
            PlayerController player = Manager.instance.player1;
            Assert.True(player.isShield && !player.isDie && player.curHp == player.hp);
            game.Do(down, "wait 0.3");
            Assert.Equal(player.hp, player.curHp);

            // Waiting 5 s outlasts the shield, then up to ten more blasts are fired, stopping as
            // soon as the player dies.
            game.Do("wait 5");
            for (int i = 0; i < 10 && !player.isDie; i++) game.Do(down, "wait 0.3");
            string screen = game.Do("wait 3.5", "show");
            // The second death goes straight to the lose panel with no revive offer: score 8
            // becomes 0, the level stays 1, one play is counted and no pass.
            Assert.Contains("[endLoseModeCampainPanel]", screen);
            Assert.DoesNotContain("[revivePanel]", screen);
            Assert.Equal(0, PlayerPrefs.GetInt("CurScore"));
            Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("PlayModeCampainNTime"), PlayerPrefs.GetInt("CountPassLevel")));

            game.Do("tap UIManager.PressedAdsBtnLoseGameModeCampain", "wait 1.5", "tap UIManager.PressedShareBtnLoseGameModeCampain");
            // Ad and share on the lose panel pay 70 gold in all, from a start of 0, the same total
            // as on the win panel.
            Assert.Equal(70, ObscuredPrefs.GetInt("Gold"));
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("WatchAds"), PlayerPrefs.GetInt("ShareGameNTime")));
            // Restart reopens the HUD of the same level with a new player and enemy.
            screen = game.Do("tap UIManager.PressedRestartLoseGameModeCampain", "wait 0.5", "show");
            Assert.Contains("[modeCampainPanel]", screen);
            Assert.DoesNotContain("[endLoseModeCampainPanel]", screen);
            Assert.Equal(2, Manager.instance.characterTF.childCount);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void HealAndShieldSpendTheStockThenAHundredGoldAndDoNothingWithoutEither()
        {
            using var game = Started(bow: 5, gold: 100, shield: 0);
            game.Do(Play, "wait 0.3");
            PlayerController player = Manager.instance.player1;
            // One blast at the player's own feet takes 1.5 hp, leaving 8.5.
            game.Do(Aim(player.transform.position + new Vector3(1.5f, -2.8f)), "wait 0.3");
            Assert.Equal(8.5f, player.curHp);

            // With the shield stock at 0, the shield is bought for the 100 gold, while the heal
            // spends its stock. Afterwards both stocks and the gold are 0, and the heal count is
            // gone from the HUD.
            string screen = game.Do("tap UIManager.PressedHealBtnModeCampain", "tap UIManager.PressedShieldBtnModeCampain", "show");
            Assert.Equal(player.hp, player.curHp);
            Assert.True(player.isShield && player.effectShield.activeSelf);
            Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("Heal"), PlayerPrefs.GetInt("Shield"), ObscuredPrefs.GetInt("Gold")));
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("UseNHeal"), PlayerPrefs.GetInt("UseNShield")));
            Assert.DoesNotContain("healTxtModeCampainPanel", screen);

            // The shield ends within 5.1 s; with no stock and no gold left, neither tap acts and
            // both use counters stay at 1.
            game.Do("wait 5.1");
            Assert.False(player.isShield);
            game.Do("tap UIManager.PressedHealBtnModeCampain", "tap UIManager.PressedShieldBtnModeCampain");
            Assert.False(player.isShield);
            Assert.Equal((1, 1), (PlayerPrefs.GetInt("UseNHeal"), PlayerPrefs.GetInt("UseNShield")));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void TheTutorialShotFollowsTheHandsWhileEnemiesHoldFireAndTheFirstKillShowsTheItemTutorial()
        {
            // A first start keeps the tutorial on, so Started is not used; the drag right after
            // Play is the tutorial's guided shot.
            using var game = GameRun.Home();
            game.Do(Play, "drag 320 400 100 300");
            StickMan foe = Foe();
            // For 2 s (8 × 0.25) the enemy never draws its bow while the tutorial runs.
            for (int i = 0; i < 8; i++)
            {
                game.Do("wait 0.25");
                Assert.False(foe.bow.drawingBow);
            }
            // The tutorial enemy is left at 5 hp; the tutorial flag is saved as done only half a
            // second later.
            Assert.Equal(5, foe.curHp);
            Assert.Equal(1, PlayerPrefs.GetInt("ArrowShootedCount"));
            Assert.Equal(0, PlayerPrefs.GetInt("IsPlayTutorial"));
            game.Do("wait 0.5");
            Assert.Equal(1, PlayerPrefs.GetInt("IsPlayTutorial"));

            // This is the first kill, so the item tutorial and its background open and EnemyCount
            // becomes 1.
            Kill(game, foe);
            game.Do("wait 0.1");
            Assert.True(Manager.instance.tutorialItem.activeSelf && Manager.instance.bgTutorialItem.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("EnemyCount"));
            Assert.Empty(PlayerLoop.errors);
        }

        /// <summary>
        /// Each row gives the bow id, arrows per shot and arrows airborne on the release frame: bow
        /// 10 looses 1 then a second, bow 15 both together, bow 20 one of 3 first, bow 25 all 3
        /// together.
        /// </summary>
        [Theory]
        [InlineData(10, 2, 1)]
        [InlineData(15, 2, 2)]
        [InlineData(20, 3, 1)]
        [InlineData(25, 3, 3)]
        public void MultiArrowBowsLooseTheirArrowsTogetherOrOneAfterAnother(int bow, int arrows, int together)
        {
            using var game = Started(bow: bow);
            game.Do(Play, "wait 0.3");
            game.Do(Aim(Head(Foe())));
            // Counted right after the drag, before any wait; 0.25 s later the saved count holds
            // every arrow of the shot.
            Assert.Equal(together, PlayerArrowsFlying());
            game.Do("wait 0.25");
            Assert.Equal(arrows, PlayerPrefs.GetInt("ArrowShootedCount"));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AnIceArrowFreezesAndABombArrowHurtsWhatIsNear()
        {
            StickMan foe;
            // The ice round is disposed before the bomb round starts a game of its own.
            using (var game = Started(bow: 4))
            {
                game.Do(Play, "wait 0.3");
                foe = Foe();
                game.Do(Aim(Belly(foe)), "wait 0.6");
                // The ice arrow in the belly freezes the foe and takes 6 - 4.6 = 1.4 hp; the
                // freeze ends within 2 s.
                Assert.True(foe.isFreeze && foe.effectFreeze.activeSelf);
                Assert.Equal(4.6f, foe.curHp, 3);
                game.Do("wait 2");
                Assert.False(foe.isFreeze);
            }
            // The tutorial's enemy stands on the ground; the bomb goes into the ground in front of it.
            using var bomb = GameRun.Home();
            // Only the bow is saved before this restart, so the tutorial flags stay as a first
            // start leaves them.
            PlayerPrefs.SetInt("CurBow", 5);
            PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, 5 });
            bomb.Restart();
            bomb.Do("wait 1", Play, "wait 3");
            foe = Foe();
            float hp = foe.curHp;
            // The aim is 1.5 left of and 2.8 below the foe. The blast alone takes 1.5 hp, and no
            // arrow is stuck in any of the foe's body parts, so the damage is not from a direct
            // hit.
            bomb.Do(Aim(foe.transform.position + new Vector3(-1.5f, -2.8f)), "wait 0.6");
            Assert.Equal(hp - 1.5f, foe.curHp);
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Arrow>(), a => a.transform.parent != null && a.transform.parent.GetComponent<BodyPart>() is BodyPart part && part.stickMan == foe);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void ADoubleBombsFirstBlastFindsItsTwinInFlightAndOnlyTheSecondHurts()
        {
            using var game = Started(bow: 19);
            game.Do(Play, "wait 0.3");
            StickMan foe = Foe();
            // One shot into the ground in front of the foe leaves it at 6 - 2.9 = 3.1 hp after 1
            // s.
            game.Do(Aim(foe.transform.position + new Vector3(-1.5f, -2.8f)), "wait 1");
            Assert.Equal(6 - 2.9f, foe.curHp, 3);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void TheBarrierOfALevelSpinsFromItsTenthBounce()
        {
            // A barrier stands in 35 % of level 15's rounds, and in this one.
            using var game = Started(level: 15);
            game.Do(Play, "wait 0.3");
            BarrierController barrier = Manager.instance.barrier;
            Assert.True(barrier.gameObject.activeSelf);
            // After 45 s the barrier is still unrotated, and 3 s later it has turned, so its tenth
            // bounce falls between the two checks.
            game.Do("wait 45");
            Assert.Equal(0, barrier.transform.eulerAngles.z);
            game.Do("wait 3");
            Assert.NotEqual(0, barrier.transform.eulerAngles.z);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AFireArrowBurnsAnEnemyForAFixedTickAndTheBossForTheBowsBurn()
        {
            using var game = Started(bow: 3);
            game.Do(Play, "wait 0.3");
            StickMan foe = Foe();
            game.Do(Aim(Belly(foe)), "wait 0.6");
            // The belly hit starts the small fire effect on the enemy.
            Assert.True(foe.effectSmallFire.isPlaying);
            // A hundred ticks of 0.02 s, each waiting two frames.
            game.Do("wait 3.4");
            // After 3.4 s the enemy has lost 1.3 for the hit and a fixed 1.1 to the burn: 6 to
            // 3.6, checked to two decimals.
            Assert.Equal(6 - 1.3f - 1.1f, foe.curHp, 2);

            Kill(game, foe);
            // Two kills bring on the boss.
            Kill(game, Next(game));
            StickMan boss = Boss(game);
            game.Do(Aim(Belly(boss)), "wait 4");
            // On the boss the burn takes 3 instead of 1.1, after the same 1.3 for the hit.
            Assert.Equal(boss.hp - 1.3f - 3f, boss.curHp, 2);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AFrozenEnemyDrawsNoBowUntilItThaws()
        {
            using var game = Started(bow: 4);
            game.Do(Play);
            StickMan foe = Foe();
            game.Do(Aim(Belly(foe)), "wait 0.6");
            Assert.True(foe.isFreeze);
            // For 1.75 s (7 × 0.25) after freezing the foe never draws; after that up to 4 s more
            // (40 × 0.1) are allowed for it to start drawing.
            for (int i = 0; i < 7; i++)
            {
                game.Do("wait 0.25");
                Assert.False(foe.bow.drawingBow);
            }
            for (int i = 0; i < 40 && !foe.bow.drawingBow; i++) game.Do("wait 0.1");
            Assert.True(foe.bow.drawingBow);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AboveLevelThirtyAnArrowThroughTheBossesTriggerMakesItTeleport()
        {
            using var game = Started(level: 31, bow: 25);
            game.Do(Play, "wait 0.3");
            // A moving boss never opens its trigger: the game starts again until the round stands still.
            for (int i = 0; i < 10 && Manager.instance.player1.isMove; i++)
            {
                // Each retry repeats Started's restart sequence without seeding again, so a
                // different round comes up; there are at most ten tries.
                game.Restart();
                game.Do("wait 1");
                game.DeclineNewOutfits();
                game.Do(Play, "wait 0.3");
            }
            // A round without the barrier, one kill short of the boss; the enemies are cleared until the boss stands alone.
            Manager.instance.barrier.gameObject.SetActive(false);
            GameController.instance.exp = (int)Manager.instance.expEnough - 1;
            // Kills each ordinary enemy in turn and otherwise waits 0.05 s while the boss arrives,
            // for at most 100 passes.
            for (int i = 0; i < 100 && !(Foe() is BossController); i++)
                if (Foe() is EnemyController enemy) Kill(game, enemy);
                else game.Do("wait 0.05");
            var boss = (BossController)Foe();
            // After a shot the boss opens its trigger at random; here it is open as the boss lands, before its first draw.
            Vector3 from = boss.transform.position;
            // With the trigger opened and shot, the boss must vanish within 30 × 0.02 = 0.6 s,
            // then reappear within another 0.6 s at a new position on its row's minXAndY.y.
            boss.checkTeleport.SetActive(true);
            game.Do(Aim(boss.checkTeleport.transform.position));
            for (int i = 0; i < 30 && boss.gameObject.activeSelf; i++) game.Do("wait 0.02");
            Assert.False(boss.gameObject.activeSelf);
            game.Do("wait 0.6");
            Assert.True(boss.gameObject.activeSelf);
            Assert.Equal(boss.postionEnemys[boss.idPostion].minXAndY.y, boss.transform.position.y);
            Assert.NotEqual(from, boss.transform.position);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AboveLevelThirtyTheBossCountsTheRowItLandsOnAsTheOneItsTeleportLeaves()
        {
            using var game = Started(level: 31, bow: 25);
            // The boss's row is by chance: rounds are played to their boss until one lands above the ground row.
            BossController boss = null;
            // Stops once a boss stands off row 0's height, after at most 8 rounds; every round
            // after the first repeats the restart sequence first.
            for (int i = 0; i < 8 && (boss == null || boss.transform.position.y == boss.postionEnemys[0].minXAndY.y); i++)
            {
                if (i > 0)
                {
                    game.Restart();
                    game.Do("wait 1");
                    game.DeclineNewOutfits();
                }
                game.Do(Play, "wait 0.3");
                boss = ToTheBoss(game);
            }
            Assert.NotEqual(boss.postionEnemys[0].minXAndY.y, boss.transform.position.y);
            // The boss's idPostion must name the row it now stands on.
            Assert.Equal(boss.postionEnemys[boss.idPostion].minXAndY.y, boss.transform.position.y);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void TheDaysFirstHolidayGiftFallsAndAnArrowBurstsItForGold()
        {
            using var game = Started(gift: true);
            game.Do(Play, "wait 1.5");
            var gift = UnityEngine.Object.FindObjectOfType<GiftNoel>();
            float y = gift.transform.position.y;
            game.Do("wait 0.5");
            // In 0.5 s the gift falls 0.5 × speed, checked to one decimal.
            Assert.Equal(y - 0.5f * gift.speed, gift.transform.position.y, 1);

            // Estimated arrow flight: 22 frames at 60 fps plus the horizontal gap over 24 per
            // second. For a gap of 12 that is about 0.37 + 0.5 = 0.87 s, and the aim is led below
            // the gift by speed × flight.
            float flight = 22 / 60f + (gift.transform.position.x - Manager.instance.player1.transform.position.x) / 24;
            game.Do(Aim(gift.transform.position + Vector3.down * gift.speed * flight), "wait 0.5");
            Assert.False(gift.gameObject.activeSelf);
            game.Do("wait 1.5");
            // The burst pays gift.gold, which is all the gold, since this start had none.
            Assert.Equal(gift.gold, ObscuredPrefs.GetInt("Gold"));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AGiftNoArrowMeetsLandsForNothingAndLetsTheNextOneCome()
        {
            using var game = Started(gift: true);
            game.Do(Play, "wait 1.5");
            var gift = UnityEngine.Object.FindObjectOfType<GiftNoel>();
            // Within 11 s the untouched gift has landed and paid nothing, yet the day's gift is
            // counted as come.
            game.Do("wait 11");
            Assert.False(gift.gameObject.activeSelf);
            Assert.Equal(0, ObscuredPrefs.GetInt("Gold"));
            Assert.Equal(1, PlayerPrefs.GetInt("CountGiftNoelIngame"));
            Assert.Empty(PlayerLoop.errors);
        }
    }
}
