// Stand-in for the Unity engine: the keyboard and mouse as the old Input class reads them, set by the
// host for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, RightControl, LeftControl,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly List<KeyCode> queuedPress = new List<KeyCode>();
        private static readonly List<KeyCode> queuedHold = new List<KeyCode>();
        private static readonly List<KeyCode> queuedRelease = new List<KeyCode>();
        private static readonly List<KeyCode> releaseNext = new List<KeyCode>();
        private static readonly HashSet<int> mouseDown = new HashSet<int>();
        private static readonly HashSet<int> queuedMouse = new HashSet<int>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }

        /// <summary>
        /// As in Unity's default input settings: the arrows and W, A, S, D, with no smoothing.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
            }
            if (axisName == "Vertical")
            {
                return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
            }
            throw new System.ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }

        private static float Axis(KeyCode arrow, KeyCode letter)
        {
            return held.Contains(arrow) || held.Contains(letter) ? 1 : 0;
        }

        internal static void Press(KeyCode key) { queuedPress.Add(key); }
        internal static void Hold(KeyCode key) { queuedHold.Add(key); }
        internal static void Release(KeyCode key) { queuedRelease.Add(key); }
        internal static void Click(int button) { queuedMouse.Add(button); }

        /// <summary>
        /// A pressed key is down for one frame and up the next.
        /// </summary>
        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown.Clear();
            foreach (KeyCode key in releaseNext)
            {
                if (held.Remove(key))
                {
                    up.Add(key);
                }
            }
            releaseNext.Clear();
            foreach (KeyCode key in queuedPress)
            {
                down.Add(key);
                held.Add(key);
                releaseNext.Add(key);
            }
            foreach (KeyCode key in queuedHold)
            {
                if (held.Add(key))
                {
                    down.Add(key);
                }
            }
            foreach (KeyCode key in queuedRelease)
            {
                if (held.Remove(key))
                {
                    up.Add(key);
                }
            }
            mouseDown.UnionWith(queuedMouse);
            queuedPress.Clear();
            queuedHold.Clear();
            queuedRelease.Clear();
            queuedMouse.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            queuedPress.Clear();
            queuedHold.Clear();
            queuedRelease.Clear();
            releaseNext.Clear();
            mouseDown.Clear();
            queuedMouse.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
