/*
 * Attaches sprite parts to a stick man's bones so they move with it, either in gameplay or in a UI
 * preview, and later detaches, hides or destroys them. Each OutfitPart's enum is cast to an index
 * into AddOutfitStickMan.body. Most methods read stickMan, so it must be assigned first. The
 * controller also passes on its skin colour, links a Head part as the helmet and adds an HP bonus.
 */
using System.Collections.Generic;
using UnityEngine;

public class OufitController : MonoBehaviour
{
    public GameObject outfitUI;
    public string idAnim;
    public List<OutfitPart> outfitParts;
    public Color skin;
    public const string LAYER_NAME = "UI";
    [HideInInspector]
    public Transform stickMan;
    public string nameOutfit;
    public int hpAdded;
    public float hpUpgraded;
    public int costUpgrade;
    #region SET OUTFIT PLAYER
    public void SetOutfit()
    {
        for (var i = 0; i < outfitParts.Count; i++)
        {
            // The enum value is used as an array index, so the enum order must match the order of
            // AddOutfitStickMan.body.
            outfitParts[i].bodyPart.parent = stickMan.GetComponent<AddOutfitStickMan>().body[(int)outfitParts[i].bodyPart_StickMan].transform;
        }
        SetSkinStickMan();
    }
    #endregion
    #region SET OUTFIT UI
    /// <summary>
    /// The orderOffset is added to each part's current order, so calling this twice on the
    /// same outfit stacks the offset.
    /// </summary>
    public void SetOutfitUI(int orderOffset)
    {
        var objectOutfit = stickMan.GetComponent<AddOutfitStickMan>();
        for (var i = 0; i < outfitParts.Count; i++)
        {
            outfitParts[i].bodyPart.parent = objectOutfit.body[(int)outfitParts[i].bodyPart_StickMan].transform;
            outfitParts[i].sprite.sortingLayerName = LAYER_NAME;
            outfitParts[i].sprite.sortingOrder = outfitParts[i].sprite.sortingOrder + orderOffset;
        }
    }

    public void DeactiveOutfitUI()
    {
        for (var i = 0; i < outfitParts.Count; i++)
        {
            outfitParts[i].bodyPart.gameObject.SetActive(false);
        }
    }
    #endregion
    public void DestroyOutfit()
    {
        for (var i = 0; i < outfitParts.Count; i++)
        {
            Destroy(outfitParts[i].bodyPart.gameObject);
        }
        // The parts were reparented onto stick-man bones, so destroying this object alone would
        // leave them behind.
        Destroy(gameObject);
    }
    public void ReleaseOutfit()
    {
        for (var i = 0; i < outfitParts.Count; i++)
        {
            outfitParts[i].bodyPart.parent = stickMan;
        }
    }
    public void AddHelmet()
    {
        int j = 0;
        for (j = 0; j < outfitParts.Count; j++)
        {
            // The helmet is the first Head part that has a Rigidbody2D. If there is none, the
            // method returns with nothing changed. That part must also carry a Helmet component.
            if (outfitParts[j].bodyPart_StickMan == BodyPart_StickMan.Head && outfitParts[j].bodyPart.GetComponent<Rigidbody2D>()) break;
        }
        if (j >= outfitParts.Count) return;
        stickMan.GetComponent<StickMan>().helmet = outfitParts[j].bodyPart.gameObject;
        outfitParts[j].bodyPart.GetComponent<Helmet>().stickMan = stickMan.GetComponent<StickMan>();
    }
    public void AddHp()
    {
        stickMan.GetComponent<StickMan>().hp += hpAdded;
    }
    public void SetSkinStickMan()
    {
        stickMan.GetComponent<AddOutfitStickMan>().SetSkinStickMan(skin);
    }
}
