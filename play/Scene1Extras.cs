using UnityEngine;

namespace Play
{
    public static partial class Scene1
    {
        /// <summary>Consent, customer service, banner, cross-promotion, sharing and the scene's ambient parts.</summary>
        static void BuildExtras(GameController game, UIManager ui, CrossPromotionManager crossPromotion, BannerManager banner)
        {
        }
    }
}
