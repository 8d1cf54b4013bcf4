// Plain stand-in for the Unity engine (UnityEngine): builds prefabs ("views") from "<path>.prefab.json" files under
// Resources/, in place of Unity's serialized prefabs. Format:
//   { "name", "active", "tag", "layer", "position", "localScale",
//     "components": [ { "type": "Simple", "enabled": true, "fields": { "f": value, ... }, "onClick": [ call, ... ] } ],
//     "children": [ node, ..., { "prefab": "Views/Other", "name": "Renamed" } ] }
// Values: numbers, strings, bools, arrays (arrays, List<>, or Vector/Color constructor arguments), objects
// (fields of a [Serializable] class), {"ref": "a/b", "type": "T"} (object at a path under the view root, "" = root),
// {"asset": "Path"} (Resources.Load of the field's type), a string into an asset field (placeholder of that name).
// Event calls: { "target": "path", "type": "T", "method": "OnFoo", "arg": value } added with the event's
// AddPersistentListener (so Instantiate copies them, retargeted to the clone).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class ViewLoader
    {
        const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static Dictionary<string, Type> types;

        sealed class Ctx
        {
            public string path;
            public GameObject root;
            public readonly List<(Component comp, JsonElement json)> pending = new List<(Component, JsonElement)>();
        }

        /// <summary>Builds the view at Resources/&lt;path&gt;.prefab.json as an inactive template outside the scene
        /// (what Resources.Load returns; Instantiate clones it). Null if there is no such file.</summary>
        public static GameObject LoadAsset(string path)
        {
            var file = Path.Combine(Resources.Root, path + ".prefab.json");
            if (!File.Exists(file)) return null;
            using var doc = JsonDocument.Parse(File.ReadAllText(file),
                new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            var ctx = new Ctx { path = path };
            ctx.root = BuildNode(doc.RootElement, null, ctx);
            foreach (var (comp, json) in ctx.pending) Configure(comp, json, ctx);
            return ctx.root;
        }

        /// <summary>Creates the view as a scene object named as in the view file (no "(Clone)"), as a scene's own
        /// objects are, under parent if given; then Awake/OnEnable run for the active ones.</summary>
        public static GameObject Spawn(string path, Transform parent = null)
        {
            var asset = Resources.Load<GameObject>(path);
            if (asset == null) throw new FileNotFoundException("No view Resources/" + path + ".prefab.json");
            var go = Cloner.Clone(asset, false, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            if (parent != null) { go._transform._parent = parent; parent.children.Add(go._transform); }
            EngineLoop.RefreshTree(go);
            return go;
        }

        static GameObject BuildNode(JsonElement n, Transform parent, Ctx ctx)
        {
            GameObject go;
            bool nested = n.TryGetProperty("prefab", out var prefab);
            if (nested)
            {
                var src = Resources.Load<GameObject>(prefab.GetString());
                if (src == null) throw Error(ctx, "no view " + prefab.GetString());
                go = Cloner.Clone(src, true, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            }
            else go = new GameObject("GameObject", true);
            if (parent != null) { go._transform._parent = parent; parent.children.Add(go._transform); }
            ctx.root ??= go;

            foreach (var p in n.EnumerateObject())
            {
                var t = go._transform;
                switch (p.Name)
                {
                    case "name": go.name = p.Value.GetString(); break;
                    case "active": go._active = p.Value.GetBoolean(); break;
                    case "tag": go.tag = p.Value.GetString(); break;
                    case "layer": go.layer = p.Value.GetInt32(); break;
                    case "position": t.lp = (Vector3)Convert(p.Value, typeof(Vector3), ctx); break;
                    case "localScale": t.ls = (Vector3)Convert(p.Value, typeof(Vector3), ctx); break;
                }
            }
            if (n.TryGetProperty("components", out var comps))
                foreach (var cj in comps.EnumerateArray())
                {
                    var type = FindType(cj.GetProperty("type").GetString(), ctx);
                    Component comp;
                    if (type == typeof(RectTransform)) comp = UseRectTransform(go);
                    else if (type == typeof(Transform)) comp = go._transform;
                    else comp = (nested ? go.GetComponent(type) : null) ?? go.AddComponent(type);
                    if (comp is Behaviour b && cj.TryGetProperty("enabled", out var en)) b._enabled = en.GetBoolean();
                    ctx.pending.Add((comp, cj));
                }
            if (n.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) BuildNode(child, go._transform, ctx);
            return go;
        }

        static RectTransform UseRectTransform(GameObject go)
        {
            if (go._transform is RectTransform rt) return rt;
            var old = go._transform;
            rt = new RectTransform { go = go, lp = old.lp, lr = old.lr, ls = old.ls, _parent = old._parent };
            if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = rt;
            foreach (var c in old.children) { c._parent = rt; rt.children.Add(c); }
            go._transform = rt;
            go.components[0] = rt;
            return rt;
        }

        static void Configure(Component comp, JsonElement cj, Ctx ctx)
        {
            foreach (var p in cj.EnumerateObject())
            {
                if (p.Name == "fields")
                    foreach (var f in p.Value.EnumerateObject()) SetMember(comp, f.Name, f.Value, ctx);
                else if (p.Value.ValueKind == JsonValueKind.Array)
                    foreach (var call in p.Value.EnumerateArray()) AddCall(comp, p.Name, call, ctx);
            }
        }

        static void SetMember(object target, string name, JsonElement value, Ctx ctx)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, ctx)); return; }
                var p = t.GetProperty(name, Members);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, ctx)); return; }
            }
            throw Error(ctx, "no field or settable property '" + name + "' on " + target.GetType().Name);
        }

        // An event entry: calls method on the target when the event (e.g. Button.onClick) is invoked.
        static void AddCall(Component comp, string eventName, JsonElement cj, Ctx ctx)
        {
            var member = (object)FindField(comp.GetType(), eventName) ?? FindProperty(comp.GetType(), eventName)
                         ?? throw Error(ctx, "no event '" + eventName + "' on " + comp.GetType().Name);
            var evt = member is FieldInfo fi ? fi.GetValue(comp) : ((PropertyInfo)member).GetValue(comp);
            var add = evt?.GetType().GetMethod("AddPersistentListener") ?? evt?.GetType().GetMethod("AddListener")
                      ?? throw Error(ctx, eventName + " on " + comp.GetType().Name + " has no AddPersistentListener");
            var go = Resolve(cj.TryGetProperty("target", out var tp) ? tp.GetString() : "", ctx);
            var call = new ViewCall
            {
                target = cj.TryGetProperty("type", out var ty) ? go.GetComponent(FindType(ty.GetString(), ctx)) : go,
                method = cj.GetProperty("method").GetString(),
                hasArg = cj.TryGetProperty("arg", out var arg),
            };
            if (call.target == null) throw Error(ctx, "no " + ty.GetString() + " on " + tp.GetString());
            if (call.hasArg) call.arg = Convert(arg, typeof(object), ctx);
            var delegateType = add.GetParameters()[0].ParameterType;
            var args = delegateType.GetMethod("Invoke").GetParameters();
            var handler = args.Length == 0
                ? typeof(ViewCall).GetMethod(nameof(ViewCall.Invoke))
                : typeof(ViewCall).GetMethod(nameof(ViewCall.InvokeWith)).MakeGenericMethod(args[0].ParameterType);
            add.Invoke(evt, new object[] { Delegate.CreateDelegate(delegateType, call, handler) });
        }

        static FieldInfo FindField(Type t, string name)
        {
            for (; t != null; t = t.BaseType) { var f = t.GetField(name, Members); if (f != null) return f; }
            return null;
        }

        static PropertyInfo FindProperty(Type t, string name)
        {
            for (; t != null; t = t.BaseType) { var p = t.GetProperty(name, Members); if (p != null) return p; }
            return null;
        }

        static GameObject Resolve(string path, Ctx ctx)
        {
            if (string.IsNullOrEmpty(path)) return ctx.root;
            return ctx.root._transform.Find(path)?.go ?? throw Error(ctx, "no object at '" + path + "'");
        }

        static object Convert(JsonElement v, Type t, Ctx ctx)
        {
            var nullable = Nullable.GetUnderlyingType(t);
            if (nullable != null) t = nullable;
            switch (v.ValueKind)
            {
                case JsonValueKind.Null: return null;
                case JsonValueKind.True: case JsonValueKind.False: return v.GetBoolean();
            }
            if (typeof(Object).IsAssignableFrom(t) || t == typeof(object) && v.ValueKind == JsonValueKind.Object && (v.TryGetProperty("ref", out _) || v.TryGetProperty("asset", out _)))
            {
                if (v.ValueKind == JsonValueKind.String) return Resources.Load(v.GetString(), t == typeof(object) ? typeof(Object) : t);
                if (v.TryGetProperty("asset", out var asset)) return Resources.Load(asset.GetString(), t == typeof(object) ? typeof(Object) : t);
                var go = Resolve(v.GetProperty("ref").GetString(), ctx);
                if (v.TryGetProperty("type", out var ct))
                    return go.GetComponent(FindType(ct.GetString(), ctx)) ?? throw Error(ctx, "no " + ct.GetString() + " on '" + v.GetProperty("ref").GetString() + "'");
                if (t == typeof(GameObject) || t == typeof(object) || t == typeof(Object)) return go;
                return go.GetComponent(t) ?? throw Error(ctx, "no " + t.Name + " on '" + v.GetProperty("ref").GetString() + "'");
            }
            if (t == typeof(object))
                return v.ValueKind == JsonValueKind.Number ? v.GetDouble() : v.ValueKind == JsonValueKind.String ? v.GetString() : (object)v.GetRawText();
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            // Enum fields accept a name matched ignoring case, or a number, whereas Unity's
            // serialized prefabs store enums only as their integer values.
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? v.GetString() : (object)v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (v.ValueKind == JsonValueKind.Array)
            {
                var items = v.EnumerateArray().ToList();
                if (t.IsArray)
                {
                    var arr = Array.CreateInstance(t.GetElementType(), items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(Convert(items[i], t.GetElementType(), ctx), i);
                    return arr;
                }
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var item in items) list.Add(Convert(item, t.GetGenericArguments()[0], ctx));
                    return list;
                }
                var ctor = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == items.Count && c.GetParameters().All(p => p.ParameterType.IsPrimitive))
                           ?? throw Error(ctx, "cannot make a " + t.Name + " from " + v.GetRawText());
                return ctor.Invoke(ctor.GetParameters().Select((p, i) => Convert(items[i], p.ParameterType, ctx)).ToArray());
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                var obj = Activator.CreateInstance(t, true);
                foreach (var p in v.EnumerateObject()) SetMember(obj, p.Name, p.Value, ctx);
                return obj;
            }
            throw Error(ctx, "cannot make a " + t.Name + " from " + v.GetRawText());
        }

        static Type FindType(string name, Ctx ctx)
        {
            if (types == null)
            {
                string[] order = { null, "UnityEngine", "UnityEngine.UI", "UnityEngine.EventSystems" };
                types = new Dictionary<string, Type>();
                foreach (var t in typeof(Object).Assembly.GetTypes().Where(t => !t.IsNested)
                             .OrderBy(t => Array.IndexOf(order, t.Namespace) is var i && i < 0 ? order.Length : i))
                    types.TryAdd(t.Name, t);
            }
            return types.TryGetValue(name, out var type) ? type : throw Error(ctx, "unknown component type " + name);
        }

        static Exception Error(Ctx ctx, string message) => new InvalidDataException("View " + ctx.path + ": " + message);
    }

    // A view's event entry (the stand-in for a persistent listener); Instantiate clones it with its target remapped.
    internal sealed class ViewCall
    {
        public Object target;
        public string method;
        public object arg;
        public bool hasArg;

        public void Invoke() => Run(arg, hasArg);
        public void InvokeWith<T>(T value) => Run(hasArg ? arg : value, true);

        void Run(object value, bool withArg)
        {
            if (!target) return;
            var type = target.GetType();
            var m = withArg ? EngineLoop.FindMethod(type, method, 1) ?? EngineLoop.FindMethod(type, method, 0)
                            : EngineLoop.FindMethod(type, method, 0) ?? EngineLoop.FindMethod(type, method, 1);
            if (m == null) { Debug.LogError("Event target " + type.Name + " has no method " + method); return; }
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                args = new[] { value == null || pt.IsInstanceOfType(value) ? value
                               : pt.IsEnum ? Enum.ToObject(pt, System.Convert.ToInt64(value))
                               : System.Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture) };
            }
            EngineLoop.Call(target, m, args);
        }
    }
}
