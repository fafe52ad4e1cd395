using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>A button a clip grows from nothing: at scale 0 it has no area, so it takes no tap.</summary>
    public class GrownButton : Button
    {
        public override bool IsInteractable() => base.IsInteractable() && transform.localScale.x != 0f;
    }

    public static partial class Scene1
    {
        /// <summary>
        /// The boss run: the list panel with its row prefab, and the run-complete panel with the reward wheel (four gold
        /// slots and a bow slot, each with its highlight and its claimed mark), its buttons and the trade.
        /// </summary>
        static void BuildBlackList(UIManager ui)
        {
            // A row: the slide that comes in from the left, holding the boss's figure (its outfit goes in), its bow, the
            // defeated stamp (large until it drops onto the row) and the boss's name, in the order UIManager reads them.
            var row = new GameObject("contentBlackList", typeof(RectTransform));
            row.transform.SetParent(prefabs, false);
            row.AddComponent<AudioSource>().playOnAwake = false;
            var rowUI = row.AddComponent<BlackListUI>();
            rowUI.anim = row.AddComponent<Animator>();
            Transform slide = Ui("slide", row.transform).transform;
            slide.localPosition = new Vector3(-600f, 0f, 0f);
            GameObject figure = Ui("figure", slide);
            var skin = figure.AddComponent<AddOutfitStickMan>();
            skin.imgBody = new[] { Ui("body", figure.transform).AddComponent<Image>() };
            skin.torsoImg = new[] { Ui("torso", figure.transform).AddComponent<Image>() };
            Ui("bow", slide);
            Text stamp = Text("stamp", Ui("defeated", slide).transform);
            stamp.text = "DEFEATED";
            rowUI.defeatRect = (RectTransform)stamp.transform;
            stamp.transform.localScale = new Vector3(3f, 3f, 1f);
            Text("name", slide);
            ui.contentBlackList = row;

            Transform list = panels["blackListPanel"];
            ui.contentParentBlackList = Ui("contentParentBlackList", list).transform;
            WiredButton(Ui("blackListBtnMainPanel", panels["mainPanel"]), ui, "PressedBlackListBtnMainPanel");
            WiredButton(Ui("backBlackList", list), ui, "PressedBackBtnBlackListPanel");

            // The complete panel: the run's rows, and the wheel. Its clip, once told to run, grows the claim and refresh buttons.
            Transform complete = panels["completeBlackListPanel"];
            ui.contentCompleteBlackList = Ui("contentCompleteBlackList", complete).transform;
            Animator clip = ui.animCompleteBlackList = complete.gameObject.AddComponent<Animator>();
            Set(ui, "goldBonus", new[] { 50, 100, 150, 200 });
            Set(ui, "minRd", 20);
            Set(ui, "maxRd", 25);
            var goldTexts = new Text[4];
            ui.gift = new Image[5];
            ui.giftRewardedImg = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                Transform slot = Ui("slot" + i, complete).transform;
                if (i < 4) goldTexts[i] = Text("goldBonusTxt" + i, slot);
                else ui.bowCompleteBlackList = Ui("bowCompleteBlackList", slot);
                // The wheel's light over the slot, off until the spin reaches it.
                GameObject light = Ui("gift" + i, slot);
                light.AddComponent<TweenUI>();
                ui.gift[i] = light.AddComponent<Image>();
                Text("light" + i, light.transform).text = "<";
                light.SetActive(false);
                ui.giftRewardedImg[i] = Ui("giftRewardedImg" + i, slot, false);
                Text("claimed" + i, ui.giftRewardedImg[i].transform).text = "claimed";
            }
            Set(ui, "goldBonusTxt", goldTexts);

            ui.spinCompleteBlackList = Ui("spinCompleteBlackList", complete);
            ui.claimCompleteBlackList = GrownButton("claimCompleteBlackList", ui.spinCompleteBlackList.transform, ui, "PressedClaimBtnCompleteBlackList");
            ui.refreshCompleteBlackList = GrownButton("refreshCompleteBlackList", ui.spinCompleteBlackList.transform, ui, "PressedRefreshBtnCompleteBlackListPanel");
            ui.freeRefreshCompleteBlackList = Text("freeRefreshCompleteBlackList", ui.refreshCompleteBlackList.transform).gameObject;
            ui.freeRefreshCompleteBlackList.GetComponent<Text>().text = "free";
            ui.watchAdsRefreshCompleteBlackList = Text("watchAdsRefreshCompleteBlackList", ui.refreshCompleteBlackList.transform).gameObject;
            ui.watchAdsRefreshCompleteBlackList.GetComponent<Text>().text = "video";
            clip.AddClipEvent(0.5f, () =>
            {
                if (!clip.GetBool("IsRun")) return;
                ui.claimCompleteBlackList.transform.localScale = Vector3.one;
                ui.refreshCompleteBlackList.transform.localScale = Vector3.one;
            });

            // The trade: the slot's gold or bow on one side, the ladder's bow or double gold on the other.
            ui.tradeCompleteBlackList = Ui("tradeCompleteBlackList", complete, false);
            Transform trade = ui.tradeCompleteBlackList.transform;
            ui.coinFromTrade = Text("coinFromTrade", trade).gameObject;
            ui.coinFromTrade.GetComponent<Text>().text = "gold";
            ui.bowFromTrade = Ui("bowFromTrade", trade).transform;
            ui.bowToTradeParent = Ui("bowToTradeParent", trade).transform;
            ui.bowToTrade = Ui("bowToTrade", ui.bowToTradeParent).transform;
            ui.coinToTrade = Text("coinToTrade", trade).gameObject;
            ui.coinToTrade.GetComponent<Text>().text = "gold x2";
            WiredButton(Ui("yesTrade", trade), ui, "PressedYesTrade");
            WiredButton(Ui("noTrade", trade), ui, "PressedNoTrade");
            ui.spinAgain = WiredButton(Ui("spinAgainCompleteBlackList", complete, false), ui, "PressedSpinAgainCompleteBlackListPanel").gameObject;
            ui.backCompleteBlackList = WiredButton(Ui("backCompleteBlackList", complete, false), ui, "PressedBackBtnCompleteBlackListPanel").gameObject;
        }

        static GameObject GrownButton(string name, Transform parent, Object target, string method)
        {
            GameObject go = Ui(name, parent);
            go.transform.localScale = Vector3.zero;
            WiredButton(go.AddComponent<GrownButton>(), target, method);
            return go;
        }
    }
}
