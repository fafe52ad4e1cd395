using UnityEngine;

/// <summary>
/// Values of the int GameController.control. 0 puts player 1 on the left, shooting to the right;
/// 1 mirrors the field.
/// </summary>
public static class Control
{
    public const int Left = 0;
    public const int Right = 1;
    public const int LeftToRight = 0;
}
