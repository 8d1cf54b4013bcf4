// Plain stand-in for the Unity engine (UnityEngine): the frame loop the host and tests drive. It calls the Unity
// messages by reflection (any access, inherited too), runs coroutines and Invokes on scaled time, performs the
// deferred Destroys and loads scenes (the host's SceneBuilder creates a scene's root objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double at; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        internal static string pendingScene;
        static int frame;
        static bool inFrame, endPhase;
        const double Eps = 1e-6;

        /// <summary>Exceptions thrown by game code called from the engine (logged and swallowed, as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Each frame with the scaled delta time (tween and animation stand-ins run on it).</summary>
        public static event Action<float> Updaters;

        /// <summary>Set by the host/tests: creates the root objects of the named scene.</summary>
        public static Action<string> SceneBuilder;

        public static void Tick(float deltaSeconds)
        {
            frame++;
            inFrame = true;
            endPhase = false;
            // Unity caps deltaTime at Time.maximumDeltaTime, but this stub uses the given step
            // uncapped, so Tick(5f) advances time by five seconds in one frame.
            Time.deltaTime = deltaSeconds * Time.timeScale;
            time += Time.deltaTime;
            try
            {
                RunStarts();
                foreach (var go in objects.ToArray())
                    foreach (var c in go.components.ToArray())
                        if (c.on && c.started && !c.destroyed)
                        {
                            // Only Update is sent each frame; LateUpdate and FixedUpdate are never
                            // called in this stub, unlike Unity, which calls both.
                            var m = FindMethod(c.GetType(), "Update", 0);
                            if (m != null) Call(c, m, null);
                        }
                RunCoroutines();
                RunInvokes();
                if (Updaters != null)
                    foreach (Action<float> u in Updaters.GetInvocationList())
                        try { u(Time.deltaTime); } catch (Exception e) { Report(e); }
                endPhase = true;
                RunCoroutines();
                RunDestroys();
            }
            finally { inFrame = false; endPhase = false; }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        public static void Run(float seconds, float step = 1f / 30f)
        {
            for (double left = seconds; left > Eps; left -= step) Tick((float)Math.Min(step, left));
        }

        public static void LoadScene(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go._transform._parent == null && !go.dontDestroy) DestroyNow(go);
            Application.loadedLevelName = name;
            SceneBuilder?.Invoke(name);
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go._transform._parent == null) DestroyNow(go);
            objects.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            time = 0;
            frame = 0;
            Time._timeScale = 1f;
            Time.deltaTime = 0f;
            Application.loadedLevelName = "";
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Resources.ClearCache();
            Exceptions.Clear();
        }

        /// <summary>Calls a message (e.g. "OnMouseDown") on every component of the object, private ones too, as Unity's
        /// input does; a coroutine it returns is started.</summary>
        public static void SendMessage(GameObject target, string methodName)
        {
            foreach (var c in target.components.ToArray()) Message(c, methodName);
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition);
            return methods[key] = found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return null;
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static void Message(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, 0);
            if (m == null) return;
            var result = Call(c, m, null);
            if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
        }

        // ---- activation ----
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go == null || c.go.asset || c is Transform) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Message(c, "Awake");
                if (c.destroyed) return;
                active = c.go.activeInHierarchy;
            }
            bool on = active && (!(c is Behaviour b) || b._enabled);
            if (on != c.on)
            {
                c.on = on;
                if (on)
                {
                    Message(c, "OnEnable");
                    if (!c.started && !c.startQueued) { c.startQueued = true; pendingStart.Add(c); }
                }
                else Message(c, "OnDisable");
            }
            if (!c.go.activeInHierarchy && c is MonoBehaviour mb)
                foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.asset) return;
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all)
                foreach (var c in g.components.ToArray()) Refresh(c);
        }

        internal static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var t in go._transform.children.ToArray()) Collect(t.go, into);
        }

        static void RunStarts()
        {
            for (int round = 0; pendingStart.Count > 0 && round < 100; round++)
            {
                var batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var c in batch)
                {
                    c.startQueued = false;
                    if (c.destroyed || !c.on || c.started) continue;
                    c.started = true;
                    Message(c, "Start");
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y is YieldInstruction ? y : null;
                co.yieldFrame = frame;
                if (y is WaitForSeconds ws) co.resumeAt = time + ws.seconds;
                if (y is WaitForEndOfFrame) co.endFrame = inFrame && !endPhase ? frame : frame + 1;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return endPhase && frame >= co.endFrame;
                case WaitForSeconds _: return !endPhase && frame > co.yieldFrame && time >= co.resumeAt - Eps;
                case Coroutine other: return !endPhase && other.done;
                default: return !endPhase && frame > co.yieldFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = time + delay, frame = frame });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(e => e.owner == (object)owner && e.method == method);

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (!e.owner) { invokes.Remove(e); continue; }
                if (frame <= e.frame || time < e.at - Eps) continue;
                invokes.Remove(e);
                var m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); continue; }
                var result = Call(e.owner, m, null);
                if (result is IEnumerator routine) StartCoroutine(e.owner, routine);
            }
        }

        // ---- Destroy ----
        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, time + delay));

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = destroyQueue.Where(d => d.at <= time + Eps).ToList();
                if (due.Count == 0) return;
                destroyQueue.RemoveAll(d => d.at <= time + Eps);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all) g.dying = true;
                foreach (var g in all) foreach (var c in g.components.ToArray()) Refresh(c);
                foreach (var g in all) foreach (var c in g.components.ToArray()) if (c.awoken && !c.destroyed) Message(c, "OnDestroy");
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                go._transform._parent?.children.Remove(go._transform);
                go._transform._parent = null;
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            else if (obj is Component c)
            {
                if (c.on) { c.on = false; Message(c, "OnDisable"); }
                if (c.awoken) Message(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
            invokes.RemoveAll(e => e.owner.destroyed);
            foreach (var co in coroutines) if (co.owner.destroyed) co.done = true;
        }
    }
}
