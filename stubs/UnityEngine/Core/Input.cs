// Engine stand-in: Input, reporting what the host feeds for the current frame (keys, mouse, touches).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static bool s_MouseHeld;
        internal static bool s_MouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is ever reported here; Unity also reports buttons 1 and 2, the right
            // and middle buttons.
            return button == 0 && s_MouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_MouseUp;
        }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        /// <summary>Keys queued by the host are held for one frame: down on that frame, up on the next.</summary>
        internal static void NextFrame()
        {
            s_Up.Clear();
            s_Up.UnionWith(s_Held);
            s_Up.ExceptWith(s_Queued);
            s_Down.Clear();
            s_Down.UnionWith(s_Queued);
            s_Down.ExceptWith(s_Held);
            s_Held.Clear();
            s_Held.UnionWith(s_Queued);
            s_Queued.Clear();
            s_MouseUp = false;
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Queued.Clear();
            s_Touches.Clear();
            s_MouseHeld = false;
            s_MouseUp = false;
            mousePosition = Vector3.zero;
        }
    }
}
