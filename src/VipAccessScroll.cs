using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On UIManager.vipAccessPanel: fills the panel for the pack on offer, and moves the benefit
/// carousel on by itself every timeAutoScroll seconds.
/// </summary>
public class VipAccessScroll : MonoBehaviour
{
    public Text pricePackTxt;

    /// <summary>
    /// By pack, in the order UIManager.PressedGetVipAccessPanel sells them: VIP, Pro, Master.
    /// </summary>
    public string[] pricePacks = { "$4.99", "$9.99", "$19.99" };

    public float timeAutoScroll = 3f;

    private float curTime;

    /// <summary>
    /// The benefit texts of the pack on offer (GameController.typePack) are LanguageManager's.
    /// </summary>
    public void SetInfoPack()
    {
        LanguageManager.instance.SetLanguageVipAccess();
    }

    /// <summary>
    /// typePack counts the packs owned, so it is also the index of the pack on offer. With all
    /// three owned (3) the buttons that open the panel are hidden.
    /// </summary>
    public void SetPricePack()
    {
        pricePackTxt.text = pricePacks[GameController.instance.typePack];
    }

    private void OnEnable()
    {
        ResetAutoScroll();
    }

    /// <summary>
    /// Restarts the wait; called when the panel opens and when a move of the carousel ends.
    /// </summary>
    public void ResetAutoScroll()
    {
        curTime = 0;
    }

    private void Update()
    {
        curTime += Time.deltaTime;
        if (curTime >= timeAutoScroll)
        {
            curTime = 0;
            UIManager.instance.curBenefitVipAccess++;
            UIManager.instance.SetOuterGlowVipAccessPanel(false, true);
        }
    }
}
