// Stand-in for UnityEngine.Touch: one finger's state in a frame, filled in by Input (settable here so the start program can build them).
using System;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        /// <summary>Screen position in pixels, (0, 0) at the bottom left.</summary>
        public Vector2 position { get; set; }
        /// <summary>How far the finger moved since the last frame, in pixels.</summary>
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }
}
