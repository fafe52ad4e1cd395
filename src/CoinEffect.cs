/*
 * Animates a dropped coin. After OnStartInGame, physics moves the coin for 2 seconds, and it is
 * then frozen for 0.25 seconds. After that it shrinks while flying to the in-game gold counter. On
 * arrival it reports coinAdded to UIManager, plays the gold effect and recycles itself, so
 * OnStartInGame must be called again each time the coin is reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CoinEffect : MonoBehaviour
{
    public float minSpeed;
    public float maxSpeed;
    float speed;
    public Transform targetCoinIngame;
    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    public int coinAdded;
    Rigidbody2D rigid;
    [SerializeField]
    bool isRun;
    bool isDecreaseSpeed;
    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rigid = GetComponent<Rigidbody2D>();
    }
    public void OnStartInGame(int coinAdded)
    {
        // The flags are reset here because a recycled coin keeps the state it had when it was last
        // used.
        isRun = false;
        isDecreaseSpeed = false;
        rigid.simulated = true;
        this.coinAdded = coinAdded;
        speed = Random.Range(minSpeed,maxSpeed);
        StartCoroutine(EndTween());
    }
    public IEnumerator EndTween()
    {
        yield return new WaitForSeconds(2f);
        rigid.simulated = false;
        yield return new WaitForSeconds(0.25f);
        transform.DOScale(new Vector3(0.2f,0.2f,1f),1.5f).SetEase(Ease.Linear);
        isRun = true;
    }
    void Start()
    {
        targetCoinIngame = UIManager.instance.goldMainPanel;

    }
    private void Update()
    {
        if(isRun){
            float distance = Vector2.Distance(transform.position, targetCoinIngame.position);
            if (distance <= 0.1f)
            {
                UIManager.instance.RunEffectGold(coinAdded, false);
                // The scale is restored and the tween killed before recycling, so that a reused
                // coin starts at full size.
                transform.localScale = Vector3.one;
                UIManager.instance.goldEffectMainPanel.gameObject.SetActive(true);
                UIManager.instance.goldEffectMainPanel.Play();
                transform.DOKill();
                gameObject.Recycle();
                
                
                return;
            }
            // The lerp factor deltaTime*speed/distance moves the coin about speed units per second
            // whatever the distance: with speed 5 and distance 2 the factor is 2.5*deltaTime,
            // which gives a step of 5*deltaTime.
            transform.position = Vector2.Lerp(transform.position, targetCoinIngame.position, Time.deltaTime * speed / distance);
        }
    }
}
