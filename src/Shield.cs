/*
 * Holds a StickMan reference for other scripts to read.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
    public StickMan stickMan;
}
