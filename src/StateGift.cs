using UnityEngine;

/// <summary>
/// Whether a timed gift box is still cooling down (Idle) or ready to open (Open).
/// </summary>
public enum StateGift
{
    Idle, Open
}
