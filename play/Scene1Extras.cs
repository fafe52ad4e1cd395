using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Play
{
    public static partial class Scene1
    {
        /// <summary>Consent, customer service, banner, cross-promotion, sharing and the scene's ambient parts.</summary>
        static void BuildExtras(UIManager ui, CrossPromotionManager crossPromotion, BannerManager banner)
        {
            // Customer service on the home panel: the tips and their hide button start hidden.
            Transform service = Ui("CustomerService", ui.mainPanel.transform).transform;
            Ui("btnCustomerService", service).AddComponent<Button>();
            Ui("btnHideCS", service, false).AddComponent<Button>();
            GameObject tips = Ui("imgTips_CS", service, false);
            tips.AddComponent<Image>();
            Text("txtTips_CS", tips.transform).text = "Customer service";
            service.gameObject.AddComponent<CustomerService>();

            // The consent panel, on top of the canvas; the policy text and its hide button start hidden.
            GameObject privacy = Ui("PrivacyPolicyPanel", canvas);
            privacy.AddComponent<Image>();
            Transform content = Ui("Content", privacy.transform).transform;
            foreach (string button in new[] { "btnPrivacyPolicy", "btnAgree", "btnDisagree" })
                Ui(button, content).AddComponent<Button>();
            Ui("btnHide_PP", privacy.transform, false).AddComponent<Button>();
            Text("txtPrivacyPolicy", Ui("PrivacyPolicy", privacy.transform, false).transform).text = "Privacy Policy";
            privacy.AddComponent<PrivacyPolicyPanel>();

            // The banner lifts the menus; the popups' dark backgrounds reach under it.
            banner.panelBanner = new[] { ui.mainPanel, ui.bowStorePanel, ui.outfitPanel, ui.coinStorePanel, ui.blackListPanel }
                .Select(p => (RectTransform)p.transform).ToArray();
            banner.bgDark = new[] { ui.settingPanel, ui.vipAccessPanel }
                .Select(p => (RectTransform)Ui("bgDark", p.transform).transform).ToArray();
            new GameObject("ShowBanner").AddComponent<ShowBanner>();

            // The promotion icons and banner, each in a container their panel shows or hides.
            crossPromotion.sprIconMainPanel = PromotionImage("sprIconMainPanel", ui.mainPanel);
            crossPromotion.sprIconWinGame = PromotionImage("sprIconWinGame", ui.endWinModeCampainPanel);
            crossPromotion.sprIconLoseGame = PromotionImage("sprIconLoseGame", ui.endLoseModeCampainPanel);
            crossPromotion.sprBannerLoseGame = PromotionImage("sprBannerLoseGame", ui.endLoseModeCampainPanel);
            // The start video: a hidden container, the player, and the quad it plays on.
            GameObject video = new GameObject("VideoPromotion");
            video.transform.SetParent(crossPromotion.transform, false);
            video.SetActive(false);
            crossPromotion.videoPlayer = new GameObject("videoPlayer").AddComponent<VideoPlayer>();
            crossPromotion.videoPlayer.transform.SetParent(video.transform, false);
            crossPromotion.meshVideo = new GameObject("Quad").AddComponent<MeshRenderer>();
            crossPromotion.meshVideo.transform.SetParent(crossPromotion.videoPlayer.transform, false);

            new GameObject("ShareScreenShot").AddComponent<ShareScreenShot>();
            new GameObject("FaceBook").AddComponent<FaceBook>();

            // Two clouds drifting left at their own speeds.
            var clouds = new GameObject("CloudController");
            clouds.AddComponent<CloudController>().clouds = new[] { Cloud("cloud1", clouds, -6f, 3f, 1f), Cloud("cloud2", clouds, 4f, 2f, 0.5f) };

            // A burst of fireworks (2 s) every 5 s, with its sound.
            var fireWork = new GameObject("FireWorkController");
            var fireWorkSound = fireWork.AddComponent<AudioSource>();
            fireWorkSound.playOnAwake = false;
            fireWorkSound.clip = AudioClip.Create("fireWork", 0, 1, 44100, false);
            var fireWork1 = new GameObject("fireWork1");
            fireWork1.transform.SetParent(fireWork.transform, false);
            var burst = fireWork1.AddComponent<ParticleSystem>();
            burst.playOnAwake = burst.loop = false;
            burst.duration = burst.startLifetime = 1f;
            var fireWorks = fireWork.AddComponent<FireWorkController>();
            fireWorks.fireWork1 = fireWork1;
            Set(fireWorks, "maxTimeSpawn", 5f);

            new GameObject("ShowFps").AddComponent<ShowFps>();
            canvas.gameObject.AddComponent<CanvasScaler>();
            canvas.gameObject.AddComponent<MoveMobile>();
            new GameObject("CreateEdge").AddComponent<CreateEdge>();
        }

        static Image PromotionImage(string name, GameObject panel)
        {
            GameObject container = Ui("CrossPromotion", panel.transform);
            return Ui(name, container.transform).AddComponent<Image>();
        }

        static Cloud Cloud(string name, GameObject parent, float x, float y, float speed)
        {
            var cloud = new GameObject(name);
            cloud.AddComponent<SpriteRenderer>().sprite = Blanks.Sprite;
            cloud.transform.SetParent(parent.transform, false);
            cloud.transform.position = new Vector3(x, y, 0);
            return new Cloud { cloud = cloud.transform, speed = speed };
        }
    }
}
