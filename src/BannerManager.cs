/*
 * Asks the bridge controller for a banner ad on Start; SetUIHaveBanner then lifts UI panels off
 * the bottom by diffFromBottom and stretches dark backgrounds over the gap.
 */
using LormeTix.Bridge;
using UnityEngine;

public class BannerManager : MonoBehaviour
{
    /// <summary>
    /// Bottom offset in the panels' RectTransform units.
    /// </summary>
    [SerializeField]
    private int diffFromBottom=90;
    /// <summary>
    /// UI
    /// </summary>
    public RectTransform[] panelBanner;
    public RectTransform[] bgDark;

    // Start is called before the first frame update
    void Start()
    {
        BridgeController.instance.ShowBannerAd();     
    }
    /// <summary>
    /// Writes absolute offsets, so calling again changes nothing. With 90, panels start 90 up and
    /// dark backgrounds run from -100 to 10.
    /// </summary>
    public void SetUIHaveBanner()
    {
        for (int i = 0; i < panelBanner.Length; i++)
        {
            panelBanner[i].offsetMin = new Vector2(panelBanner[i].offsetMin.x, diffFromBottom);
            panelBanner[i].offsetMax = new Vector2(panelBanner[i].offsetMax.x, 0);
        }
        for (int i = 0; i < bgDark.Length; i++)
        {
            bgDark[i].offsetMin = new Vector2(bgDark[i].offsetMin.x, -diffFromBottom - 10);
            bgDark[i].offsetMax = new Vector2(bgDark[i].offsetMax.x, 10);
        }
    }
}
