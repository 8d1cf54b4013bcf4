// Plain stand-in for the Unity engine (UnityEngine): Input. There is no device: the host sets the pointer
// position before it delivers a touch, and presses keys by name for the frame it wants them down.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> keysDown = new HashSet<string>();

        // Screen pixels, origin bottom left (as Camera.ScreenToWorldPoint expects).
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(string name) => keysDown.Contains(name);

        // Host side: a key counts as pressed this frame until it is released again.
        public static void SetKeyDown(string name, bool down)
        {
            if (down) keysDown.Add(name); else keysDown.Remove(name);
        }
    }
}
