using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Scene 1, the game: the managers in their Awake order, the canvas with its panels, the prefabs and the
    /// data assets, with the values the jobs read; every other engine reference is a blank object.
    /// </summary>
    public static partial class Scene1
    {
        public const int BowCount = 35, OutfitCount = 20;

        static Transform canvas, prefabs;
        static readonly Dictionary<string, Transform> panels = new Dictionary<string, Transform>();

        public static void Build()
        {
            panels.Clear();
            prefabs = new GameObject("Prefabs").transform;
            PlayerLoop.MarkPrefab(prefabs.gameObject);

            var gameObject = new GameObject("GameController");
            gameObject.AddComponent<AudioSource>();
            gameObject.AddComponent<SoundAndAudioManager>();
            var game = gameObject.AddComponent<GameController>();

            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);

            var language = new GameObject("LanguageManager").AddComponent<LanguageManager>();
            var manager = new GameObject("Manager").AddComponent<Manager>();
            new GameObject("UpgradeManager").AddComponent<UpgradeManager>();
            var daily = new GameObject("DailyBonusManager").AddComponent<DailyBonusManager>();
            var noel = new GameObject("NoelManager").AddComponent<NoelManager>();
            new GameObject("UICommunicator").AddComponent<UICommunicator>();
            var crossPromotion = new GameObject("CrossPromotionManager").AddComponent<CrossPromotionManager>();
            var banner = new GameObject("BannerManager").AddComponent<BannerManager>();

            canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
            canvas.gameObject.AddComponent<Canvas>();
            var uiObject = new GameObject("UIManager", typeof(RectTransform));
            uiObject.AddComponent<AudioSource>();
            var ui = uiObject.AddComponent<UIManager>();
            ui.canvas = canvas;
            MakePanels(ui);

            language.dataLanguage = Load<ScriptableObjectLanguage>("Language.json");
            daily.scriptableObjectMission = Load<ScriptableObjectMission>("Missions.json");
            daily.scriptableObjectWeekMission = Load<ScriptableObjectWeekMission>("WeekMissions.json");

            game.bg = new[] { Blanks.Sprite };
            game.cloud1 = new[] { Blanks.Sprite };
            game.cloud2 = new[] { Blanks.Sprite };
            BuildBows(game, manager, ui);
            BuildOutfits(game, manager, ui);
            BuildStoreExtras(ui);
            BuildSettings(ui, language);
            BuildDaily(daily, noel);
            BuildFighters(manager, ui, noel);
            BuildExtras(ui, crossPromotion, banner);
            BuildBlackList(ui);
            BuildPvp(game, ui);
            BuildButtons(ui, crossPromotion);

            // The timed gift takes a tap only while it is open (its image takes the pointer).
            ui.giftMainPanel = Ui("giftMainPanel", panels["mainPanel"]).AddComponent<Image>();
            WiredButton(ui.giftMainPanel.gameObject, ui, "PressedGiftBtnMainPanel");

            // The gold popup's clip ends by calling EndAnimation.End, which pays the gold it shows.
            GameObject popup = ui.EffectGoldGiftPanel;
            popup.AddComponent<EndAnimation>().goldAddCoin = ui.goldAddEffectGoldGift = Text("goldAddEffectGoldGift", popup.transform);
            popup.AddComponent<Animator>().AddClipEvent(1f, "End");

            Blanks.parentOf = ParentOf;
            var scripts = new List<Component>();
            foreach (GameObject root in new[] { gameObject, camera, language.gameObject, manager.gameObject, daily.gameObject, noel.gameObject,
                crossPromotion.gameObject, banner.gameObject, uiObject, canvas.gameObject, prefabs.gameObject })
                scripts.AddRange(root.GetComponentsInChildren<MonoBehaviour>(true));
            Blanks.Fill(scripts);
        }

        /// <summary>Sets a serialized field, private ones too.</summary>
        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>The sound and music switches: the object at index 0 shows while the setting is on, the one at 1 while it is off.</summary>
        static void BuildSettings(UIManager ui, LanguageManager language)
        {
            ui.soundSettingPanel = new GameObject[2];
            ui.musicSettingPanel = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                string state = i == 0 ? "On" : "Off";
                ui.soundSettingPanel[i] = Ui("sound" + state, panels["settingPanel"]);
                ui.musicSettingPanel[i] = Ui("music" + state, panels["settingPanel"]);
            }
            language.onSound = Text("onSound", ui.soundSettingPanel[0].transform);
            language.offSound = Text("offSound", ui.soundSettingPanel[1].transform);
            language.onMusic = Text("onMusic", ui.musicSettingPanel[0].transform);
            language.offMusic = Text("offMusic", ui.musicSettingPanel[1].transform);
        }

        static T Load<T>(string file) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)), asset);
            return asset;
        }

        /// <summary>A prefab: made under the prefab holder, so it never wakes; its clones do.</summary>
        static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(prefabs, false);
            return go;
        }

        static GameObject Ui(string name, Transform parent, bool active = true)
        {
            GameObject go = Blanks.Make(name, parent);
            go.SetActive(active);
            return go;
        }

        static Text Text(string name, Transform parent) => Ui(name, parent).AddComponent<Text>();

        /// <summary>
        /// Makes the object a button (with an image unless it has one) wired to target's method, with a fixed argument if
        /// given, as the scene wires its onClick.
        /// </summary>
        static Button WiredButton(GameObject go, UnityEngine.Object target, string method, object argument = null) =>
            WiredButton(go.AddComponent<Button>(), target, method, argument);

        static T WiredButton<T>(T button, UnityEngine.Object target, string method, object argument = null) where T : Button
        {
            button.targetGraphic = button.GetComponent<Image>() ?? button.gameObject.AddComponent<Image>();
            if (argument == null) button.onClick.AddPersistentListener(target, method);
            else button.onClick.AddPersistentListener(target, method, argument);
            return button;
        }

        // UIManager's panels, from the bottom of the canvas to the top as the scene draws them: the screens, the end panels
        // over the round's HUD, the run's wheel over the win panel, then the popups. The daily panels and the consent
        // panel come after them.
        static readonly string[] drawOrder =
        {
            "mainPanel", "modeCampainPanel", "mode2PlayerPanel", "bowStorePanel", "outfitPanel", "coinStorePanel", "blackListPanel",
            "endLoseModeCampainPanel", "endWinModeCampainPanel", "endgamePvPPanel", "completeBlackListPanel", "revivePanel", "settingPanel",
            "vipAccessPanel", "starterPackPanel", "noelPackPanel", "takePhotoPanel", "ratePanel", "watchAdsBonusPanel", "getVideoRewardPanel",
            "recompensePanel", "upgradeBowPanel", "getNewWeaponPanel", "goldPanel", "EffectGoldGiftPanel",
        };

        // The round's HUDs, the gold bar, the gold popup and the photo panel: their backgrounds take no pointer, so they cover nothing.
        static readonly string[] openPanels = { "modeCampainPanel", "mode2PlayerPanel", "goldPanel", "EffectGoldGiftPanel", "takePhotoPanel" };

        /// <summary>
        /// UIManager's [Header("Panel")] fields are the panels under the canvas; the home panel and the photo panel, which
        /// nothing in the scripts shows or hides, show at first.
        /// </summary>
        static void MakePanels(UIManager ui)
        {
            foreach (string name in drawOrder)
            {
                GameObject panel = Ui(name, canvas, name == "mainPanel" || name == "takePhotoPanel");
                panel.AddComponent<Image>().raycastTarget = System.Array.IndexOf(openPanels, name) < 0;
                typeof(UIManager).GetField(name).SetValue(ui, panel);
                panels[name] = panel.transform;
            }
        }

        // The [Header] groups of the scripts whose fields are parts of a panel, and that panel.
        static readonly Dictionary<string, string> headerPanels = new Dictionary<string, string>
        {
            ["DailyBonusManager/"] = "dailyBonusPanel", ["DailyBonusManager/DailyMission"] = "dailyMissionPanel",
            ["MainPanel"] = "mainPanel", ["BlackList"] = "blackListPanel", ["Coin Store"] = "coinStorePanel",
            ["SettingPanel"] = "settingPanel", ["VipAccess Panel"] = "vipAccessPanel", ["OutfitPanel"] = "outfitPanel",
            ["BowStorePanel"] = "bowStorePanel", ["ModeCampainPanel"] = "modeCampainPanel", ["Mode2PlayerPanel"] = "mode2PlayerPanel",
            ["EndLoseGameModeCampain"] = "endLoseModeCampainPanel", ["EndWinGameModeCampain"] = "endWinModeCampainPanel",
            ["Endgame ModePvP"] = "endgamePvPPanel", ["CompleteBlackList"] = "completeBlackListPanel", ["EffectGoldGift"] = "EffectGoldGiftPanel",
            ["Upgrade Panel"] = "upgradeBowPanel", ["WatchAdsBonusPanel"] = "watchAdsBonusPanel", ["GetVideoRewardPanel"] = "getVideoRewardPanel",
        };

        // Where LanguageManager's labels stand, by the end of their names.
        static readonly (string ending, string panel)[] labelPanels =
        {
            ("Main", "mainPanel"), ("modeCampain", "mainPanel"), ("mode2Player", "mainPanel"), ("EndWin", "endWinModeCampainPanel"),
            ("crushYourEnemyTotally", "endWinModeCampainPanel"), ("nextLevel", "endWinModeCampainPanel"), ("EndLose", "endLoseModeCampainPanel"),
            ("EndPvP", "endgamePvPPanel"), ("EndPvp", "endgamePvPPanel"), ("Setting", "settingPanel"), ("Sound", "settingPanel"),
            ("Music", "settingPanel"), ("setting", "settingPanel"), ("sound", "settingPanel"), ("music", "settingPanel"),
            ("control", "settingPanel"), ("language", "settingPanel"), ("restorePurchase", "settingPanel"), ("BlackListPanel", "blackListPanel"),
            ("list", "blackListPanel"), ("BowStorePanel", "bowStorePanel"), ("OutFitPanel", "outfitPanel"), ("coinStorePanel", "coinStorePanel"),
            ("dailyReward", "dailyBonusPanel"), ("comeBackDailyToGiftBetterReward", "dailyBonusPanel"), ("ok", "dailyBonusPanel"),
            ("continueTitle", "revivePanel"), ("continueBtn", "revivePanel"), ("noThankBtn", "revivePanel"), ("time", "mode2PlayerPanel"),
            ("howToPlay", "modeCampainPanel"), ("killHim", "modeCampainPanel"), ("titleCompletBlackList", "completeBlackListPanel"),
            ("getAReward", "completeBlackListPanel"), ("spinAgain", "completeBlackListPanel"),
        };

        static Transform LabelPanel(string name)
        {
            if (name.StartsWith("day") && name.Length == 4) return panels["dailyBonusPanel"];
            foreach (var (ending, panel) in labelPanels)
                if (name.EndsWith(ending)) return panels[panel];
            return panels["vipAccessPanel"];
        }

        /// <summary>A blank goes in the panel its name or its header group names; the others under their script's object.</summary>
        static Transform ParentOf(Component owner, FieldInfo field)
        {
            string header = "";
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var h = f.GetCustomAttribute<HeaderAttribute>();
                if (h != null) header = h.header;
                if (f == field) break;
            }
            if (headerPanels.TryGetValue(owner.GetType().Name + "/" + header, out string panelName)) return panels[panelName];
            if (owner is LanguageManager) return LabelPanel(field.Name);
            if (!(owner is UIManager)) return null;
            string best = null;
            bool bestEnds = false;
            foreach (string panel in panels.Keys)
            {
                string stem = panel.Substring(0, panel.Length - "Panel".Length);
                string key = char.ToUpper(stem[0]) + stem.Substring(1);
                bool ends = field.Name.EndsWith(key + "Panel") || field.Name.EndsWith(key);
                if (!field.Name.Contains(key) || bestEnds && !ends) continue;
                if (best == null || ends && !bestEnds || panel.Length > best.Length) { best = panel; bestEnds = ends; }
            }
            if (best != null) return panels[best];
            return headerPanels.TryGetValue(header, out string name) ? panels[name] : null;
        }
    }
}
