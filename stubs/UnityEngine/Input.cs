// Stand-in for the engine's Input. The host sets it (SetMouseButton, SetAxis, PressKey, SetTouches:
// stand-in-only members) and the scripts read it during the frames that follow.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304, Mouse0 = 323, Mouse1, Mouse2,
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], wasHeld = new bool[3], down = new bool[3], up = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        /// <summary>
        /// An axis that was never set gives 0, and set values come back unsmoothed, whereas Unity
        /// throws for an axis that is not set up and smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        // ---- stand-in-only: set by the host ----
        public static void SetMouseButton(int button, bool isHeld) => held[button] = isHeld;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>The key goes down during the next frame only.</summary>
        public static void PressKey(KeyCode key) => nextKeys.Add(key);
        /// <summary>The touches of the next frame (none: no finger on the screen).</summary>
        public static void SetTouches(params Touch[] t) => touches = t;

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) { down[i] = held[i] && !wasHeld[i]; up[i] = !held[i] && wasHeld[i]; }
            keysDown = nextKeys;
            nextKeys = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) wasHeld[i] = held[i];
            keysDown.Clear();
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) held[i] = wasHeld[i] = down[i] = up[i] = false;
            axes.Clear(); nextKeys.Clear(); keysDown.Clear();
            touches = new Touch[0];
        }
    }
}
