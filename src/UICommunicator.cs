/*
 * Persistent handler for reward, pause and quit requests; the first instance survives scene loads
 * and duplicates destroy themselves. RewardSusses maps reward codes "1" to "13" onto the matching
 * UIManager or ReviveController reward method. GamePause and GameContinue set Time.timeScale, and
 * Update quits through SystemCaller when Escape is pressed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class UICommunicator : MonoBehaviour
{
	private void Awake()
	{
		if (UICommunicator.instance == null)
		{
			UICommunicator.instance = this;
			// Keeps this object across scene loads so the static instance stays valid.
			Object.DontDestroyOnLoad(base.gameObject);
			return;
		}
		Object.Destroy(base.gameObject);
	}

	public void RewardSusses(string str)
	{
		Debug.Log("RewardSusses-str=" + str);
		// Codes are compared as strings, and anything outside "1" to "13", including null, falls
		// to default and is ignored. Code "12" goes to ReviveController instead of UIManager.
		switch (str)
		{
		case "1":
			UIManager.instance.CoinStoreHealAdsReward();
			return;
		case "2":
			UIManager.instance.CoinStoreShieldAdsReward();
			return;
		case "3":
			UIManager.instance.CoinStoreCoinAdsReward();
			return;
		case "4":
			UIManager.instance.WinGameModeCampainAdsReward();
			return;
		case "5":
			UIManager.instance.PressedYesTradeAdsReward();
			return;
		case "6":
			UIManager.instance.WatchAdsBonusAdsReward();
			return;
		case "7":
			UIManager.instance.StarterPackPanelAdsReward();
			return;
		case "8":
			UIManager.instance.OutfitPanelAdsReward();
			return;
		case "9":
			UIManager.instance.BowStorePanelAdsReward();
			return;
		case "10":
			UIManager.instance.RefreshBtnCompleteBlackListPanelAdsReward();
			return;
		case "11":
			UIManager.instance.SpinAgainCompleteBlackListPanelAdsReward();
			return;
		case "12":
			ReviveController.instance.ReviveAdsReward();
			return;
		case "13":
			UIManager.instance.AdsBtnLoseGameModeCampainAdsReward();
			return;
		default:
			return;
		}
	}

	private void Update()
	{
		// Unity reports the Android back button as Escape, so back quits the game here.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SingletonNoMono<SystemCaller>.Instance.QuitGame();
		}
	}

	/// <summary>
	/// The string argument is ignored; pausing only stops scaled time, and GameContinue restores it
	/// to 1.
	/// </summary>
	public void GamePause(string str)
	{
		Time.timeScale = 0f;
	}

	public void GameContinue(string str)
	{
		Time.timeScale = 1f;
	}

	public static UICommunicator instance;
}
