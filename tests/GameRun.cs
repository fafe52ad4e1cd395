using System;
using System.IO;
using System.Text.RegularExpressions;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A start of the game through play/, on its own prefs file, driven by typed commands.</summary>
    public sealed class GameRun : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly string prefsFile;
        Player player;

        GameRun(string prefsFile)
        {
            this.prefsFile = prefsFile;
        }

        /// <summary>A first start on a new prefs file.</summary>
        public static GameRun Fresh(SystemLanguage language = SystemLanguage.English)
        {
            var run = new GameRun(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs"));
            Application.systemLanguage = language;
            run.Start();
            return run;
        }

        /// <summary>The consent panel's agree button, pressed.</summary>
        public const string Agree = "point Canvas/PrivacyPolicyPanel/Content/btnAgree";

        /// <summary>The day's bonus ladder, which a start on a new mission day opens over the home panel, closed.</summary>
        public const string CloseLadder = "tap UIManager.PressedBackWatchAdsBonusPanel";

        /// <summary>A first start brought to the home screen as a player does: consent agreed, the day's bonus ladder closed.</summary>
        public static GameRun Home(SystemLanguage language = SystemLanguage.English)
        {
            GameRun run = Fresh(language);
            run.Do("wait 1", Agree, CloseLadder);
            return run;
        }

        /// <summary>The new outfits a start may bring, each shown in its popup: no thanks to each.</summary>
        public void DeclineNewOutfits()
        {
            for (int i = 0; i < 20 && UIManager.instance.getNewWeaponPanel.activeSelf; i++) Do("tap UIManager.PressedNoThankGetNewWeaponPanel");
        }

        /// <summary>Saves, and starts the game again on the same prefs file.</summary>
        public void Restart()
        {
            PlayerPrefs.Save();
            Start();
        }

        void Start()
        {
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
            Console.SetOut(output);
            player = new Player(output);
            player.Start();
        }

        /// <summary>Plays the command lines and returns what they and the game printed.</summary>
        public string Do(params string[] lines)
        {
            int from = output.GetStringBuilder().Length;
            foreach (string line in lines) player.Execute(line);
            return output.ToString().Substring(from);
        }

        public string Output => output.ToString();

        public void Dispose()
        {
            PlayerLoop.Reset();
            File.Delete(prefsFile);
        }
    }

    /// <summary>What the tests read off the field and the printed screen.</summary>
    static class Read
    {
        public static Vector3 Head(StickMan man) => man.bodyPart[0].transform.position;

        public static Vector3 Belly(StickMan man) => man.bodyPart[1].transform.position + new Vector3(0, -0.7f);

        /// <summary>The gold the gold popup on the screen pays.</summary>
        public static int Paid(string screen) => int.Parse(Regex.Match(screen, @"goldAddEffectGoldGift: \+(\d+)").Groups[1].Value);
    }

    /// <summary>A campaign round played as a player plays it: aimed drags, kills, a win or a loss.</summary>
    static class Round
    {
        public const string Play = "tap UIManager.PressedModeCampainBtnMainPanel";

        /// <summary>
        /// The drag, begun on the player's side, that sends the player's arrow through a world point: a pull of 288 px
        /// (4 world units) looses it at 24 units a second, the pull's slope is the shot's, and it falls by its own gravity.
        /// </summary>
        public static string Aim(Vector3 target, Vector3 shoulderShift = default)
        {
            Vector3 shoulder = Manager.instance.player1.armToBowParent.transform.position + shoulderShift;
            float g = Manager.instance.player1.bow.Arrow.GetComponent<Arrow>().gravity, dt = Time.fixedDeltaTime, theta = 0;
            for (int k = 0; k < 3; k++)
            {
                Vector3 from = shoulder + 0.2f * new Vector3(Mathf.Cos(theta), -Mathf.Sin(theta));
                int steps = Mathf.Max(1, Mathf.RoundToInt((target.x - from.x) / (24 * dt)));
                theta = Mathf.Atan2((target.y - from.y) / (steps * dt) + g * dt * (steps - 1) / 2, 24);
            }
            return FormattableString.Invariant($"drag 320 400 {320 - 288 * Mathf.Cos(theta):0.#} {400 - 288 * Mathf.Sin(theta):0.#}");
        }

        public static StickMan Foe()
        {
            foreach (Transform t in Manager.instance.characterTF)
            {
                var man = t.GetComponent<StickMan>();
                if (!man.isPlayer && !man.isDie && !man.isJump && man.gameObject.activeSelf) return man;
            }
            return null;
        }

        /// <summary>The next foe to come, waited for.</summary>
        public static StickMan Next(GameRun game)
        {
            for (int i = 0; i < 40 && Foe() == null; i++) game.Do("wait 0.1");
            return Foe();
        }

        /// <summary>The boss, once it has jumped in.</summary>
        public static BossController Boss(GameRun game)
        {
            for (int i = 0; i < 40 && !(UnityEngine.Object.FindObjectOfType<BossController>() is BossController b && !b.isJump); i++) game.Do("wait 0.1");
            return UnityEngine.Object.FindObjectOfType<BossController>();
        }

        /// <summary>The round's enemies killed until its boss has jumped in.</summary>
        public static BossController ToTheBoss(GameRun game)
        {
            for (int i = 0; i < 40 && !(Foe() is BossController); i++)
                if (Next(game) is EnemyController enemy) Kill(game, enemy);
            return Boss(game);
        }

        /// <summary>
        /// Headshots until the foe falls, led as a player would in a moving round: where the shoulder will be at the
        /// release, 21 frames on, and the head when the arrow comes. The item tutorial's heal is taken when it blocks the bow.
        /// </summary>
        public static void Kill(GameRun game, StickMan foe)
        {
            Transform shoulder = Manager.instance.player1.armToBowParent.transform;
            for (int i = 0; i < 20 && !foe.isDie; i++)
            {
                if (Manager.instance.tutorialItem.activeSelf) game.Do("tap UIManager.PressedHealBtnModeCampain");
                Vector3 head = Read.Head(foe), from = shoulder.position;
                game.Do("wait 0.02");
                float release = 21 / 60f, flight = (head.x - from.x) / 24;
                game.Do(Aim(Read.Head(foe) + (Read.Head(foe) - head) * 60 * (release + flight), (shoulder.position - from) * 60 * release), "wait 0.5");
            }
            Assert.True(foe.isDie);
        }

        /// <summary>The round started: its foes killed until the boss comes, and the boss; the win panel shows.</summary>
        public static string Win(GameRun game)
        {
            game.Do(Play, "wait 0.3");
            Kill(game, ToTheBoss(game));
            return game.Do("wait 4", "show");
        }

        /// <summary>The bomb bow's shots at the player's own feet, until the revival is offered.</summary>
        public static void Fall(GameRun game)
        {
            string down = Aim(Manager.instance.player1.transform.position + new Vector3(1.5f, -2.8f));
            for (int i = 0; i < 10 && !UIManager.instance.revivePanel.activeSelf; i++) game.Do(down, "wait 0.3");
            game.Do("wait 3");
        }

        /// <summary>A player past the tutorial with the bomb bow: saved, then a new start the same day.</summary>
        public static void TakeBombBow(GameRun game)
        {
            PlayerPrefs.SetInt("IsPlayTutorial", 1);
            PlayerPrefs.SetInt("CurBow", 5);
            PlayerPrefsX.SetIntArray("BowUnlocked", new[] { 0, 5 });
            game.Restart();
            game.Do("wait 1");
            game.DeclineNewOutfits();
        }

        /// <summary>The round started with the bomb bow and lost: the player falls and declines the revival.</summary>
        public static string Lose(GameRun game)
        {
            game.Do(Play, "wait 0.3");
            Fall(game);
            return game.Do("tap ReviveController.PressedNoThanksBtn", "wait 1", "show");
        }
    }
}
