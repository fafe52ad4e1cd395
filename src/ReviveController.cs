using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On UIManager.revivePanel, opened after the player's first death in a campaign round: a rewarded
/// video (code "12") brings player 1 back, while "no thanks" or the end of the countdown loses the
/// round.
/// </summary>
public class ReviveController : MonoBehaviour
{
    public static ReviveController instance;

    public Text countDownTxt;
    public Image countDownImg;
    public float timeCountDown = 5f;

    private float curTime;
    private bool isCountDown;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Called by PlayerController once the panel is shown.
    /// </summary>
    public void OnStart()
    {
        curTime = timeCountDown;
        isCountDown = true;
        SetCountDown();
    }

    private void Update()
    {
        if (!isCountDown)
        {
            return;
        }
        curTime = Mathf.Max(curTime - Time.deltaTime, 0);
        SetCountDown();
        if (curTime <= 0)
        {
            PressedNoThanksBtn();
        }
    }

    private void SetCountDown()
    {
        countDownTxt.text = string.Empty + Mathf.CeilToInt(curTime);
        countDownImg.fillAmount = curTime / timeCountDown;
    }

    public void PressedVideoBtn()
    {
        // The countdown stops so that it cannot end the round while the video plays.
        isCountDown = false;
        SingletonNoMono<SystemCaller>.Instance.RewardVideo("12");
    }

    /// <summary>
    /// Reward of video "12" (UICommunicator): player 1 comes back with a shield and the round goes
    /// on.
    /// </summary>
    public void ReviveAdsReward()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        isCountDown = false;
        gameObject.SetActive(false);
        Manager.instance.SpawnStickManPlayer(true, false, true);
    }

    public void PressedNoThanksBtn()
    {
        isCountDown = false;
        gameObject.SetActive(false);
        UIManager.instance.OnLoseGameModeCampain();
        Manager.instance.OnEndLoseGameCampain();
    }
}
