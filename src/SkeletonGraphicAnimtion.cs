/*
 * Runs an idle-and-attack loop on a Spine SkeletonGraphic. Update counts time while isRun is set
 * and no upgrade is playing, then plays one attack and stops the timer. EndAnim waits two seconds,
 * then either restarts the loop through OnStart or, when isMove is set, slides the object 400
 * units right, snaps it back to its starting x and slides again before OnStartMove restarts the
 * timer. OnUpgradeAnim interrupts this and uses the shared handle co to stop any pending wait.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonGraphicAnimtion : MonoBehaviour
{
    public bool isMove;
    public bool isUpgrading;
    public bool isVIP;
    public bool isSetSkinAndSlot = false;
    [SerializeField] protected List<SlotRegionPair> attachments = new List<SlotRegionPair>();
    SkeletonGraphic skeletonGraphic;
    [SerializeField]
    private float curTime;
    public bool isRun;
    float startLocalPosX;


    void Awake()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
        startLocalPosX = transform.localPosition.x;
    }

    void OnEnable()
    {
        // AnimationState can still be null here, so it is checked before use.
        if (skeletonGraphic.AnimationState != null) skeletonGraphic.AnimationState.SetAnimation(0, "idle01", true);
        if (!isMove) OnStart("0","0",false);
    }

    void Start()
    {
        if (isVIP)
        {
            skeletonGraphic.Skeleton.SetSkin("set_VIP");
            skeletonGraphic.Skeleton.SetSlotsToSetupPose();
            GetComponent<SkeletonGraphic>().Skeleton.SetAttachment(attachments[0].slot, "arrow/" + "VIP");
            GetComponent<SkeletonGraphic>().Skeleton.SetAttachment(attachments[1].slot, "bowl/" + "VIP");
            skeletonGraphic.LateUpdate();
        }
    }

    public void OnStart(string idOutfit,string idBow,bool isSetSkinAndSlot)
    {
        curTime = 0;
        isRun = true;
        skeletonGraphic.AnimationState.SetAnimation(0, "idle01", true);
        if (isSetSkinAndSlot) SetSkinAndWeapon(idOutfit, idBow);
    }
    public void OnStartMove()
    {
        curTime = 0;
        isRun = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isUpgrading)
        {
            if (isRun)
            {
                curTime += Time.deltaTime;
                float timeAnim = 4;
                if (isMove) timeAnim = 2;
                // With isMove the attack comes after 2 seconds instead of 4. Clearing isRun makes
                // the attack fire once per cycle.
                if (curTime > timeAnim)
                {
                    skeletonGraphic.AnimationState.SetAnimation(0, "attack", false);
                    isRun = false;
                    EndAnimAttack();
                }
            }
        }
    }

    Coroutine co;
    public void EndAnimAttack()
    {
        co = StartCoroutine(EndAnim());
    }
    public IEnumerator EndAnim()
    {
        yield return new WaitForSeconds(2f);
        if (isMove)
        {
            transform.DOLocalMoveX(transform.localPosition.x + 400, 1f).OnComplete(OnCompleteTweenEndAnim);
        }
        else
        {
            OnStart("0","0", false);
        }
    }

    public void OnCompleteTweenEndAnim()
    {
        // Kills the finished tween and stops the pending wait before resetting the position, so no
        // earlier move or wait can act on the object afterwards.
        transform.DOKill();
        if (co != null) StopCoroutine(co);
        transform.localPosition = new Vector3(startLocalPosX, transform.localPosition.y, transform.localPosition.z);
        transform.DOLocalMoveX(transform.localPosition.x + 400, 1f).OnComplete(OnStartMove);
        skeletonGraphic.AnimationState.SetAnimation(0, "idle01", true);
        curTime = 0;
        isRun = false;
    }

    public void OnUpgradeAnim()
    {
        transform.DOKill();
        if(co != null) StopCoroutine(co);
        isUpgrading = true;
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        skeletonGraphic.AnimationState.SetAnimation(0, "update",false);
        skeletonGraphic.AnimationState.AddAnimation(0, "idle01", true, 0f);
        co = StartCoroutine(OnEndUpgradeAnim());
    }
    public IEnumerator OnEndUpgradeAnim()
    {
        yield return new WaitForSeconds(2f);
        // EndAnimAttack overwrites co, so a later interruption stops this new wait. The flags are
        // cleared after the wait starts, so the loop stays idle until EndAnim restarts it.
        EndAnimAttack();
        curTime = 0;
        isRun = false;
        isUpgrading = false;
    }

    public void SetSkinAndWeapon(string idOutfit, string idBow)
    {
        string skinName = "1";
        string arrowName = "1";
        string bowName = "1";
        // Ids with an underscore are used as they are, for example "2_1" gives "set2_1", unless
        // they contain "santa", which selects a fixed skin. Plain ids are parsed as integers, so a
        // non-numeric id without an underscore throws, and zero or below selects "empty".
        if (idOutfit.Contains("_"))
        {
            if (idOutfit.Contains("santa"))
            {
                skinName = "santa_nigg";
            }
            else
            {
                skinName = "set" + idOutfit;
            }
        }
        else
        {
            if (int.Parse(idOutfit) > 0)
            {
                skinName = "set" + idOutfit;
            }
            else
            {
                skinName = "empty";
            }
        }
        // The checks run in order, so an id containing "V" takes priority. Otherwise an id of 5
        // gives "arrow/5" and "bowl/bow5".
        if (idBow.Contains("V"))
        {
            arrowName = "arrow/" + "VIP";
            bowName = "bowl/" + "VIP";
        }
        else if (idBow.Contains("pine"))
        {
            arrowName = "arrow/" + "pine_arrow";
            bowName = "bowl/" + "pine_bow";
        }
        else if (idBow.Contains("reindeer"))
        {
            arrowName = "arrow/" + "reindeer_arrow";
            bowName = "bowl/" + "reindeer_bow";
        }
        else
        {
            arrowName = "arrow/" + idBow;
            bowName = "bowl/bow" + idBow;
        }
        skeletonGraphic.Skeleton.SetSkin(skinName);
        // Slots are reset to the new skin's setup pose before the arrow and bow are attached.
        // LateUpdate then rebuilds the graphic immediately.
        skeletonGraphic.Skeleton.SetSlotsToSetupPose();
        skeletonGraphic.Skeleton.SetAttachment(attachments[0].slot, arrowName);
        skeletonGraphic.Skeleton.SetAttachment(attachments[1].slot, bowName);
        skeletonGraphic.LateUpdate();
    }
}
[System.Serializable]
public class SlotRegionPair
{
    /// <summary>
    /// Lets the inspector pick this name from the skeleton's slots.
    /// </summary>
    [SpineSlot]
    public string slot;
}
