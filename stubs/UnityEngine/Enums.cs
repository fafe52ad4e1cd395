// Stand-in for UnityEngine's plain enums the scripts use: SystemLanguage, KeyCode, TextAnchor, TextureFormat, RigidbodyType2D, RigidbodyConstraints2D, ForceMode2D, TouchPhase (Unity's values).
using System;

namespace UnityEngine
{
    /// <summary>The device language: the ones the scripts and tests name, with Unity's values.</summary>
    public enum SystemLanguage
    {
        English = 10,
        German = 15,
        Russian = 30,
    }

    /// <summary>Keyboard keys: the one the scripts read, with Unity's value (its ASCII code).</summary>
    public enum KeyCode
    {
        Escape = 27,
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezeAll = 7,
    }

    public enum ForceMode2D
    {
        /// <summary>Scaled by the fixed step and divided by mass.</summary>
        Force = 0,
        /// <summary>An instant change of momentum: divided by mass only.</summary>
        Impulse = 1,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
    }
}
