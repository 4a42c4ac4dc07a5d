// Stand-in for UnityEngine.Input, KeyCode, Touch, Cursor and TouchScreenKeyboard: the host sets the values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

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
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static Touch GetTouch(int index) => touchList[index];

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown ? held.Add(key) : held.Remove(key))
            {
                (isDown ? pressed : released).Add(key);
            }
        }

        public static void SetMouseButton(int button, bool isDown) => SetKey(KeyCode.Mouse0 + button, isDown);

        public static void SetTouches(params Touch[] current) => touchList = current ?? new Touch[0];

        static KeyCode Parse(string name) => name.Length == 1 && char.IsDigit(name[0])
            ? KeyCode.Alpha0 + (name[0] - '0')
            : (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", "") + (name == "up" || name == "down" || name == "left" || name == "right" ? "arrow" : ""), true);

        /// <summary>
        /// Unity has no such step; the host calls it. GetKeyDown and GetKeyUp see a SetKey change
        /// only after the next BeginFrame, and only until the one after. A key pressed and released
        /// between two calls reads as both down and up, while GetKey stays false.
        /// </summary>
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            up.Clear();
            up.UnionWith(released);
            released.Clear();
        }

        internal static void Reset()
        {
            foreach (HashSet<KeyCode> set in new[] { held, pressed, released, down, up })
            {
                set.Clear();
            }
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public enum TouchScreenKeyboardType
    {
        Default,
        NumberPad = 4,
        EmailAddress = 7
    }

    public class TouchScreenKeyboard
    {
        public string text { get; set; }
        public bool active { get; set; }

        /// <summary>
        /// Unlike Unity, no keyboard appears and the keyboard type is ignored. The returned object
        /// keeps the given text and stays active until someone sets those properties.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default) => new TouchScreenKeyboard { text = text, active = true };
    }
}
