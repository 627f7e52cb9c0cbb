// Stand-in for UnityEngine.Input (touches, mouse, keys), Touch, TouchPhase and KeyCode, with setters the host drives it by.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
        static readonly bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];

        static Input()
        {
            Engine.Updated += EndFrame;
            Engine.Resetting += Clear;
        }

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => pressed[button];
        public static bool GetMouseButtonUp(int button) => released[button];
        public static bool GetKeyDown(KeyCode key) => tapped.Contains(key);
        public static bool GetKeyUp(KeyCode key) => tapped.Contains(key);

        // Host: the touches from now on. After each frame Began/Moved become Stationary and Ended/Canceled go away.
        public static void SetTouches(params Touch[] now)
        {
            touches.Clear();
            touches.AddRange(now);
        }

        // Host: presses or releases a mouse button; Down/Up hold for the next frame.
        public static void SetMouseButton(int button, bool down)
        {
            pressed[button] = down && !held[button];
            released[button] = !down && held[button];
            held[button] = down;
        }

        // Host: a tap of a key; GetKeyDown and GetKeyUp are both true for the next frame.
        public static void PressKey(KeyCode key) => tapped.Add(key);

        static void EndFrame()
        {
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touches.Count; i++)
            {
                Touch t = touches[i];
                t.phase = TouchPhase.Stationary;
                touches[i] = t;
            }
            System.Array.Clear(pressed);
            System.Array.Clear(released);
            tapped.Clear();
        }

        static void Clear()
        {
            touches.Clear();
            tapped.Clear();
            System.Array.Clear(held);
            System.Array.Clear(pressed);
            System.Array.Clear(released);
            mousePosition = Vector3.zero;
        }
    }
}
