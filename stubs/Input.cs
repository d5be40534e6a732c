// Stand-in for Unity's Input, Touch, Screen and Time. The host sets the device's state (mouse,
// touches, screen size); the frame step derives the button edges and advances the time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool down;
        static bool up;
        static bool heldLastFrame;

        // Host-facing: the pointer position, and whether button 0 is held this frame.
        public static Vector3 mousePosition { get; set; }
        public static bool mouseHeld { get; set; }

        // Host-facing: the touches of this frame (none by default).
        public static List<Touch> touchList { get; set; } = new List<Touch>();

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static int touchCount => touchList.Count;

        public static Touch GetTouch(int index) => touchList[index];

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
            touchList = new List<Touch>();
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
