// Stand-in for UnityEngine.Input: touches, the mouse and keys, as the start program feeds them frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Touch[] current = Array.Empty<Touch>();
        static bool mouseHeld, mouseDown, mouseUp;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Fed by the start program: the touches of the coming frame.</summary>
        public static void SetTouches(params Touch[] touches) => current = touches ?? Array.Empty<Touch>();

        /// <summary>Fed by the start program: where the mouse is and whether its left button is held.</summary>
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            if (held && !mouseHeld) mouseDown = true;
            if (!held && mouseHeld) mouseUp = true;
            mouseHeld = held;
        }

        /// <summary>Fed by the start program: a key pressed in the coming frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            keysDown.Clear();
        }
    }
}
