// Stand-in for the IronSource SDK's IronSourceEvents: the banner and offerwall events the scripts subscribe to. Only the banner-loaded event is ever raised (by BridgeController.ShowBannerAd); the offerwall is never available.
using System;
using System.Collections.Generic;

public static class IronSourceEvents
{
    public static event Action onBannerAdLoadedEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
    public static event Action onBannerAdClickedEvent;
    public static event Action onBannerAdScreenPresentedEvent;
    public static event Action onBannerAdScreenDismissedEvent;
    public static event Action onBannerAdLeftApplicationEvent;

    public static event Action onOfferwallClosedEvent;
    public static event Action onOfferwallOpenedEvent;
    public static event Action<IronSourceError> onOfferwallShowFailedEvent;
    public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
    public static event Action<IronSourceError> onGetOfferwallCreditsFailedEvent;
    public static event Action<bool> onOfferwallAvailableEvent;

    /// <summary>Tells the subscribers that a (blank) banner has loaded.</summary>
    internal static void RaiseBannerAdLoaded() => onBannerAdLoadedEvent?.Invoke();

    /// <summary>A new start of the player: nothing is subscribed yet.</summary>
    internal static void Clear() => onBannerAdLoadedEvent = null;
}
