// Plain stand-in for the Unity engine (UnityEngine): WWW and the Android bridge. No network address is ever
// contacted and there is no Android device. A WWW is a finished request that a local service stand-in
// (stubs/Services) answered. AndroidJavaClass/AndroidJavaObject throw on construction, as the analytics calls in src
// (all inside try/catch) expect off the device.
using System;

namespace UnityEngine
{
    public class WWW
    {
        // Answered locally, so it never failed (src reads only error).
        public string error => null;

        internal WWW() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args) => throw NoDevice(className);

        internal static Exception NoDevice(string what) =>
            new InvalidOperationException("AndroidJava: no Android device here (" + what + ")");

        public T GetStatic<T>(string fieldName) => throw NoDevice(fieldName);
        public void Call(string methodName, params object[] args) => throw NoDevice(methodName);

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw NoDevice(className);
    }
}
