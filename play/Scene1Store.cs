using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scene1
    {
        // Bow groups by index: 0-9 one arrow, 10-14 two one after another, 15-19 two together, 20-24 three one
        // after another, 25-29 three together; 30 VIP, 31 starter pack, 32-33 holiday pack, 34 the week's reward.
        static readonly int[] fireBows = { 3, 8, 12, 17, 22, 27, 30, 32 };
        static readonly int[] iceBows = { 4, 9, 13, 18, 23, 28, 33 };
        static readonly int[] bombBows = { 5, 14, 19, 24, 29, 31, 34 };
        static readonly string[] specialBowNames = { "VIP Bow", "Starter Bow", "Pine Bow", "Reindeer Bow", "Champion Bow" };

        public static string BowName(int i) => i < 30 ? "Bow " + (i + 1) : specialBowNames[i - 30];

        /// <summary>The bows: one prefab each for GameController and Manager, and its slot in the bow store.</summary>
        static void BuildBows(GameController game, Manager manager, UIManager ui)
        {
            game.bows = new GameObject[BowCount];
            Transform content = Ui("contentBowStorePanel", panels["bowStorePanel"]).transform;
            ui.contentBowStorePanel = content;
            Transform page = null;
            for (int i = 0; i < BowCount; i++)
            {
                GameObject prefab = BowPrefab(i);
                var bow = prefab.GetComponent<BowScript>();
                bow.damage = 1f + i * 0.1f;
                bow.range = 3 + i / 5;
                bow.isDoubleArrowDiscrete = i >= 10 && i < 15;
                bow.isDoubleArrowTogether = i >= 15 && i < 20;
                bow.isTrippleArrowDiscrete = i >= 20 && i < 25;
                bow.isTrippleArrowTogether = i >= 25 && i < 30;
                bow.isFireArrow = System.Array.IndexOf(fireBows, i) >= 0;
                bow.isIceArrow = System.Array.IndexOf(iceBows, i) >= 0;
                bow.isBombArrow = System.Array.IndexOf(bombBows, i) >= 0;
                bow.timeDie = bow.isFireArrow ? 3f : 0f;
                bow.timeFreeze = bow.isIceArrow ? 2f : 0f;
                bow.damageFreeze = bow.isIceArrow ? 0.5f : 0f;
                bow.idAnim = (i + 1).ToString();
                bow.bowUI = Prefab("BowUI " + i);
                bow.arrowUI = Prefab("ArrowUI " + i);
                game.bows[i] = prefab;

                if (i % 6 == 0) page = Ui("page" + i / 6, content).transform;
                var slot = Ui("bowUI" + i, page).AddComponent<BowUI>();
                slot.ID = i;
                slot.IDAnim = bow.idAnim;
                slot.nameBow = BowName(i);
                slot.damage = Mathf.RoundToInt(bow.damage * 10);
                slot.range = bow.range;
                slot.character = bow.bowUI;
                slot.isVipAccess = i == 30;
                slot.isStarterPack = i == 31;
                slot.isNoel = i == 32 || i == 33;
                slot.isDailyMission = i == 34;
                slot.unLockColor = Color.white;
                slot.lockColor = Color.gray;
                Ui("HetTenDep", slot.transform).tag = "HetTenDep";
                ui.bowUI.Add(slot);
            }
            manager.bows = game.bows;
            Carousel(panels["bowStorePanel"], content, false, new[] { 500, 1000, 1500, 2000, 2500, 0 });
        }

        /// <summary>A store's carousel: six slots a page, each page's price of a random unlock (0: none).</summary>
        static void Carousel(Transform panel, Transform content, bool isOutfit, int[] prices)
        {
            var scroll = panel.gameObject.AddComponent<SuperScrollUI>();
            scroll.valueAccessory = prices;
            Set(scroll, "isOutfit", isOutfit);
            Set(scroll, "sizeX", 600);
            Set(scroll, "contentScroll", (RectTransform)content);
            Set(scroll, "scrollHorizontal", new Image[prices.Length]);
            GameObject unlock = Ui("unlock", panel);
            unlock.AddComponent<Image>();
            unlock.AddComponent<Animator>();
            Set(scroll, "unlock", unlock);
            scroll.randomSpin = Ui("randomSpin", panel);
            scroll.randomSpin.AddComponent<Image>();
            scroll.randomSpin.AddComponent<TweenUI>();
        }

        // Outfit missions by index: what unlocks the outfit and how much of it; 18 and 19 come with the packs.
        static readonly (MissionToAchiveOutFit mission, int count)[] outfitMissions =
        {
            (MissionToAchiveOutFit.KillNEnemy, 10), (MissionToAchiveOutFit.HeadshotNTime, 5), (MissionToAchiveOutFit.ShootNArrow, 50),
            (MissionToAchiveOutFit.PlayGameNDays, 2), (MissionToAchiveOutFit.KillNBoss, 3), (MissionToAchiveOutFit.EarnGold, 1000),
            (MissionToAchiveOutFit.KillNEnemy, 50), (MissionToAchiveOutFit.HeadshotNTime, 20), (MissionToAchiveOutFit.ShootNArrow, 200),
            (MissionToAchiveOutFit.PlayGameNDays, 4), (MissionToAchiveOutFit.KillNBoss, 8), (MissionToAchiveOutFit.EarnGold, 5000),
            (MissionToAchiveOutFit.KillNEnemy, 150), (MissionToAchiveOutFit.HeadshotNTime, 60), (MissionToAchiveOutFit.ShootNArrow, 600),
            (MissionToAchiveOutFit.PlayGameNDays, 7), (MissionToAchiveOutFit.KillNBoss, 15), (MissionToAchiveOutFit.EarnGold, 20000),
            (MissionToAchiveOutFit.None, 1), (MissionToAchiveOutFit.None, 1),
        };

        /// <summary>The outfits: one prefab each for GameController and Manager, and its slot in the outfit store.</summary>
        static void BuildOutfits(GameController game, Manager manager, UIManager ui)
        {
            game.outfitOfPlayers = new OutfitOfPlayer[OutfitCount];
            Transform content = Ui("contentOutfitPanel", panels["outfitPanel"]).transform;
            ui.contentOutfitPanel = content;
            Transform page = null;
            for (int i = 0; i < OutfitCount; i++)
            {
                var outfit = Prefab("Outfit " + i).AddComponent<OufitController>();
                outfit.idAnim = (i + 1).ToString();
                outfit.nameOutfit = i == 18 ? "VIP Armor" : i == 19 ? "Santa" : "Outfit " + (i + 1);
                outfit.skin = Color.white;
                outfit.hpAdded = 2 + i;
                outfit.hpUpgraded = 1f;
                outfit.costUpgrade = 100 + 50 * i;
                outfit.outfitUI = Prefab("OutfitUI " + i);
                game.outfitOfPlayers[i] = new OutfitOfPlayer { outfit = outfit.gameObject };

                if (i % 6 == 0) page = Ui("page" + i / 6, content).transform;
                var slot = Ui("outfitUI" + i, page).AddComponent<AccessoryUI>();
                slot.ID = i + 1;
                slot.IDAnim = outfit.idAnim;
                slot.nameOutfit = outfit.nameOutfit;
                slot.missionToAchiveOutFit = outfitMissions[i].mission;
                slot.countMission = outfitMissions[i].count;
                slot.isVipAccess = i == 18;
                slot.isNoel = i == 19;
                slot.character = outfit.outfitUI;
                slot.unLockColor = Color.white;
                slot.lockColor = Color.gray;
                Ui("HetTenDep", slot.transform).tag = "HetTenDep";
                ui.outfitUI.Add(slot);
            }
            manager.outfitOfPlayers = game.outfitOfPlayers;
            Carousel(panels["outfitPanel"], content, true, new[] { 500, 1500, 3000, 0 });
        }

        /// <summary>The colours, the VIP cards and the fixed-length arrays the store panels index.</summary>
        static void BuildStoreExtras(UIManager ui)
        {
            ui.colorLevelUpgrade = new[] { Color.white, Color.green, Color.yellow };
            ui.colorLevelHp = new[] { Color.gray, Color.green, Color.yellow, Color.red, Color.blue, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white };
            ui.enoughUpgrade = Color.green;
            ui.canUpgrade = Color.yellow;
            ui.notCanUpgrade = Color.gray;
            ui.contentVipAccess = (RectTransform)Ui("contentVipAccess", panels["vipAccessPanel"]).transform;
            for (int i = 0; i < 4; i++)
                ((RectTransform)Ui("card" + i, ui.contentVipAccess).transform).anchoredPosition = new Vector2(400 * i, 0);
            ui.gift = new Image[5];
            ui.giftRewardedImg = new GameObject[5];
            ui.bowParentWatchAdsBonusPanel = new Transform[5];
            ui.glowBtntWatchAdsBonusPanel = new GameObject[5];
            ui.btnTabWatchAdsBonusPanel = new GameObject[5];
            Transform watchAds = panels["watchAdsBonusPanel"];
            ui.contentWatchAdsBonusPanel = Ui("contentWatchAdsBonusPanel", watchAds).transform;
            ui.raycastWatchAdsBonusPanel = Text("raycastWatchAdsBonusPanel", watchAds);
            ui.raycastWatchAdsBonusPanel.gameObject.AddComponent<TweenUI>();
            for (int i = 0; i < 5; i++)
            {
                Ui("tier" + i, ui.contentWatchAdsBonusPanel);
                GameObject tab = Ui("btnTabWatchAdsBonusPanel" + i, watchAds);
                tab.AddComponent<TweenUI>();
                ui.btnTabWatchAdsBonusPanel[i] = tab;
                GameObject gift = Ui("gift" + i, panels["completeBlackListPanel"]);
                gift.AddComponent<TweenUI>();
                ui.gift[i] = gift.AddComponent<Image>();
            }
            ui.claimTabWatchAdsBonusPanel = new GameObject[5];
            ui.unClaimTabWatchAdsBonusPanel = new GameObject[5];
            ui.amountArrowBowStore = new Image[5];
            ui.progressHpOutfitStore = new Image[10];
            ui.progressDamageOutfitStore = new Image[10];
            ui.progressDamageBowStore = new Image[10];
            ui.progressHealthBowStore = new Image[10];
            ui.soundSettingPanel = new GameObject[2];
            ui.musicSettingPanel = new GameObject[2];
        }
    }
}
