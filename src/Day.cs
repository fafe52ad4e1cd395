using UnityEngine;

/// <summary>
/// Day of the seven-day mission cycle that a block of missions belongs to.
/// </summary>
public enum Day
{
    Day1, Day2, Day3, Day4, Day5, Day6, Day7
}
