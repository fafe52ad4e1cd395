using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>A button under a cover image: while the cover shows, it takes the pointer and the button can't be pressed.</summary>
    public class CoveredButton : Button
    {
        public GameObject cover;

        public override bool IsInteractable() => base.IsInteractable() && !cover.activeInHierarchy;
    }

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
            Transform bonus = panels["dailyBonusPanel"], missions = panels["dailyMissionPanel"], home = panels["mainPanel"];

            // The login gift: five slots with their check marks, the bow of the fifth gift, and OK.
            daily.gift = new Image[5];
            daily.check = new Image[5];
            for (int i = 0; i < 5; i++)
            {
                daily.gift[i] = Ui("gift" + i, bonus).AddComponent<Image>();
                daily.check[i] = Ui("check" + i, daily.gift[i].transform).AddComponent<Image>();
            }
            daily.defaultColor = Color.white;
            daily.selectedColor = new Color(1f, 0.85f, 0.2f, 1f);
            Set(daily, "goldBonus", new[] { 100, 200, 300, 400, 500 });
            daily.okBtn = WiredButton(Ui("okBtn", bonus), daily, "GetGiftDaily").gameObject;

            // The mission icon on the home panel, with its badge while a mission can be claimed.
            daily.iconDailyMission = WiredButton(Ui("iconDailyMission", home), daily, "PressedBtnMissionMainPanel").gameObject;
            daily.haveGiftMission = Ui("haveGiftMission", daily.iconDailyMission.transform, false);
            daily.haveGiftMission.AddComponent<Image>();

            // The mission panel: seven day tabs with their covers and red dots, six mission rows, the score bar and its reward.
            daily.notDay = new GameObject[7];
            daily.notiGiftMission = new GameObject[7];
            for (int d = 0; d < 7; d++)
            {
                Transform tab = WiredButton(Ui("dayTab" + d, missions), daily, "LoadDataMission", d).transform;
                daily.notDay[d] = Ui("notDay" + d, tab);
                daily.notiGiftMission[d] = Ui("notiGiftMission" + d, tab, false);
            }
            daily.lockMission = new GameObject[6];
            daily.unLockMission = new GameObject[6];
            daily.btnGetGiftMission = new Image[6];
            daily.contentMission = new Text[6];
            daily.contentGoldMission = new Text[6];
            for (int i = 0; i < 6; i++)
            {
                Transform row = Ui("mission" + i, missions).transform;
                daily.contentMission[i] = Text("contentMission" + i, row);
                daily.contentGoldMission[i] = Text("contentGoldMission" + i, row);
                daily.lockMission[i] = Ui("lockMission" + i, row);
                daily.unLockMission[i] = Ui("unLockMission" + i, row);
                daily.btnGetGiftMission[i] = Ui("btnGetGiftMission" + i, row).AddComponent<Image>();
                var claim = daily.unLockMission[i].AddComponent<CoveredButton>();
                claim.cover = daily.btnGetGiftMission[i].gameObject;
                WiredButton(claim, daily, "PressedGetGoldMission", i);
            }
            daily.lockGift = new Color(0.5f, 0.5f, 0.5f, 1f);
            daily.unlockGift = Color.white;
            daily.rewardBtn = WiredButton(Ui("rewardBtn", missions), daily, "PressedRewardButton").image;
            daily.skeletonGraphicDailyMissionPanel = Ui("skeletonGraphicDailyMissionPanel", daily.rewardBtn.transform).AddComponent<SkeletonGraphic>();
            daily.infoGiftCompleteMission = Ui("infoGiftCompleteMission", missions, false);
            WiredButton(Ui("backDailyMission", missions), daily, "PressedBackBtnDailyMissionPanel");
            Transform getGift = panels["GetGiftDailyMissionPanel"];
            daily.skeletonGraphicGetGiftPanel = Ui("skeletonGraphicGetGiftPanel", getGift).AddComponent<SkeletonGraphic>();
            WiredButton(Ui("claimGiftDailyMission", getGift), daily, "PressedClaimGiftDailyMission");

            // The holiday boxes on the home panel: a box is its button; its timer and its reward label each sit in a holder.
            int[] minutes = { 1, 3, 5 };
            for (int n = 1; n <= 3; n++)
            {
                GameObject box = Ui("giftNoel" + n, home);
                var anim = box.AddComponent<SkeletonGraphic>();
                Set(noel, "giftAnim" + n, anim);
                var button = box.AddComponent<Button>();
                button.targetGraphic = anim;
                button.onClick.AddPersistentListener(noel, "PressedGiftBtnNoel", n);
                Set(noel, "timeGiftTxt" + n, Text("timeGiftTxt" + n, Ui("timeGift" + n, box.transform).transform));
                Set(noel, "giftTxt" + n, Text("giftTxt" + n, Ui("reward" + n, box.transform).transform));
                Set(noel, "timeGift" + n, minutes[n - 1]);
            }
        }
    }
}
