// Stand-in for Unity's Input, Touch, Screen and Time. The host sets the device's state (mouse,
// screen size); there are no touches. The frame step derives the button edges and advances the time.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public int fingerId { get; }
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        static bool down;
        static bool up;
        static bool heldLastFrame;

        // Host-facing: the pointer position, and whether button 0 is held this frame.
        public static Vector3 mousePosition { get; set; }
        public static bool mouseHeld { get; set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static int touchCount => 0;

        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        internal static void BeginFrame()
        {
            down = mouseHeld && !heldLastFrame;
            up = !mouseHeld && heldLastFrame;
        }

        internal static void EndFrame()
        {
            heldLastFrame = mouseHeld;
        }

        internal static void Reset()
        {
            down = up = heldLastFrame = mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        // Settable by the host: the device's screen.
        public static int width { get; set; } = 750;
        public static int height { get; set; } = 1334;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
    }
}
