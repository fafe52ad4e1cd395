using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scene1
    {
        /// <summary>The daily gift, the mission panel and the holiday boxes: the sizes of their arrays and their values.</summary>
        static void BuildDaily(DailyBonusManager daily, NoelManager noel)
        {
            foreach (string panel in new[] { "dailyBonusPanel", "dailyMissionPanel", "GetGiftDailyMissionPanel" })
            {
                GameObject go = Ui(panel, canvas, false);
                go.AddComponent<Image>();
                Set(daily, panel, go);
                panels[panel] = go.transform;
            }
            daily.gift = new Image[5];
            daily.check = new Image[5];
            daily.notDay = new GameObject[7];
            daily.notiGiftMission = new GameObject[7];
            daily.lockMission = new GameObject[6];
            daily.unLockMission = new GameObject[6];
            daily.btnGetGiftMission = new Image[6];
            daily.contentMission = new Text[6];
            daily.contentGoldMission = new Text[6];
            Set(daily, "goldBonus", new[] { 100, 200, 300, 400, 500 });
        }
    }
}
