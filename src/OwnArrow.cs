using UnityEngine;

/// <summary>
/// Side that shot an arrow; decides what the arrow may hurt.
/// </summary>
public enum OwnArrow
{
    Player, Enemy
}
