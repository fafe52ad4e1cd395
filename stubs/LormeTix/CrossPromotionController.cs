// Stand-in for the LormeTix SDK's CrossPromotionController: promotion enabled with icon and banner on, blank textures, no video URL and an empty QuickLink.
using UnityEngine;

namespace LormeTix.CrossPromotion
{
    public class CrossPromotionController
    {
        static CrossPromotionController theInstance;

        /// <summary>The controller, made on first use.</summary>
        public static CrossPromotionController instance => theInstance ??= new CrossPromotionController();

        public bool EnableCrossPromotion { get; set; } = true;

        /// <summary>Non-zero: show the promotion video on start (there is no video URL, so none is shown).</summary>
        public int EnableVideoOnStart { get; set; } = 1;

        /// <summary>1: show the promotion icon on the menus.</summary>
        public int EnableIconOnMenu { get; set; } = 1;

        /// <summary>1: show the promotion banner in settings and on the lose screen.</summary>
        public int EnableBannerOnSetting { get; set; } = 1;

        Texture2D icon, banner;

        /// <summary>A blank icon texture.</summary>
        public Texture2D appIcon
        {
            get => icon ??= new Texture2D(64, 64);
            set => icon = value;
        }

        /// <summary>A blank banner texture.</summary>
        public Texture2D appBanner
        {
            get => banner ??= new Texture2D(128, 64);
            set => banner = value;
        }

        /// <summary>The link the promotion opens: none.</summary>
        public string QuickLink { get; set; } = "";

        /// <summary>The promotion video: none.</summary>
        public string GetVideoURL() => "";
    }
}
