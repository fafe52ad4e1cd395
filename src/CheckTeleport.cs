/*
 * Only holds a BossController reference that is assigned in the Inspector.
 */
using UnityEngine;

public class CheckTeleport : MonoBehaviour
{
    public BossController boss;
}
