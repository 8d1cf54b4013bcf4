// Plain stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour.
// Messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) are called by EngineLoop through reflection.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, on, started, startQueued;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public bool CompareTag(string tag) => go.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (go != null) EngineLoop.Refresh(this); }
        }
        public bool isActiveAndEnabled => on;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
