using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scene1
    {
        /// <summary>
        /// The two-player mode: its button on the home panel, the match panel (the clock, a score on each side, the back
        /// button) with the clock's Mode2PlayerController, and the end panel's result, scores, head shots and buttons.
        /// </summary>
        static void BuildPvp(GameController game, UIManager ui)
        {
            // A match lasts one minute.
            game.timeMode2Player = 1;
            ui.mode2PlayerPanel.AddComponent<Mode2PlayerController>().timeMode2Player = game.timeMode2Player;
            WiredButton(Ui("mode2PlayerBtnMainPanel", ui.mainPanel.transform), ui, "PressedMode2PlayerBtnMainPanel");

            // Under control 0 player 1 stands on the left, so its score is the left one.
            Transform match = ui.mode2PlayerPanel.transform;
            ui.timeMode2PlayerTxt = Text("timeMode2PlayerTxt", match);
            ui.scorePlayer1TxtMode2Player = Text("scoreLeftMode2Player", match);
            ui.scorePlayer2TxtMode2Player = Text("scoreRightMode2Player", match);
            WiredButton(Ui("backBtnMode2Player", match), ui, "PressedBackBtnMode2Player");

            Transform end = ui.endgamePvPPanel.transform;
            ui.noticeEndgameModePvP = Text("noticeEndgameModePvP", end);
            ui.score1EndPvP = Text("scorePlayer1EndPvP", end);
            ui.headShot1EndPvP = Text("headShotPlayer1EndPvP", end);
            ui.score2EndPvP = Text("scorePlayer2EndPvP", end);
            ui.headShot2EndPvP = Text("headShotPlayer2EndPvP", end);
            WiredButton(Ui("shareBtnEndGamePvP", end), ui, "PressedShareBtnEndGamePvP");
            WiredButton(Ui("replayBtnEndGamePvP", end), ui, "PressedReplayBtnEndGamePvP");
            WiredButton(Ui("homeBtnEndGamePvP", end), ui, "PressedHomeBtnEndGamePvP");
        }
    }
}
