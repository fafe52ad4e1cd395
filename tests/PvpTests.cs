/*
 * Plays two-player matches by dragging from each shooter's half of the screen, and checks
 * placement, scoring, respawns, the barrier, the end panel and the back and control settings. Aim
 * turns a world target into a drag command by solving for the launch angle, HeadShots repeats that
 * aim at a head with a one-second gap, and the assertions read scores from printed labels and from
 * GameController. Most tests end by checking that PlayerLoop.errors is empty, so any logged error
 * during a match fails them.
 */
using System;
using UnityEngine;
using Xunit;
using static Tests.Read;

namespace Tests
{
    public class PvpTests
    {
        /// <summary>
        /// This tap on the home panel starts a two-player match; it needs the home screen that
        /// GameRun.Home provides.
        /// </summary>
        const string Start = "tap UIManager.PressedMode2PlayerBtnMainPanel";

        /// <summary>
        /// The drag, begun on the shooter's half, that sends its arrow through the point: a pull of 288 px (4 world
        /// units) looses it at 24 units a second toward the other side; it falls by its own gravity.
        /// </summary>
        static string Aim(StickMan shooter, Vector3 target)
        {
            // Side is +1 for a shooter on the left half, which shoots toward larger x, and -1
            // otherwise; it mirrors every horizontal term below.
            float side = shooter.transform.position.x < 0 ? 1 : -1;
            // Aim starts as the target itself, and each pass moves it back along the arrow's path.
            Vector3 shoulder = shooter.armToBowParent.transform.position, aim = target;
            float g = shooter.bow.Arrow.GetComponent<Arrow>().gravity, dt = Time.fixedDeltaTime, theta = 0;
            // Four passes refine the angle by repetition. Each pass places the arrow's origin 0.2
            // units from the shoulder along the previous angle, then solves again for the new
            // angle.
            for (int k = 0; k < 4; k++)
            {
                Vector3 from = shoulder + 0.2f * new Vector3(side * Mathf.Cos(theta), -Mathf.Sin(theta));
                // Steps is the number of fixed frames needed to cover the horizontal gap at 24
                // units a second. With the default 0.02 s step, a gap of 9.6 units gives 9.6 /
                // 0.48 = 20 steps; the minimum is 1, so a target at the shoulder does not divide
                // by zero.
                int steps = Mathf.Max(1, Mathf.RoundToInt(side * (aim.x - from.x) / (24 * dt)));
                // The vertical speed is the height gap over the flight time, plus g·dt·(steps−1)/2
                // to offset the drop gravity adds one fixed step at a time; the angle comes from
                // that speed against the 24 horizontal. For example, with a level target and 20
                // steps, only the g·dt·19/2 term remains.
                theta = Mathf.Atan2((aim.y - from.y) / (steps * dt) + g * dt * (steps - 1) / 2, 24);
                // The arrow's box is ahead of its origin: the origin aims behind the target, along the arrow's way in.
                aim = target - 0.9f * new Vector3(side * 24, 24 * Mathf.Tan(theta) - g * dt * steps).normalized;
            }
            // The drag starts at screen x 320 for a left shooter and 960 for a right one, at y
            // 400, each 320 px from the 640 midpoint.
            float x = 640 - side * 320;
            // The end point lies 288 px behind the start, opposite the shot's direction, so the
            // pull sets both the speed and the slope. The invariant formatting keeps a dot as the
            // decimal mark whatever the culture.
            return FormattableString.Invariant($"drag {x} 400 {x - side * 288 * Mathf.Cos(theta):0.#} {400 - 288 * Mathf.Sin(theta):0.#}");
        }

        /// <summary>Shoots the target's head (bow 0: 2 hp a head hit, 10 hp) the given times, a second apart.</summary>
        static void HeadShots(GameRun game, StickMan shooter, StickMan target, int times)
        {
            // The one-second wait lets each arrow land before the next aim reads the target's head
            // again.
            for (int i = 0; i < times; i++) game.Do(Aim(shooter, Head(target)), "wait 1");
        }

        /// <summary>
        /// The expected winner text is built from LanguageManager's current strings, so it matches
        /// whatever language is active.
        /// </summary>
        static string Win(int player) => LanguageManager.instance.player + " " + player + " " + LanguageManager.instance.win;

