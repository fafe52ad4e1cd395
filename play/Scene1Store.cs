using Spine.Unity;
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

        // The special bows stand in groups of their own after the five pages, each with its label: OnStartBowStorePanel
        // reads a group of two as the VIP, starter-pack or weekly bow and a group of three as the holiday pair.
        static readonly string[] specialBowGroups = { "vipBow", "starterPackBow", "noelBows", null, "dailyBow" };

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

                if (i < 30 ? i % 6 == 0 : i != 33) page = Ui(i < 30 ? "page" + i / 6 : specialBowGroups[i - 30], content).transform;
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
                slot.unLockColorTxt = Color.black;
                slot.lockColorTxt = Color.white;
                Ui("HetTenDep", slot.transform).tag = "HetTenDep";
                ui.bowUI.Add(slot);
                if (i >= 30 && i != 32) Ui("label", page);
            }
            manager.bows = game.bows;
            Transform panel = panels["bowStorePanel"];
            ui.infoObjBowStorePanel = Carousel(panel, content, false, new[] { 500, 1000, 1500, 2000, 2500, 0 }, "infoObjBowStorePanel");
            ui.infoCharBowStorePanel = Ui("infoCharBowStorePanel", panel, false);

            // The equipped bow turning in its window, shown from the start as the scene has it; its arrow beside it.
            GameObject anim = Ui("animBowSelectedBowStore", panel);
            ui.animBowSelectedBowStore = anim.AddComponent<Animator>();
            var turn = anim.AddComponent<BowUIAnim>();
            turn.timeMove = 2f;
            turn.timeFire = 1f;
            ui.bowParentSelectedBowStore = Ui("bowParentSelectedBowStore", anim.transform).transform;
            ui.arrowParentSelectedBowStore = Ui("arrowParentSelectedBowStore", anim.transform).transform;
            game.bows[0].GetComponent<BowScript>().bowUI.Spawn(ui.bowParentSelectedBowStore);
            game.bows[0].GetComponent<BowScript>().arrowUI.Spawn(ui.arrowParentSelectedBowStore);

            // The buttons whose look tells whether they can be pressed.
            ui.upgradeBtnBowStore = StoreButton("upgradeBtnBowStore", panel, ui, "PressedUpgraBowBowStore");
            ui.infoUpgradeBtnBowStore = StoreButton("infoUpgradeBtnBowStore", ui.infoCharBowStorePanel.transform, ui, "PressedUpgraBowBowStore");
            ui.watchAdsBowStorePanel = StoreButton("watchAdsBowStorePanel", panel, ui, "PressedWatchVideoBowStorePanel").gameObject;
        }

        /// <summary>A button wired to target's method, as the scene wires its onClick; its image says whether it takes the pointer.</summary>
        static Image StoreButton(string name, Transform parent, Object target, string method) =>
            WiredButton(Ui(name, parent), target, method).image;

        /// <summary>
        /// A store's carousel: six slots a page, each page's price of a random unlock (0: none). The panel is the scroll
        /// view: a drag over it moves the content and tells the carousel. Returns the info bubble that follows a picked slot.
        /// </summary>
        static GameObject Carousel(Transform panel, Transform content, bool isOutfit, int[] prices, string info)
        {
            var scroll = panel.gameObject.AddComponent<SuperScrollUI>();
            scroll.valueAccessory = prices;
            Set(scroll, "isOutfit", isOutfit);
            Set(scroll, "sizeX", 600);
            Set(scroll, "contentScroll", (RectTransform)content);
            Set(scroll, "scrollHorizontal", new Image[prices.Length]);
            Set(scroll, "isContent", Color.white);
            Set(scroll, "notContent", Color.gray);
            scroll.scroll = panel.gameObject.AddComponent<ScrollRect>();
            scroll.scroll.content = (RectTransform)content;
            scroll.scroll.vertical = false;
            scroll.scroll.onValueChanged.AddPersistentListener(scroll, "OnValueScrollChanged");
            GameObject bubble = Ui(info, panel, false);
            bubble.tag = "Info";
            bubble.AddComponent<Image>();
            bubble.AddComponent<InfoCharStoreUI>();
            Set(scroll, "infoObj", bubble);
            GameObject unlock = StoreButton("unlock", panel, scroll, "PressedUnlockBowBtn").gameObject;
            unlock.AddComponent<Animator>();
            Set(scroll, "unlock", unlock);
            scroll.randomSpin = Ui("randomSpin", panel);
            scroll.randomSpin.AddComponent<Image>();
            scroll.randomSpin.AddComponent<TweenUI>();
            return bubble;
        }

        // Outfit missions by index: what unlocks the outfit and how much of it. The first two pages unlock by their missions;
        // the third has none, as its page price buys a random one (a page with a price hides its missions); 18 and 19
        // come with the packs.
        static readonly (MissionToAchiveOutFit mission, int count)[] outfitMissions =
        {
            (MissionToAchiveOutFit.KillNEnemy, 10), (MissionToAchiveOutFit.HeadshotNTime, 5), (MissionToAchiveOutFit.ShootNArrow, 50),
            (MissionToAchiveOutFit.PlayGameNDays, 2), (MissionToAchiveOutFit.KillNBoss, 3), (MissionToAchiveOutFit.EarnGold, 1000),
            (MissionToAchiveOutFit.KillNEnemy, 50), (MissionToAchiveOutFit.HeadshotNTime, 20), (MissionToAchiveOutFit.ShootNArrow, 200),
            (MissionToAchiveOutFit.PlayGameNDays, 4), (MissionToAchiveOutFit.KillNBoss, 8), (MissionToAchiveOutFit.EarnGold, 5000),
            (MissionToAchiveOutFit.None, 1), (MissionToAchiveOutFit.None, 1), (MissionToAchiveOutFit.None, 1),
            (MissionToAchiveOutFit.None, 1), (MissionToAchiveOutFit.None, 1), (MissionToAchiveOutFit.None, 1),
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

                // The VIP and holiday outfits stand in groups of their own with their label, after the three pages.
                if (i >= 18 || i % 6 == 0) page = Ui(i < 18 ? "page" + i / 6 : i == 18 ? "vipOutfit" : "noelOutfit", content).transform;
                var slot = Ui("outfitUI" + i, page).AddComponent<AccessoryUI>();
                slot.ID = i + 1;
                slot.IDAnim = outfit.idAnim;
                slot.nameOutfit = outfit.nameOutfit;
                slot.missionToAchiveOutFit = outfitMissions[i].mission;
                slot.countMission = outfitMissions[i].count;
                slot.isVipAccess = i == 18;
                slot.isNoel = i == 19;
                slot.unLockColor = Color.white;
                slot.lockColor = Color.gray;
                // The mission and its progress bar share a row, which hides once the outfit is usable.
                Transform row = Ui("missionRow", slot.transform).transform;
                slot.mission = Text("mission", row);
                slot.progressBar = Ui("progressBar", row).AddComponent<Image>();
                Ui("HetTenDep", slot.transform).tag = "HetTenDep";
                ui.outfitUI.Add(slot);
                if (i >= 18) Ui("label", page);
            }
            manager.outfitOfPlayers = game.outfitOfPlayers;
            Transform panel = panels["outfitPanel"];
            ui.infoObjOutfitPanel = Carousel(panel, content, true, new[] { 0, 0, 1500, 0 }, "infoObjOutfitPanel");
            ui.infoCharOutfitPanel = Ui("infoCharOutfitPanel", panel, false);
            ui.upgradeBtnOutfitStore = StoreButton("upgradeBtnOutfitStore", panel, ui, "PressedUpgradeOutfitStore");
            ui.watchAdsOutfitPanel = StoreButton("watchAdsOutfitPanel", panel, ui, "PressedWatchVideooutfitPanel").gameObject;
            ui.animOutfit = StoreSkeleton("animOutfit", panel);
        }

        /// <summary>A Spine character in the UI, with its arrow and bow slots.</summary>
        static SkeletonGraphicAnimtion StoreSkeleton(string name, Transform parent, bool active = true)
        {
            GameObject go = Ui(name, parent, active);
            go.AddComponent<SkeletonGraphic>();
            var anim = go.AddComponent<SkeletonGraphicAnimtion>();
            Set(anim, "attachments", new System.Collections.Generic.List<SlotRegionPair> { new SlotRegionPair { slot = "arrow" }, new SlotRegionPair { slot = "bow" } });
            return anim;
        }

        // The VIP benefits, one card each, in the order of UIManager.curBenefitVipAccess % 4.
        static readonly string[] vipBenefits = { "Armor", "DailyGift", "Money", "RemoveAds" };

        /// <summary>
        /// The colours, the VIP cards, the new-item popup, the home panel's pack and bonus buttons, the watch-ads ladder and
        /// the fixed-length arrays the store panels index.
        /// </summary>
        static void BuildStoreExtras(UIManager ui)
        {
            ui.colorLevelUpgrade = new[] { Color.white, Color.green, Color.yellow };
            ui.colorLevelHp = new[] { Color.gray, Color.green, Color.yellow, Color.red, Color.blue, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white, Color.white };
            ui.enoughUpgrade = Color.green;
            ui.canUpgrade = Color.yellow;
            ui.notCanUpgrade = Color.gray;
            // The VIP carousel: four cards 581 apart, each pulsing with its glow and its info while it is the one shown.
            panels["vipAccessPanel"].gameObject.AddComponent<VipAccessScroll>();
            ui.contentVipAccess = (RectTransform)Ui("contentVipAccess", panels["vipAccessPanel"]).transform;
            for (int i = 0; i < 4; i++)
            {
                GameObject card = Ui("card" + i, ui.contentVipAccess);
                ((RectTransform)card.transform).anchoredPosition = new Vector2(581 * i, 0);
                card.AddComponent<TweenUI>();
                Set(ui, "outerGlow" + vipBenefits[i], Ui("outerGlow" + vipBenefits[i], card.transform, false));
                Set(ui, "info" + vipBenefits[i], Ui("info" + vipBenefits[i], card.transform, false));
            }

            // The new bow or outfit popup: the bow or the character it shows, its name, and its sound.
            Transform newWeapon = ui.getNewWeaponPanel.transform;
            newWeapon.gameObject.AddComponent<AudioSource>();
            ui.newBowPanel = Ui("newBowPanel", newWeapon, false);
            ui.effectNewBow = Ui("effectNewBow", newWeapon, false);
            ui.newBowGetNewWeaponPanel = Ui("newBowGetNewWeaponPanel", ui.newBowPanel.transform).transform;
            ui.nameNewWeapon = Text("nameNewWeapon", newWeapon);
            ui.animGetNewWeapon = StoreSkeleton("animGetNewWeapon", newWeapon, false);

            // The home panel's buttons to the VIP offer, the packs and the bonus ladder, hidden once used up.
            Transform home = panels["mainPanel"];
            ui.vipAccessMainPanel = StoreButton("vipAccessMainPanel", home, ui, "PressedVipAccessBtnMainPanel").gameObject;
            ui.iconStarterPack = StoreButton("iconStarterPack", home, ui, "OnStartStarterPackPanel").gameObject;
            ui.iconNoelPack = StoreButton("iconNoelPack", home, ui, "PressedNoelPackBtnMainPanel").gameObject;
            ui.watchAdsBonusIcon = StoreButton("watchAdsBonusIcon", home, ui, "PressedWatchAdsBonusMainPanel").gameObject;
            ui.watchAdsBonusIconWinPanel = StoreButton("watchAdsBonusIconWinPanel", panels["endWinModeCampainPanel"], ui, "PressedWatchAdsBonusMainPanel").gameObject;
            ui.watchAdsBonusIconLosePanel = StoreButton("watchAdsBonusIconLosePanel", panels["endLoseModeCampainPanel"], ui, "PressedWatchAdsBonusMainPanel").gameObject;

            // The watch-ads ladder: five tiers, each with its bow holder, its tab, and the arrows between them.
            ui.bowParentWatchAdsBonusPanel = new Transform[5];
            ui.glowBtntWatchAdsBonusPanel = new GameObject[5];
            ui.btnTabWatchAdsBonusPanel = new GameObject[5];
            Transform watchAds = panels["watchAdsBonusPanel"];
            ui.contentWatchAdsBonusPanel = Ui("contentWatchAdsBonusPanel", watchAds).transform;
            // The watch button: its label takes the pointer only on the tier that can be claimed.
            ui.raycastWatchAdsBonusPanel = Text("raycastWatchAdsBonusPanel", watchAds);
            ui.raycastWatchAdsBonusPanel.gameObject.AddComponent<TweenUI>();
            var watch = ui.raycastWatchAdsBonusPanel.gameObject.AddComponent<Button>();
            watch.targetGraphic = ui.raycastWatchAdsBonusPanel;
            watch.onClick.AddPersistentListener(ui, "PressedWatchAdsBonusBtn");
            ui.leftBtnWatchAdsBonusPanel = StoreButton("leftBtnWatchAdsBonusPanel", watchAds, ui, "PressedLeftBtnWatchAdsBonusPanel").transform;
            ui.rightBtnWatchAdsBonusPanel = StoreButton("rightBtnWatchAdsBonusPanel", watchAds, ui, "PressedRightBtnWatchAdsBonusPanel").transform;
            for (int i = 0; i < 5; i++)
            {
                ui.bowParentWatchAdsBonusPanel[i] = Ui("bowParentWatchAdsBonusPanel" + i, Ui("tier" + i, ui.contentWatchAdsBonusPanel).transform).transform;
                GameObject tab = Ui("btnTabWatchAdsBonusPanel" + i, watchAds);
                tab.AddComponent<TweenUI>();
                tab.AddComponent<Button>().onClick.AddPersistentListener(ui, "PressedTabBtnWatchAdsBonusPanel", i);
                ui.btnTabWatchAdsBonusPanel[i] = tab;
            }
            ui.claimTabWatchAdsBonusPanel = new GameObject[5];
            ui.unClaimTabWatchAdsBonusPanel = new GameObject[5];
            ui.amountArrowBowStore = new Image[5];
            ui.progressHpOutfitStore = new Image[10];
            ui.progressDamageOutfitStore = new Image[10];
            ui.progressDamageBowStore = new Image[10];
            ui.progressHealthBowStore = new Image[10];
        }
    }
}
