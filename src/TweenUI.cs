/*
 * Plays simple DOTween effects on its own transform or Image, picked by the public flags: pop-in
 * and rise with later recycling, endless pulsing, side-to-side bobbing and a white blinking flash.
 * OnEnable resets the starting scale or position so each enable begins from the same state.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TweenUI : MonoBehaviour
{
    public bool isScale, isScaleUpdate, isMove, isPingPongRotate, isTweenAlpha, isPingPongMove, isLeft;
    [Header("EffectTxt")]
    public float timeTweenY, timeEndTween;

    #region CallFunction
    private void OnEnable()
    {
        if (isScale)
        {
            // Starting at zero lets OnStart grow the object into view.
            transform.localScale = Vector3.zero;
        }
        else if (isPingPongMove)
        {
            transform.localPosition = Vector3.zero;
        }
    }

    public void OnStart(float timeWait)
    {
        if (isScale)
        {
            // Grows to full size while rising 0.5 world units over timeTweenY, then EndTween hands
            // the object to Recycle after timeWait.
            transform.DOScale(Vector3.one, timeTweenY).SetEase(Ease.Linear);
            transform.DOMoveY(transform.position.y + 0.5f, timeTweenY).SetEase(Ease.Linear);
            StartCoroutine(EndTween(timeWait));
        }
    }
    public void OnStartScaleUpdate()
    {
        transform.localScale = Vector3.one;
        // Endless yoyo between scale 1 and 1.5, half a second each way, until OnEndScaleUpdate
        // kills it.
        transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
    public void OnStartScaleUpdateWatchAds()
    {
        transform.localScale = Vector3.one;
        transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
    public void OnEndScaleUpdate()
    {
        // Kills every tween on the transform, including any move tween, then restores the normal
        // scale.
        DOTween.Kill(transform);
        transform.localScale = Vector3.one;
    }
    public void OnEndScaleUpdateWatchAds()
    {
        DOTween.Kill(transform);
        transform.localScale = Vector3.one;
    }
    void Start()
    {
        if (isPingPongMove)
        {
            if (isLeft)
            {
                // Bobs between the local start and x -10, or x 5 when isLeft is false, every 2 s
                // endlessly.
                transform.DOLocalMoveX(-10, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            else
            {
                transform.DOLocalMoveX(5, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
        }
    }
    public void OnStartTweenColor()
    {
        DOTween.Kill(transform.GetComponent<Image>());
        // Killing first keeps flashes from stacking; 12 yoyo loops of 0.1 s give six fades to 30 %
        // alpha and back, and the colour is set to white at the end.
        transform.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0.3f), 0.1f).SetLoops(12, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(OnCompleteTweenColor);
    }
    public void OnCompleteTweenColor()
    {
        transform.GetComponent<Image>().color = Color.white;
    }
    public IEnumerator EndTween(float timeWait)
    {
        yield return new WaitForSeconds(timeWait);
        gameObject.Recycle();
    }
    #endregion
}
