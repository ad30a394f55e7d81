// Stand-in for Unity's Input: the mouse (one finger on the touch screen) and keys, fed by the start and the
// tests through Press/Release/Key; what is pressed shows as "down" for the frame that follows.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

    public static class Input
    {
        static bool s_held, s_pressQueued, s_releaseQueued, s_down, s_up;
        static readonly HashSet<KeyCode> s_keysQueued = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return s_held ? 1 : 0; } }

        /// <summary>The finger touches the screen at the next frame.</summary>
        public static void Press(Vector3 at) { mousePosition = at; s_pressQueued = true; }
        /// <summary>The finger leaves the screen at the next frame.</summary>
        public static void Release() { s_releaseQueued = true; }
        /// <summary>A key goes down at the next frame.</summary>
        public static void Key(KeyCode k) { s_keysQueued.Add(k); }

        internal static void BeginFrame()
        {
            s_down = s_pressQueued; s_up = s_releaseQueued && !s_pressQueued;
            if (s_pressQueued) s_held = true;
            else if (s_releaseQueued) s_held = false;
            s_pressQueued = false;
            if (!s_down) s_releaseQueued = false;
            s_keysDown.Clear(); s_keysDown.UnionWith(s_keysQueued); s_keysQueued.Clear();
        }

        public static bool GetMouseButtonDown(int b) { return b == 0 && s_down; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && s_up; }
        public static bool GetMouseButton(int b) { return b == 0 && s_held; }
        public static bool GetKeyDown(KeyCode k) { return s_keysDown.Contains(k); }
    }
}
