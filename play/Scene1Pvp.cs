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
        static void BuildPvp(GameController game, Manager manager, UIManager ui)
        {
            // A match lasts one minute.
            game.timeMode2Player = 1;
            ui.mode2PlayerPanel.AddComponent<Mode2PlayerController>().timeMode2Player = game.timeMode2Player;
            PvpButton("mode2PlayerBtnMainPanel", ui.mainPanel.transform, ui, "PressedMode2PlayerBtnMainPanel");

            // Under control 0 player 1 stands on the left, so its score is the left one.
            Transform match = ui.mode2PlayerPanel.transform;
            ui.timeMode2PlayerTxt = Text("timeMode2PlayerTxt", match);
            ui.scorePlayer1TxtMode2Player = Text("scoreLeftMode2Player", match);
            ui.scorePlayer2TxtMode2Player = Text("scoreRightMode2Player", match);
            PvpButton("backBtnMode2Player", match, ui, "PressedBackBtnMode2Player");

            Transform end = ui.endgamePvPPanel.transform;
            ui.noticeEndgameModePvP = Text("noticeEndgameModePvP", end);
            ui.score1EndPvP = Text("scorePlayer1EndPvP", end);
            ui.headShot1EndPvP = Text("headShotPlayer1EndPvP", end);
            ui.score2EndPvP = Text("scorePlayer2EndPvP", end);
            ui.headShot2EndPvP = Text("headShotPlayer2EndPvP", end);
            PvpButton("shareBtnEndGamePvP", end, ui, "PressedShareBtnEndGamePvP");
            PvpButton("replayBtnEndGamePvP", end, ui, "PressedReplayBtnEndGamePvP");
            PvpButton("homeBtnEndGamePvP", end, ui, "PressedHomeBtnEndGamePvP");
        }

        /// <summary>A button with its image, wired to target's method as the scene wires its onClick.</summary>
        static void PvpButton(string name, Transform parent, Object target, string method)
        {
            GameObject go = Ui(name, parent);
            var button = go.AddComponent<Button>();
            button.targetGraphic = go.AddComponent<Image>();
            button.onClick.AddPersistentListener(target, method);
        }
    }
}
