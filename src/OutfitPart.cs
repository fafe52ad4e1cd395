/*
 * Serializable link between an outfit transform, its sprite and the stick-man bone it attaches to.
 */
using UnityEngine;

[System.Serializable]
public class OutfitPart
{
    public BodyPart_StickMan bodyPart_StickMan;
    public Transform bodyPart;
    public SpriteRenderer sprite;
}
