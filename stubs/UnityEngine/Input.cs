// Stand-in for the engine's Input (UnityEngine): a device whose state the Player or a test sets (Press, Release, SetAxis,
// mousePosition); "down" and "up" hold for the frame in which the change was made.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> released = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        /// <summary>Presses a key (or mouse button) now: GetKeyDown answers true during this frame, GetKey until it is released.</summary>
        public static void Press(KeyCode key)
        {
            held[key] = Time.frameCount;
            released.Remove(key);
        }

        /// <summary>Releases a key: GetKeyUp answers true during this frame.</summary>
        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
                released[key] = Time.frameCount;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Lets go of every key and axis.</summary>
        public static void Clear()
        {
            held.Clear();
            released.Clear();
            axes.Clear();
            mouseScrollDelta = Vector2.zero;
        }

        public static bool anyKey
        {
            get { return held.Count > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.ContainsKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.TryGetValue(key, out int frame) && frame == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.TryGetValue(key, out int frame) && frame == Time.frameCount;
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            float value = GetAxis(axisName);
            return value > 0f ? 1f : value < 0f ? -1f : 0f;
        }
    }
}
