// Stand-in for the LormeTix SDK's BridgeController (ads, billing, social links): ads show nothing, billing answers unpaid, social links print what they would open and then call back.
using System;
using UnityEngine.Events;

namespace LormeTix.Bridge
{
    public class BridgeController
    {
        static BridgeController theInstance;

        /// <summary>The bridge, made on first use.</summary>
        public static BridgeController instance => theInstance ??= new BridgeController();

        /// <summary>
        /// TEST-ONLY HOOK. Billing answers unpaid: PurchaseProduct's callback gets an empty string. While a test
        /// sets this to a product's SKU, PurchaseProduct answers with this string instead, so the game grants that
        /// product (the game grants only when the answer equals the SKU it asked for). Null by default; nothing
        /// but a test's own code sets it. Tests should set it back to null when done.
        /// </summary>
        public static string paidAnswerForTests { get; set; }

        /// <summary>Shows a banner: a blank banner loads in the background and is reported on the next frame, as the SDK
        /// calls back after the load (IronSourceEvents.onBannerAdLoadedEvent).</summary>
        public void ShowBannerAd()
        {
            Action loaded = null;
            loaded = () => { UnityEngine.PlayerLoop.FrameUpdate -= loaded; IronSourceEvents.RaiseBannerAdLoaded(); };
            UnityEngine.PlayerLoop.FrameUpdate += loaded;
        }

        /// <summary>Shows no interstitial; calls back at once, as when the ad is closed.</summary>
        public void ShowIntersitialAd(bool isShowAd, UnityEvent callback) => callback?.Invoke();

        /// <summary>Billing answers unpaid: the callback gets an empty string (see <see cref="paidAnswerForTests"/>).</summary>
        public void PurchaseProduct(string sku, UnityStringEvent callback)
        {
            string answer = paidAnswerForTests ?? "";
            Console.WriteLine("BridgeController.PurchaseProduct " + sku + ": " + (answer.Length == 0 ? "not paid" : "test answer \"" + answer + "\""));
            callback?.Invoke(answer);
        }

        /// <summary>Nothing is restored.</summary>
        public void RestorePurchase() => Console.WriteLine("BridgeController.RestorePurchase: nothing to restore");

        /// <summary>Would open the studio's Facebook page; then calls back.</summary>
        public void ShowFacebook(UnityEvent callback) => Open("ShowFacebook: would open the Facebook page", callback);

        /// <summary>Would open the studio's Instagram page; then calls back.</summary>
        public void ShowInstagram(UnityEvent callback) => Open("ShowInstagram: would open the Instagram page", callback);

        /// <summary>Would open the share sheet for the game's store link; then calls back.</summary>
        public void ShareGame(UnityEvent callback) => Open("ShareGame: would share the game's store link", callback);

        /// <summary>Would open the game's store page to rate it; then calls back.</summary>
        public void RateGame(UnityEvent callback) => Open("RateGame: would open the store page to rate the game", callback);

        static void Open(string what, UnityEvent callback)
        {
            Console.WriteLine("BridgeController." + what);
            callback?.Invoke();
        }
    }
}
