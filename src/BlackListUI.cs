/*
 * Coroutines that wait a given time and then slide child 0 to x = 0 or show and scale the defeat
 * stamp with DOTween, playing a sound through the attached AudioSource when music is unmuted. The
 * end-boss variant also plays a completion sound half a second later and restarts the
 * complete-black-list animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BlackListUI : MonoBehaviour
{
    public RectTransform defeatRect;
    public Animator anim;
    /// <summary>
    /// Set in Start; the tween callbacks use it, so Start must run first.
    /// </summary>
    private AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    public IEnumerator OnStartBlackList(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // 0.1 second linear slide; the sound plays when it ends.
        transform.GetChild(0).DOLocalMoveX(0,0.1f).SetEase(Ease.Linear).OnComplete(OnSound);
    }

    public void OnSound()
    {
        if (GameController.instance.music == ControlSound.Unmute)
        {
            audio.Play();
        }
    }

    public IEnumerator SetBossDefeat(float waitTime)
    {
        // The stamp and its parent stay hidden for the whole wait.
        defeatRect.gameObject.SetActive(false);
        defeatRect.parent.gameObject.SetActive(false);
        yield return new WaitForSeconds(waitTime);
        defeatRect.gameObject.SetActive(true);
        defeatRect.parent.gameObject.SetActive(true);
        defeatRect.DOScale(Vector3.one, 0.1f).OnComplete(OnCompleteSetBossDefeat);
    }

    public void OnCompleteSetBossDefeat()
    {
        if (GameController.instance.music == ControlSound.Unmute)
        {
            audio.clip = SoundAndAudioManager.instance.dongDau;
            audio.Play();
        }
    }

    /// <summary>
    /// Same as SetBossDefeat, but its tween callback also starts CompleteEndBossDefeat.
    /// </summary>
    public IEnumerator SetEndBossDefeat(float waitTime)
    {
        defeatRect.gameObject.SetActive(false);
        defeatRect.parent.gameObject.SetActive(false);
        yield return new WaitForSeconds(waitTime);
        defeatRect.gameObject.SetActive(true);
        defeatRect.parent.gameObject.SetActive(true);
        defeatRect.DOScale(Vector3.one, 0.1f).OnComplete(OnCompleteSetEndBossDefeat);
    }

    public void OnCompleteSetEndBossDefeat()
    {
        if (GameController.instance.music == ControlSound.Unmute)
        {
            audio.clip = SoundAndAudioManager.instance.dongDau;
            audio.Play();
        }
        StartCoroutine(CompleteEndBossDefeat());
    }    

    public IEnumerator CompleteEndBossDefeat()
    {
        yield return new WaitForSeconds(0.5f);
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.blackListComplete);
        // SetBool then Play from time 0 restarts the animation even if it was already running.
        UIManager.instance.animCompleteBlackList.SetBool("IsRun", true);
        UIManager.instance.animCompleteBlackList.Play(0, 0, 0.0f);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
