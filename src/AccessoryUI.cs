/*
 * Drives one outfit slot in the shop. Start builds four translated mission descriptions from
 * countMission. UpdateMission decides whether the outfit is usable and colours the slot and name
 * to match. For an unfinished mission it shows a progress bar and a count; otherwise it hides the
 * mission panel. Progress comes from a PlayerPrefs counter chosen by missionToAchiveOutFit and is
 * compared with countMission. When a mission branch finds the outfit usable, it saves UIManager's
 * unlocked-outfit list under "OutfitUnlocked" and calls SetLevelOutfit, which shows the upgrade
 * level from UpgradeManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccessoryUI : MonoBehaviour
{
	/// <summary>
	/// Only fills the four contentMission strings, in English, Russian, German and Chinese order,
	/// and touches no UI. With KillNEnemy and countMission 10, contentMission1 becomes "Kill 10
	/// enemies". A mission type outside the six cases leaves all four strings unchanged.
	/// </summary>
	public void Start()
	{
		switch (this.missionToAchiveOutFit)
		{
		case MissionToAchiveOutFit.HeadshotNTime:
			this.contentMission1 = "HeadShot " + this.countMission.ToString() + " times";
			this.contentMission2 = "Выстрел в голову " + this.countMission.ToString() + " раз";
			this.contentMission3 = "Kopfschuss " + this.countMission.ToString() + " mal";
			this.contentMission4 = "爆头" + this.countMission.ToString() + " 次";
			return;
		case MissionToAchiveOutFit.KillNBoss:
			this.contentMission1 = "Kill " + this.countMission.ToString() + " bosses";
			this.contentMission2 = "Убийство " + this.countMission.ToString() + " Боссы";
			this.contentMission3 = "Töten " + this.countMission.ToString() + " bosse";
			this.contentMission4 = "杀掉" + this.countMission.ToString() + " Boss";
			return;
		case MissionToAchiveOutFit.KillNEnemy:
			this.contentMission1 = "Kill " + this.countMission.ToString() + " enemies";
			this.contentMission2 = "KУбийство " + this.countMission.ToString() + " враги";
			this.contentMission3 = "Töten " + this.countMission.ToString() + " feind";
			this.contentMission4 = "杀掉" + this.countMission.ToString() + " 敌人";
			return;
		case MissionToAchiveOutFit.PlayGameNDays:
			this.contentMission1 = "Play game " + this.countMission.ToString() + " days";
			this.contentMission2 = "Играть в игру " + this.countMission.ToString() + " дней";
			this.contentMission3 = "Spiel spielen " + this.countMission.ToString() + " tage";
			this.contentMission4 = "玩了" + this.countMission.ToString() + " 天";
			return;
		case MissionToAchiveOutFit.ShootNArrow:
			this.contentMission1 = "Shoot " + this.countMission.ToString() + " arrows";
			this.contentMission2 = "стрелять " + this.countMission.ToString() + " стрелы";
			this.contentMission3 = "Schießen " + this.countMission.ToString() + " pfeile";
			this.contentMission4 = "射了" + this.countMission.ToString() + " 箭";
			return;
		case MissionToAchiveOutFit.EarnGold:
			this.contentMission1 = "Earn " + this.countMission.ToString() + " coins";
			this.contentMission2 = "Заработайте " + this.countMission.ToString() + " монет";
			this.contentMission3 = "Verdiene " + this.countMission.ToString() + " Münzen";
			this.contentMission4 = "赚了" + this.countMission.ToString() + " 金币";
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Refreshes the slot's lock state. isUse marks the outfit as usable. A positive pagePrice hides
	/// the mission and shows the slot as locked, without checking progress. Returns this component
	/// only when a mission completes during this call; otherwise it returns null.
	/// </summary>
	public AccessoryUI UpdateMission(bool isUse, int pagePrice)
	{
		// An outfit the caller already reports as usable skips the mission checks. The panel is
		// hidden and null is returned, even though canUse is set here.
		if (isUse)
		{
			this.canUse = true;
			// Slot and name colours are swapped. A usable slot gets unLockColor with a lockColor
			// name, and a locked slot gets the reverse.
			this.shopSlotImg.color = this.unLockColor;
			this.nameOutfitTxt.color = this.lockColor;
			this.mission.transform.parent.gameObject.SetActive(false);
			// Only IDs up to 18 show an upgrade level. SetLevelOutfit indexes outfitLevel by ID -
			// 1, so ID must be at least 1.
			if (this.ID <= 18)
			{
				this.SetLevelOutfit();
			}
			return null;
		}
		// A priced outfit is shown locked with no mission progress. canUse is left as it was, so a
		// true value from an earlier call stays true.
		if (pagePrice > 0)
		{
			this.shopSlotImg.color = this.lockColor;
			this.nameOutfitTxt.color = this.unLockColor;
			this.mission.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			switch (this.missionToAchiveOutFit)
			{
			case MissionToAchiveOutFit.HeadshotNTime:
				// Headshot progress is the stored counter against countMission. For example, 30 of
				// 50 gives a fill of 0.6 and the text "30/50".
				this.valueCurrent = PlayerPrefs.GetInt("HeadshotCount");
				this.valueMission = this.countMission;
				// Both operands are cast to float so the ratio is fractional. Integer division
				// would read 0 until the goal is reached.
				this.progressBar.fillAmount = (float)this.valueCurrent / (float)this.valueMission;
				if (this.progressBar.fillAmount >= 1f)
				{
					this.canUse = true;
				}
				// canUse is tested here, not the fill. A slot already marked usable by an earlier
				// call also enters this branch and returns this component again.
				if (this.canUse)
				{
					this.mission.transform.parent.gameObject.SetActive(false);
					this.shopSlotImg.color = this.unLockColor;
					this.nameOutfitTxt.color = this.lockColor;
					// Persists UIManager's current unlocked-outfit list. This method does not add
					// its own ID to that list.
					PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
					this.SetLevelOutfit();
					// Returning here skips the ID <= 18 check at the end, so SetLevelOutfit has
					// already run above whatever the ID is.
					return base.GetComponent<AccessoryUI>();
				}
				// A locked mission outfit shows its character preview shrunk to 0.17 scale and
				// raised 11 units on its anchor.
				this.character.transform.localScale = new Vector3(0.17f, 0.17f, 1f);
				this.character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 11f, 0f);
				this.mission.text = PlayerPrefs.GetInt("HeadshotCount").ToString() + "/" + this.countMission.ToString();
				this.shopSlotImg.color = this.lockColor;
				this.nameOutfitTxt.color = this.unLockColor;
				break;
			case MissionToAchiveOutFit.KillNBoss:
				// Boss progress is the stored level minus one. A saved Level of 5 counts as 4
				// bosses out of countMission.
				this.valueCurrent = PlayerPrefs.GetInt("Level") - 1;
				this.valueMission = this.countMission;
				this.progressBar.fillAmount = (float)this.valueCurrent / (float)this.valueMission;
				if (this.progressBar.fillAmount >= 1f)
				{
					this.canUse = true;
				}
				if (this.canUse)
				{
					this.mission.transform.parent.gameObject.SetActive(false);
					this.shopSlotImg.color = this.unLockColor;
					this.nameOutfitTxt.color = this.lockColor;
					PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
					this.SetLevelOutfit();
					return base.GetComponent<AccessoryUI>();
				}
				this.character.transform.localScale = new Vector3(0.17f, 0.17f, 1f);
				this.character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 11f, 0f);
				this.mission.text = (PlayerPrefs.GetInt("Level") - 1).ToString() + "/" + this.countMission.ToString();
				this.shopSlotImg.color = this.lockColor;
				this.nameOutfitTxt.color = this.unLockColor;
				break;
			case MissionToAchiveOutFit.KillNEnemy:
				this.valueCurrent = PlayerPrefs.GetInt("EnemyCount");
				this.valueMission = this.countMission;
				this.progressBar.fillAmount = (float)this.valueCurrent / (float)this.valueMission;
				if (this.progressBar.fillAmount >= 1f)
				{
					this.canUse = true;
				}
				if (this.canUse)
				{
					this.mission.transform.parent.gameObject.SetActive(false);
					this.shopSlotImg.color = this.unLockColor;
					this.nameOutfitTxt.color = this.lockColor;
					PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
					this.SetLevelOutfit();
					return base.GetComponent<AccessoryUI>();
				}
				this.character.transform.localScale = new Vector3(0.17f, 0.17f, 1f);
				this.character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 11f, 0f);
				this.mission.text = PlayerPrefs.GetInt("EnemyCount").ToString() + "/" + this.countMission.ToString();
				this.shopSlotImg.color = this.lockColor;
				this.nameOutfitTxt.color = this.unLockColor;
				break;
			case MissionToAchiveOutFit.PlayGameNDays:
				this.valueCurrent = PlayerPrefs.GetInt("Day");
				this.valueMission = this.countMission;
				this.progressBar.fillAmount = (float)this.valueCurrent / (float)this.valueMission;
				if (this.progressBar.fillAmount >= 1f)
				{
					this.canUse = true;
				}
				if (this.canUse)
				{
					this.mission.transform.parent.gameObject.SetActive(false);
					this.shopSlotImg.color = this.unLockColor;
					this.nameOutfitTxt.color = this.lockColor;
					PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
					this.SetLevelOutfit();
					return base.GetComponent<AccessoryUI>();
				}
				this.character.transform.localScale = new Vector3(0.17f, 0.17f, 1f);
				this.character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 11f, 0f);
				this.mission.text = PlayerPrefs.GetInt("Day").ToString() + "/" + this.countMission.ToString();
				this.shopSlotImg.color = this.lockColor;
				this.nameOutfitTxt.color = this.unLockColor;
				break;
			case MissionToAchiveOutFit.ShootNArrow:
				this.valueCurrent = PlayerPrefs.GetInt("ArrowShootedCount");
				this.valueMission = this.countMission;
				this.progressBar.fillAmount = (float)this.valueCurrent / (float)this.valueMission;
				if (this.progressBar.fillAmount >= 1f)
				{
					this.canUse = true;
				}
				if (this.canUse)
				{
					this.mission.transform.parent.gameObject.SetActive(false);
					this.shopSlotImg.color = this.unLockColor;
					this.nameOutfitTxt.color = this.lockColor;
					PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
					this.SetLevelOutfit();
					return base.GetComponent<AccessoryUI>();
				}
				this.character.transform.localScale = new Vector3(0.17f, 0.17f, 1f);
				this.character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 11f, 0f);
				this.mission.text = PlayerPrefs.GetInt("ArrowShootedCount").ToString() + "/" + this.countMission.ToString();
				this.shopSlotImg.color = this.lockColor;
				this.nameOutfitTxt.color = this.unLockColor;
				break;
			case MissionToAchiveOutFit.EarnGold:
				this.valueCurrent = PlayerPrefs.GetInt("MaxGold");
				this.valueMission = this.countMission;
				this.progressBar.fillAmount = (float)this.valueCurrent / (float)this.valueMission;
				if (this.progressBar.fillAmount >= 1f)
				{
					this.canUse = true;
				}
				if (this.canUse)
				{
					this.mission.transform.parent.gameObject.SetActive(false);
					this.shopSlotImg.color = this.unLockColor;
					this.nameOutfitTxt.color = this.lockColor;
					PlayerPrefsX.SetIntArray("OutfitUnlocked", UIManager.instance.outfitUnlockeds.ToArray());
					this.SetLevelOutfit();
					return base.GetComponent<AccessoryUI>();
				}
				this.character.transform.localScale = new Vector3(0.17f, 0.17f, 1f);
				this.character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 11f, 0f);
				this.mission.text = PlayerPrefs.GetInt("MaxGold").ToString() + "/" + this.countMission.ToString();
				this.shopSlotImg.color = this.lockColor;
				this.nameOutfitTxt.color = this.unLockColor;
				break;
			default:
				// A slot with no price and no recognised mission type is shown locked with its
				// mission panel hidden.
				this.mission.transform.parent.gameObject.SetActive(false);
				this.shopSlotImg.color = this.lockColor;
				this.nameOutfitTxt.color = this.unLockColor;
				break;
			}
		}
		// Reached by every path that did not return early, including locked slots, where
		// SetLevelOutfit hides the level text.
		if (this.ID <= 18)
		{
			this.SetLevelOutfit();
		}
		return null;
	}

	/// <summary>
	/// Shows "+level" in a colour from UIManager.colorLevelUpgrade at index ceil(level / 5). Level
	/// 0 uses index 0, levels 1 to 5 use index 1, and 7 uses index 2. The name takes the same
	/// colour, overriding the lockColor the unlock branches set. When not usable, the level label
	/// is hidden and the name goes back to unLockColor.
	/// </summary>
	public void SetLevelOutfit()
	{
		if (this.canUse)
		{
			this.levelOutfitTxt.text = "+" + UpgradeManager.instance.outfitLevel[this.ID - 1].ToString();
			this.levelOutfitTxt.color = UIManager.instance.colorLevelUpgrade[Mathf.CeilToInt(UpgradeManager.instance.outfitLevel[this.ID - 1] / 5f)];
			this.levelOutfitTxt.gameObject.SetActive(true);
			this.nameOutfitTxt.color = UIManager.instance.colorLevelUpgrade[Mathf.CeilToInt(UpgradeManager.instance.outfitLevel[this.ID - 1] / 5f)];
			return;
		}
		this.levelOutfitTxt.gameObject.SetActive(false);
		this.nameOutfitTxt.color = this.unLockColor;
	}

	/// <summary>
	/// Recolours only the slot background from canUse, leaving the name and level text as they are.
	/// </summary>
	public void SetColorShopSlot()
	{
		if (this.canUse)
		{
			this.shopSlotImg.color = this.unLockColor;
			return;
		}
		this.shopSlotImg.color = this.lockColor;
	}

	/// <summary>
	/// One-based index into UpgradeManager's outfitLevel; values up to 18 also decide whether
	/// UpdateMission shows a level at its end.
	/// </summary>
	public int ID;

	public string IDAnim;

	public int value;

	/// <summary>
	/// Set to true by UpdateMission but never reset to false there; both colour methods read it.
	/// </summary>
	public bool canUse;

	public bool isVipAccess;

	public bool isNoel;

	public Image shopSlotImg;

	public Color lockColor;

	public Color unLockColor;

	public GameObject character;

	public MissionToAchiveOutFit missionToAchiveOutFit;

	/// <summary>
	/// Mission goal, used as the denominator of the progress fill and as the number in the Start
	/// strings.
	/// </summary>
	public int countMission;

	/// <summary>
	/// Progress text in "current/goal" form. Its parent object is the mission panel that is
	/// switched off for usable or priced outfits.
	/// </summary>
	public Text mission;

	public Text nameOutfitTxt;

	public Image progressBar;

	/// <summary>
	/// English text filled by Start; contentMission2 to 4 hold the Russian, German and Chinese
	/// forms.
	/// </summary>
	[HideInInspector]
	public string contentMission1;

	public string contentMission2;

	public string contentMission3;

	public string contentMission4;

	public Transform pick;

	[Header("Outfit")]
	[HideInInspector]
	public int valueCurrent;

	[HideInInspector]
	public int valueMission;

	public string nameOutfit;

	public GameObject mask;

	public Text levelOutfitTxt;
}
