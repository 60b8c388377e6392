// Stands in for the Unity engine: Input, KeyCode and Touch. The host sets PlayerInput; each frame
// Input reads it and works out what went down and up since the last frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Minus = 45, Equals = 61,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>What the host's user does this frame: held buttons and keys, pointer, typed text, wheel.</summary>
    public static class PlayerInput
    {
        public static Vector3 mousePosition;
        public static readonly bool[] buttons = new bool[3];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static string typed = "";
        public static float wheel;
        public static Touch[] touches = new Touch[0];

        /// <summary>Unity's key names: "escape", "k", "1", "[+]", "=", "up", "mouse 0", ...</summary>
        public static KeyCode KeyByName(string name)
        {
            switch (name)
            {
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "[enter]": return KeyCode.KeypadEnter;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "-": return KeyCode.Minus;
                case "=": return KeyCode.Equals;
                case "[+]": return KeyCode.KeypadPlus;
                case "[-]": return KeyCode.KeypadMinus;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "mouse 0": return KeyCode.Mouse0;
                case "mouse 1": return KeyCode.Mouse1;
                case "mouse 2": return KeyCode.Mouse2;
            }
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
            if (name.Length == 1 && name[0] >= '0' && name[0] <= '9') return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 3 && name[0] == '[' && name[1] >= '0' && name[1] <= '9') return KeyCode.Keypad0 + (name[1] - '0');
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] wasHeld = new bool[3];
        static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        static float wheel;

        public static Vector3 mousePosition { get; private set; }
        public static string inputString { get; private set; }
        public static Touch[] touches { get; private set; }

        internal static void Reset()
        {
            Array.Clear(held, 0, 3);
            Array.Clear(wasHeld, 0, 3);
            Array.Clear(PlayerInput.buttons, 0, 3);
            keysNow.Clear(); keysBefore.Clear(); PlayerInput.keys.Clear();
            PlayerInput.typed = "";
            PlayerInput.wheel = 0f;
            PlayerInput.touches = new Touch[0];
            inputString = "";
            touches = new Touch[0];
        }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) { wasHeld[i] = held[i]; held[i] = PlayerInput.buttons[i]; }
            keysBefore = keysNow;
            keysNow = new HashSet<KeyCode>(PlayerInput.keys);
            for (int i = 0; i < 3; i++) if (held[i]) keysNow.Add(KeyCode.Mouse0 + i);
            mousePosition = PlayerInput.mousePosition;
            inputString = PlayerInput.typed;
            wheel = PlayerInput.wheel;
            touches = PlayerInput.touches;
        }

        internal static void EndFrame()
        {
            PlayerInput.typed = "";
            PlayerInput.wheel = 0f;
        }

        /// <summary>
        /// Only mouse buttons 0 to 2 exist in this stub, and a higher index throws
        /// IndexOutOfRangeException; Unity also accepts buttons up to 6.
        /// </summary>
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return held[button] && !wasHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return !held[button] && wasHeld[button]; }
        public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key) && !keysBefore.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keysNow.Contains(key) && keysBefore.Contains(key); }
        public static bool GetKey(string name) { return GetKey(PlayerInput.KeyByName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(PlayerInput.KeyByName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(PlayerInput.KeyByName(name)); }

        /// <summary>
        /// This stub knows only the "Mouse ScrollWheel" axis and throws for any other name. Unity
        /// instead reads any axis set up in the project's Input Manager and throws only for names
        /// that are not set up there.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse ScrollWheel") return wheel;
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
    }
}
