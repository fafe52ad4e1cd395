/*
 * Drives a Spine SkeletonAnimation. OnStart moves its renderer onto the UI sorting layer and loops
 * idle01, Update then plays an attack every four seconds while isRun is set, and OnEnd puts the
 * renderer back on the Default layer and stops the cycle. SetSkinAndWeapon builds skin and
 * attachment names from numeric ids. The components are cached in Awake, so the public methods
 * need Awake to have run first.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class SkeletonAnimController : MonoBehaviour
{
    [SerializeField] protected List<SlotRegionPair> attachments = new List<SlotRegionPair>();
    private float curTime = 0;
    public bool isRun;
    SkeletonAnimation anim;
    MeshRenderer mesh;
    SkeletonGraphic skeletonGraphic;

    void Awake()
    {
        anim = GetComponent<SkeletonAnimation>();
        mesh = GetComponent<MeshRenderer>();

    }
    void Start()
    {
    }

    public void OnStart(int sortingOrder)
    {
        mesh.sortingOrder = sortingOrder;
        mesh.sortingLayerName = "UI";
        isRun = true;
        curTime = 0;
        anim.state.AddAnimation(0, "idle01", true, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isRun)
        {
            curTime += Time.deltaTime;
            if (curTime > 4)
            {
                anim.state.SetAnimation(0, "attack", false);
                // Queued behind the one-shot attack, so the idle loop resumes 1.5 seconds after
                // the attack.
                anim.state.AddAnimation(0, "idle01", true, 1.5f);
                curTime = 0;
            }
        }
    }

    public void OnEnd()
    {
        mesh.sortingOrder = -2;
        mesh.sortingLayerName = "Default";
        isRun = false;
        anim.state.SetAnimation(0, "idle02", false);
    }

    public void SetSkinAndWeapon(int idOutfit, int idBow)
    {
        string skinName = "1";
        string arrowName = "1";
        string bowName = "1";
        // Ids below ten are zero-padded: 7 gives "set07" and 12 gives "set12".
        skinName = idOutfit < 10 ? "set0" + idOutfit : "set" + idOutfit;
        if (idBow == 30)
        {
            arrowName = "arrow/" + "VIP";
            bowName = "bowl/" + "bowVIP";
        }
        else
        {
            arrowName = "arrow/" + idBow;
            bowName = "bowl/bow" + idBow;
        }
        anim.Skeleton.SetSkin(skinName);
        // The attachments list needs at least two entries: index 0 is the arrow slot and index 1
        // is the bow slot.
        anim.Skeleton.SetAttachment(attachments[0].slot, arrowName);
        anim.Skeleton.SetAttachment(attachments[1].slot, bowName);
    }
}
