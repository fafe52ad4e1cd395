using UnityEngine;

/// <summary>
/// Values of the int sound settings (GameController.music and sound); 1 means on.
/// </summary>
public static class ControlSound
{
    public const int Unmute = 1;
}
