/*
 * Called at the end of a gain animation. It plays the gold effect, credits the label's amount
 * after its first character ("+25" gives 25), then hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndAnimation : MonoBehaviour
{
    public Text goldAddCoin;
    public void End()
    {
        UIManager.instance.goldEffectMainPanel.Play();
        UIManager.instance.RunEffectGold(int.Parse(goldAddCoin.text.Substring(1)), true);
        this.gameObject.SetActive(false);
    }
}