        [Fact]
        public void StartPutsTwoPlayersWithBow0OnEitherSideAndTheClockCountsDownAndTheBarrierComesAtHalfTime()
        {
            using var game = GameRun.Home();
            // Bow 5 is saved and equipped before the restart to show that two-player mode ignores
            // it: currentBow stays 5, while both players hold Bow 0.
            PlayerPrefs.SetInt("CurBow", 5);
            PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, 5 });
            game.Restart();
            string screen = game.Do("wait 1", Start, "wait 1", "show");
            Assert.Equal(5, GameController.instance.currentBow);
            Assert.DoesNotContain("[mainPanel]", screen);
            Assert.Contains("[mode2PlayerPanel]", screen);
            // One second after the start, the clock reads 00 59.
            Assert.Contains("timeMode2PlayerTxt: 00 59", screen);
            PlayerController p1 = Manager.instance.player1, p2 = Manager.instance.player2;
            Assert.True(p1.transform.position.x < 0 && p2.transform.position.x > 0);
            Assert.Equal("Bow 0(Clone)", p1.bow.name);
            Assert.Equal("Bow 0(Clone)", p2.bow.name);
            BarrierController barrier = Manager.instance.barrier;
            // The barrier is inactive before half time. Thirty seconds later the clock reads 00
            // 29, and the barrier's y is sampled then and again half a second later.
            Assert.False(barrier.gameObject.activeSelf);
            Assert.Contains("timeMode2PlayerTxt: 00 29", game.Do("wait 30", "show"));
            // From half time the barrier moves between the two.
            float y = barrier.transform.position.y;
            game.Do("wait 0.5");
            Assert.True(barrier.gameObject.activeSelf && barrier.transform.position.y != y);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void AHeadKillScores2ForTheOtherSideAndTheFallenComesBackAfter3sShielded()
        {
            using var game = GameRun.Home();
            game.Do(Start, "wait 1");
            PlayerController p1 = Manager.instance.player1, p2 = Manager.instance.player2;
            // Four head hits at 2 hp each take 8 of the 10 hp, so the fifth shot kills; the loop
            // then steps 0.02 s at a time until the death registers.
            HeadShots(game, p1, p2, 4);
            game.Do(Aim(p1, Head(p2)));
            while (!p2.isDie) game.Do("wait 0.02");
            // A head kill adds 2 to the left score, the side of the shooter.
            Assert.Contains("scoreLeftMode2Player: 2", game.Do("show"));
            // The respawn comes 3 s after the death: at 2.9 s player2 is still the fallen object,
            // and at 3.1 s it is a new one.
            game.Do("wait 2.9");
            Assert.Equal(p2, Manager.instance.player2);
            game.Do("wait 0.2");
            PlayerController back = Manager.instance.player2;
            Assert.NotEqual(p2, back);
            // The new player is shielded, has the full 10 hp and stands on the right, while
            // headShot1 counts all five head hits.
            Assert.True(back.isShield && back.curHp == 10 && back.transform.position.x > 0);
            Assert.Equal((2, 0, 5), (GameController.instance.score1, GameController.instance.score2, GameController.instance.headShot1));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void ABodyKillScores1AndPlayer1ComesBackOnItsSide()
        {
            using var game = GameRun.Home();
            game.Do(Start, "wait 1");
            PlayerController p1 = Manager.instance.player1, p2 = Manager.instance.player2;
            // Four head hits leave player1 at 2 hp, and two belly shots finish it; a kill by body
            // shot scores only 1.
            HeadShots(game, p2, p1, 4);
            for (int i = 0; i < 2; i++) game.Do(Aim(p2, Belly(p1)), "wait 1");
            Assert.True(p1.isDie);
            Assert.Contains("scoreRightMode2Player: 1", game.Do("show"));
            game.Do("wait 3");
            PlayerController back = Manager.instance.player1;
            // Player1 respawns on its own left side, shielded, and headShot2 counts only the four
            // head hits.
            Assert.True(back != p1 && back.isShield && back.transform.position.x < 0);
            Assert.Equal((0, 1, 4), (GameController.instance.score1, GameController.instance.score2, GameController.instance.headShot2));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void WhenTheClockRunsOutTheEndPanelNamesTheWinnerAndReplayShareAndHomeWork()
        {
            using var game = GameRun.Home();
            game.Do(Start, "wait 1");
            // Five head hits kill player2 once, for 2 points and 5 headshots. The wait of 60 s
            // then runs the clock out, since about six seconds have already passed.
            HeadShots(game, Manager.instance.player1, Manager.instance.player2, 5);
            string screen = game.Do("wait 60", "show");
            Assert.Contains("[endgamePvPPanel]", screen);
            Assert.Contains("noticeEndgameModePvP: " + Win(1), screen);
            Assert.Contains("scorePlayer1EndPvP: 2\n  headShotPlayer1EndPvP: 5\n  scorePlayer2EndPvP: 0\n  headShotPlayer2EndPvP: 0", screen);
            // No StickMan remains once the end panel shows.
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<StickMan>());

            // The session's first match ends with the day's login gift, over the end panel.
            Assert.Contains("can't tap", game.Do("tap UIManager.PressedShareBtnEndGamePvP", "tap DailyBonusManager.GetGiftDaily"));
            // With the day's gift taken, the share tap reaches the bridge, and one share is
            // counted.
            Assert.Contains("BridgeController.ShareGame", game.Do("tap UIManager.PressedShareBtnEndGamePvP"));
            Assert.Equal(1, PlayerPrefs.GetInt("ShareGameNTime"));
            // Replay hides the end panel, resets the clock to 00 59 and spawns two players again.
            screen = game.Do("tap UIManager.PressedReplayBtnEndGamePvP", "wait 1", "show");
            Assert.DoesNotContain("[endgamePvPPanel]", screen);
            Assert.Contains("timeMode2PlayerTxt: 00 59", screen);
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<StickMan>().Length);
            // A match with no hits ends in a draw, and PlayMode2PlayerNTime counts both matches.
            screen = game.Do("wait 60", "show");
            Assert.Contains("noticeEndgameModePvP: " + LanguageManager.instance.draw, screen);
            Assert.Equal(2, PlayerPrefs.GetInt("PlayMode2PlayerNTime"));

            // Home closes the end panel and the match panel together and returns to the main
            // panel.
            screen = game.Do("tap UIManager.PressedHomeBtnEndGamePvP", "show");
            Assert.Contains("[mainPanel]", screen);
            Assert.DoesNotContain("[endgamePvPPanel]", screen);
            Assert.DoesNotContain("[mode2PlayerPanel]", screen);
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void BackEndsTheMatchMidwayAndReturnsHome()
        {
            using var game = GameRun.Home();
            // Back after five seconds clears both players and still counts the match as played.
            // Waiting past the clock's end shows no end panel, so the timer stopped along with the
            // match.
            game.Do(Start, "wait 5");
            string screen = game.Do("tap UIManager.PressedBackBtnMode2Player", "show");
            Assert.Contains("[mainPanel]", screen);
            Assert.DoesNotContain("[mode2PlayerPanel]", screen);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<StickMan>());
            Assert.Equal(1, PlayerPrefs.GetInt("PlayMode2PlayerNTime"));
            Assert.DoesNotContain("[endgamePvPPanel]", game.Do("wait 60", "show"));
            Assert.Empty(PlayerLoop.errors);
        }

        [Fact]
        public void TheControlSettingPutsPlayer1OnTheRight()
        {
            using var game = GameRun.Home();
            // Flipping the control setting before the match puts player1 on the right. Its head
            // kill is then scored on the right label, and the end panel still names player 1 as
            // the winner.
            game.Do("tap UIManager.PressedSettingBtnMainPanel", "tap UIManager.PressedControlBtnSettingPanel",
                "tap UIManager.PressedBackBtnSettingPanel", Start, "wait 1");
            PlayerController p1 = Manager.instance.player1, p2 = Manager.instance.player2;
            Assert.True(p1.transform.position.x > 0 && p2.transform.position.x < 0);
            HeadShots(game, p1, p2, 5);
            Assert.Contains("scoreRightMode2Player: 2", game.Do("show"));
            string screen = game.Do("wait 60", "show");
            Assert.Contains("noticeEndgameModePvP: " + Win(1), screen);
            Assert.Contains("scorePlayer1EndPvP: 2\n  headShotPlayer1EndPvP: 5", screen);
            Assert.Empty(PlayerLoop.errors);
        }
    }
}
