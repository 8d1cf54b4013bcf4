// Plain stand-in for the Unity engine (UnityEngine): WWW and the Android bridge. No network address is ever
// contacted and there is no Android device. A WWW made from a URL answers with an error at once; a local service
// stand-in makes its answer with WWW.Answer. AndroidJavaClass/AndroidJavaObject throw on construction, as the
// analytics calls in src (all inside try/catch) expect off the device.
using System;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => true;

        public WWW(string url)
        {
            this.url = url;
            error = "No network in this stand-in: " + url + " was not requested";
        }

        WWW(string url, string text, string error) { this.url = url; this.text = text ?? ""; this.error = error; }

        // A finished request with this body (error null), for the local stand-ins of the game's services.
        public static WWW Answer(string url, string text) => new WWW(url, text, null);

        public void Dispose() { }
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
