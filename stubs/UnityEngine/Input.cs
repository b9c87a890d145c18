// Stand-in for the Unity engine's Input: keys, mouse buttons, the named buttons and axes of
// Unity's default input settings, and touches, read from a state that the host sets frame by frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, LeftShift, RightShift, LeftControl, RightControl,
        LeftAlt, RightAlt, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static float scroll;

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;

        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            scroll = 0f;
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>Key names as Unity writes them: "a", "space", "return", "up", "left shift", ...</summary>
        public static bool GetKeyDown(string name) { return down.Contains(FromName(name)); }

        internal static KeyCode FromName(string name)
        {
            switch (name)
            {
                case "space": return KeyCode.Space;
                case "return": return KeyCode.Return;
                case "escape": return KeyCode.Escape;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            // An unknown name gives KeyCode.None, so GetKeyDown(string) returns false, where Unity
            // throws an ArgumentException for an unknown key name.
            return System.Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
        }

        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

        /// <summary>Unity's default Submit button: Return or Space.</summary>
        public static bool GetButtonDown(string buttonName)
        {
            // Only "Submit" is known here, and any other button name gives false, where Unity
            // throws an ArgumentException for a button that is not set up.
            switch (buttonName)
            {
                case "Submit": return down.Contains(KeyCode.Return) || down.Contains(KeyCode.Space);
            }
            return false;
        }

        /// <summary>Unity's default axes: Horizontal from the arrows and A/D, Mouse ScrollWheel from the
        /// host's scroll.</summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                // Horizontal jumps straight to -1, 0 or 1 here, and holding both directions gives
                // 0, while Unity's default axis eases toward its value over a few frames; an
                // unknown axis name gives 0 here, where Unity throws an ArgumentException.
                case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
                case "Mouse ScrollWheel": return scroll;
            }
            return 0f;
        }

        static float Axis(KeyCode a, KeyCode b) { return held.Contains(a) || held.Contains(b) ? 1f : 0f; }
    }
}
