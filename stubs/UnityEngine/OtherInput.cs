// Plain stand-in for the Unity engine (UnityEngine): Input. There is no device: the host sets the pointer
// position before it delivers a touch, and there is no keyboard.
namespace UnityEngine
{
    public static class Input
    {
        // Screen pixels, origin bottom left (as Camera.ScreenToWorldPoint expects).
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(string name) => false;
    }
}
