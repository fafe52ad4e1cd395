using UnityEngine;

/// <summary>
/// Part of the stickman rig that an outfit piece is attached to. The value indexes
/// AddOutfitStickMan.body, so body must list the parts in this order.
/// </summary>
public enum BodyPart_StickMan
{
    Head,
    Torso,
    ArmToBowUpper,
    ArmToBowLower,
    ArmToLineBowUpper,
    ArmToLineBowLower,
    L_LegUpper,
    L_LegLower,
    R_LegUpper,
    R_LegLower
}
