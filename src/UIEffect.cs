/*
 * Holds small handlers for UI and animation events: press and release scaling of buttons, closing
 * panels, ending the tutorial and finishing tutorial items. They act on the shared UIManager,
 * GameController and Manager instances.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEffect : MonoBehaviour
{
    #region CallFunction 
    public void EffectClickDownButton(Transform button)
    {
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButton);
        button.localScale = new Vector3(0.9f, 0.9f, 1f);
    }
    public void EffectClickDownModeCampain(Transform button)
    {
        // Unlike EffectClickDownButton, this sets z scale to 0 and plays no click sound.
        button.localScale = new Vector3(0.9f, 0.9f, 0f);
    }
    public void EffectClickDownMode2Player(Transform button)
    {
        button.localScale = new Vector3(0.9f, 0.9f, 0f);
    }
    public void EffectClickUpButton(Transform button)
    {
        button.localScale = new Vector3(1f, 1f, 1f);
    }
    public void SetDeactivePanel(GameObject panel)
    {
        // Panels stay open while UIManager's isRandomGift is true.
        if (!UIManager.instance.isRandomGift)
        {
            panel.SetActive(false);
        }
    }
    public void EndTutorial()
    {
        UIManager.instance.animTutorial.SetBool("End", true);
        // Marks the tutorial done in memory and saves it to PlayerPrefs under IsPlayTutorial, so
        // it is stored beyond this session.
        GameController.instance.isPlayTutorial = 1;
        GameController.instance.isSpawnSuperHintFire = 0;
        PlayerPrefs.SetInt("IsPlayTutorial", GameController.instance.isPlayTutorial);
        // Resets player1's input flag, bow hints and firing state and returns the stick man to
        // idle.
        Manager.instance.player1.isClick = false;
        Manager.instance.player1.bow.isInitial = true;
        Manager.instance.player1.bow.ClearHintFire();
        Manager.instance.player1.bow.SetBeginFire(false, false);
        Manager.instance.player1.stickManAnimation.stateStickMan = StateStickMan.Idle;
        Manager.instance.player1.stickManAnimation.OnIdle();
    }
    public void EndCompleteBlackListAnim()
    {
        StartCoroutine(UIManager.instance.RandomGiftCompleteBlackList(0.25f));
    }
    public void EndAnimation()
    {
        GetComponent<Animator>().enabled = false;
    }
    public void OnEndTutorialItem()
    {
        // At full health the first tutorial item ends after 1 s with autoExactly 1; otherwise
        // after 2 s autoExactly becomes 2 and the second tutorial item replaces the first.
        if(Manager.instance.player1.curHp == Manager.instance.player1.hp)
        {
            StartCoroutine(EndTutorialItem1());
        }
        else
        {
            StartCoroutine(EndTutorialItem2());
        }
    }
    public IEnumerator EndTutorialItem1()
    {
        yield return new WaitForSeconds(1f);
        Manager.instance.autoExactly = 1;
    }
    public IEnumerator EndTutorialItem2()
    {
        yield return new WaitForSeconds(2f);
        Manager.instance.autoExactly = 2;
        Manager.instance.tutorialItem1.SetActive(false);
        Manager.instance.tutorialItem2.SetActive(true);
    }
    #endregion
}
