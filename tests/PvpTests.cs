using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class PvpTests
    {
        readonly ITestOutputHelper log;
        public PvpTests(ITestOutputHelper log) { this.log = log; }

        const string Start = "tap UIManager.PressedMode2PlayerBtnMainPanel";

        /// <summary>
        /// The drag, begun on the shooter's half, that sends its arrow through the point: a pull of 288 px (4 world
        /// units) looses it at 24 units a second toward the other side; it falls by its own gravity.
        /// </summary>
        static string Aim(StickMan shooter, Vector3 target)
        {
            float side = shooter.transform.position.x < 0 ? 1 : -1;
            Vector3 shoulder = shooter.armToBowParent.transform.position;
            float g = shooter.bow.Arrow.GetComponent<Arrow>().gravity, dt = Time.fixedDeltaTime, theta = 0;
            for (int k = 0; k < 3; k++)
            {
                Vector3 from = shoulder + 0.2f * new Vector3(side * Mathf.Cos(theta), -Mathf.Sin(theta));
                int steps = Mathf.Max(1, Mathf.RoundToInt(side * (target.x - from.x) / (24 * dt)));
                theta = Mathf.Atan2((target.y - from.y) / (steps * dt) + g * dt * (steps - 1) / 2, 24);
            }
            float x = 640 - side * 320;
            return FormattableString.Invariant($"drag {x} 400 {x - side * 288 * Mathf.Cos(theta):0.#} {400 - 288 * Mathf.Sin(theta):0.#}");
        }

        static Vector3 Head(StickMan man) => man.bodyPart[0].transform.position;

        [Fact]
        public void Explore()
        {
            using var game = GameRun.Fresh();
            game.Do("wait 1", Start, "wait 1");
            var p1 = Manager.instance.player1; var p2 = Manager.instance.player2;
            for (int i = 0; i < 5; i++) game.Do(Aim(p2, Head(p1)), "wait 1");
            log.WriteLine(game.Do("show"));
            log.WriteLine(game.Do("wait 2.5", "show"));
            var n = Manager.instance.player1;
            log.WriteLine(n.isShield + " " + n.transform.position + " " + (n == p1));
            log.WriteLine(game.Do("wait 60", "show", "tap UIManager.PressedShareBtnEndGamePvP", "prefs", "tap UIManager.PressedReplayBtnEndGamePvP", "show", "tap UIManager.PressedBackBtnMode2Player", "show"));
            log.WriteLine(string.Join("\n", PlayerLoop.errors));
        }
    }
}
