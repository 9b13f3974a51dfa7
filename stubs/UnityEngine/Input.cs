// Stand-in for Unity's Input (UnityEngine): plain engine for running the scripts without Unity.
// The host sets keys, buttons, axes and touches (Set*); Host.Step calls BeginFrame and EndFrame around each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keysSet = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        static readonly HashSet<string> buttonsSet = new HashSet<string>(), buttonsNow = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touchList = new List<Touch>();
        static Touch[] touchesNow = new Touch[0];

        // ---- host side (the stand-in's own) ----

        // Held from the next frame on until set false.
        public static void SetKey(KeyCode key, bool held) { if (held) keysSet.Add(key); else keysSet.Remove(key); }
        public static void SetButton(string name, bool held) { if (held) buttonsSet.Add(name); else buttonsSet.Remove(name); }
        // Kept until set again (0 = centred).
        public static void SetAxis(string name, float value) { axes[name] = value; }
        // The touches of the next frame. After a frame a Began or Moved touch stays as Stationary
        // (deltaPosition zero) and an Ended or Canceled one is gone, as a finger left on the screen.
        public static void SetTouches(params Touch[] touches)
        {
            touchList.Clear();
            if (touches != null) touchList.AddRange(touches);
        }

        public static void Clear()
        {
            keysSet.Clear(); keysNow.Clear(); keysBefore.Clear();
            buttonsSet.Clear(); buttonsNow.Clear();
            axes.Clear(); touchList.Clear(); touchesNow = new Touch[0];
        }

        public static void BeginFrame()
        {
            keysBefore.Clear(); keysBefore.UnionWith(keysNow);
            keysNow.Clear(); keysNow.UnionWith(keysSet);
            buttonsNow.Clear(); buttonsNow.UnionWith(buttonsSet);
            touchesNow = touchList.ToArray();
        }

        public static void EndFrame()
        {
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch t = touchList[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
        }

        // ---- Unity's members ----

        public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }

        // Only in the first frame the key is held.
        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key) && !keysBefore.Contains(key); }

        /// <summary>
        /// Unset names read as not held; Unity throws for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string name) { return buttonsNow.Contains(name); }

        /// <summary>
        /// Unset axes give 0; Unity throws for an axis not set up.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

        public static int touchCount { get { return touchesNow.Length; } }
        public static Touch[] touches { get { return (Touch[])touchesNow.Clone(); } }
        public static Touch GetTouch(int index) { return touchesNow[index]; }
    }
}
