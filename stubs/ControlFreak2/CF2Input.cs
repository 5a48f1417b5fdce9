// Stand-in for the ControlFreak2 touch-input plug-in: its input reads Unity's Input, which the host feeds.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKey(KeyCode key) { return Input.GetKey(key); }
        public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
        public static float GetAxisRaw(string axisName) { return Input.GetAxisRaw(axisName); }
        public static Vector3 mousePosition { get { return Input.mousePosition; } }
    }
}
