using UnityEngine;

/// <summary>
/// Phase of a round; StartGame comes first so a fresh GameController is not already running.
/// </summary>
public enum StateGame
{
    StartGame, RunningGame, EndGame
}
