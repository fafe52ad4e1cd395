/*
 * Manages one bow's shop slot. It tints the slot image and the name text to show whether the bow
 * can be used. For a usable bow it also shows the upgrade level and piece progress, read from
 * UpgradeManager.instance by ID. UpdateMission sets canUse and then refreshes the labels through
 * SetInfoBow, so the level and piece labels always follow canUse.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowUI : MonoBehaviour
{
    public int ID;
    public string IDAnim;
    public bool canUse;
    public bool isVipAccess;
    public bool isStarterPack;
    public bool isDailyMission;
    public bool isNoel;
    public Image shopSlotImg;
    public Text nameBowTxt;
    public Color lockColor;
    public Color unLockColor;
    public Color lockColorTxt;
    public Color unLockColorTxt;
    public GameObject character;
    public Transform pick;
    public int damage;
    public int range;
    public string nameBow;
    public GameObject mask;
    public Text levelBowTxt;
    public Text pieceBowTxt;
    public void UpdateMission(bool isUse)
    {
        if(isUse){
            shopSlotImg.color = unLockColor;

        } else {
            shopSlotImg.color = lockColor;
        }
        // canUse must be set before SetInfoBow runs, because that method branches on it.
        canUse = isUse;
        SetInfoBow();
    }
    public void SetColorBeforeRandom(){   // moi mo dau se hien thi nhu the nao 
            shopSlotImg.color = lockColor;
            nameBowTxt.color = unLockColor;
    }
    public void SetColorBow(){


        // ket qua sau khi random xong 
        if(canUse){
            shopSlotImg.color = unLockColor;
            nameBowTxt.color = lockColor;
        }else{
            shopSlotImg.color = lockColor;
            nameBowTxt.color = unLockColor;
        }
    }
    /// <summary>
    /// Counts how many entries of UIManager.instance.bowUnlockeds equal this bow's ID.
    /// </summary>
    public void SetCount(){
        int count = 0;
        for(int i = 0; i < UIManager.instance.bowUnlockeds.Count; i++){
            if(UIManager.instance.bowUnlockeds[i] == ID){
                count ++;
            }
        }
    }
    public void SetInfoBow(){

        // lay lvl cua vu khi hien tai 
        if(canUse){


            levelBowTxt.text = "+" + UpgradeManager.instance.bowLevel[ID];
            // The colour index is the level divided by 5, rounded up: level 0 gives 0, levels 1 to
            // 5 give 1, and level 6 gives 2, so colorLevelUpgrade needs an entry for the highest
            // level reached.
            levelBowTxt.color = UIManager.instance.colorLevelUpgrade[Mathf.CeilToInt(UpgradeManager.instance.bowLevel[ID]/5f)];

            // Shows the stored pieces minus one over three times the next level: at level 2 with 4
            // stored pieces it reads 3/9.
            pieceBowTxt.text = (UpgradeManager.instance.bowPiece[ID]-1) + "/" + ((UpgradeManager.instance.bowLevel[ID]+1) * 3);

            levelBowTxt.gameObject.SetActive(true);
            pieceBowTxt.gameObject.SetActive(true);

            // The name text takes the same level colour as the level label.
            nameBowTxt.color = UIManager.instance.colorLevelUpgrade[Mathf.CeilToInt(UpgradeManager.instance.bowLevel[ID]/5f)];

        }else{
            levelBowTxt.gameObject.SetActive(false);
            pieceBowTxt.gameObject.SetActive(false);

            nameBowTxt.color = unLockColor;
        }
    }
}
