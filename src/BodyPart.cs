/*
 * Links a collider object to the StickMan that arrow hits damage.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public StickMan stickMan;
}
