using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Routes IronSource banner callbacks. The instance field ends up as whichever copy runs Awake
/// last.
/// </summary>
public class ShowBanner : MonoBehaviour
{
    public static ShowBanner instance;
    UnityEvent onBannerLoaded;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Handlers are added in Start, so banner events fired before this object starts are not
        // seen here.
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
    }
    void OnDestroy()
    {
        IronSourceEvents.onBannerAdLoadedEvent -= BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent -= BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent -= BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent -= BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent -= BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent -= BannerAdLeftApplicationEvent;
    }

    /// <summary>
    /// Stores the callback passed in, invoked when a banner loads. A failed banner load clears it
    /// back to null.
    /// </summary>
    public void mShowBanner(UnityEvent onBannerLoaded)
    {
        this.onBannerLoaded = onBannerLoaded;
    }

    //Invoked when banner finished loading
    void BannerAdLoadedEvent()
    {
        Debug.Log("unity-script: I got BannerAdLoadedEvent");
        // Searches the scene on every load, so a BannerManager must be active when a banner
        // arrives.
        FindObjectOfType<BannerManager>().SetUIHaveBanner();
        if (onBannerLoaded != null)
        {
            onBannerLoaded.Invoke();
        }
    }
    //Invoked when the banner loading process has failed.
    void BannerAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got BannerAdLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
        mShowBanner(null);
    }
    //Invoked when end user clicks on the banner ad
    void BannerAdClickedEvent()
    {
        Debug.Log("unity-script: I got BannerAdClickedEvent");
    }
    //Notifies the presentation of a full screen content following user click
    void BannerAdScreenPresentedEvent()
    {
        Debug.Log("unity-script: I got BannerAdScreenPresentedEvent");
    }
    //Notifies the presented screen has been dismissed
    void BannerAdScreenDismissedEvent()
    {
        Debug.Log("unity-script: I got BannerAdScreenDismissedEvent");
    }
    //Invoked when the user leaves the app
    void BannerAdLeftApplicationEvent()
    {
        Debug.Log("unity-script: I got BannerAdLeftApplicationEvent");
    }
}
