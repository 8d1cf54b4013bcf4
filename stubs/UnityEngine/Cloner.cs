// Plain stand-in for the Unity engine (UnityEngine): the deep copy behind Instantiate. It clones a hierarchy with its
// components, copies what Unity would serialize (game types: public or [SerializeField] fields of serializable types;
// engine stand-in types: every field not marked [NonSerialized]) and remaps references into the cloned hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static GameObject Instantiate(GameObject original, Dictionary<object, object> map, Vector3? position, Quaternion? rotation)
        {
            var clone = Clone(original, false, map);
            clone.name = original.name + "(Clone)";
            if (position.HasValue) clone._transform.lp = position.Value;
            if (rotation.HasValue) clone._transform.lr = rotation.Value;
            EngineLoop.RefreshTree(clone);
            return clone;
        }

        /// <summary>Clones the hierarchy; asset = true keeps it an inactive template outside the scene (no messages).
        /// A scene clone is registered but not yet activated: the caller runs EngineLoop.RefreshTree.</summary>
        internal static GameObject Clone(GameObject original, bool asset, Dictionary<object, object> map)
        {
            var pairs = new List<(Component src, Component dst)>();
            var root = CreateTree(original, asset, map, pairs);
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            return root;
        }

        static GameObject CreateTree(GameObject src, bool asset, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, asset) { tag = src.tag, layer = src.layer, _active = src._active };
            map[src] = go;
            if (src._transform is RectTransform srt)
                go._transform = new RectTransform { go = go, sizeDelta = srt.sizeDelta };
            go.components[0] = go._transform;
            go._transform.lp = src._transform.lp;
            go._transform.lr = src._transform.lr;
            go._transform.ls = src._transform.ls;
            map[src._transform] = go._transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src._transform.children)
            {
                var cc = CreateTree(child.go, asset, map, pairs);
                cc._transform._parent = go._transform;
                go._transform.children.Add(cc._transform);
            }
            return go;
        }

        static bool IsEngine(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine")
                                        || t.DeclaringType != null && IsEngine(t.DeclaringType);

        static bool IsCoreBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                                          || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform);

        // What Unity's serializer keeps for a field of a game type.
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            // A list whose element type is itself a List or an array passes this check and gets
            // copied, though Unity's serializer does not keep nested collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.Assembly == typeof(Object).Assembly && !typeof(Delegate).IsAssignableFrom(t)
                   && (t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && IsEngine(t));
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object) && !IsCoreBase(t); t = t.BaseType)
            {
                bool engine = IsEngine(t);
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map));
                }
            }
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            // A null field of a game type's [Serializable] class stays null in the clone, whereas
            // Unity's serializer gives that field a new default instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            if (v is Object) return v;
            var type = v.GetType();
            if (v is Delegate d)
            {
                Delegate result = null;
                foreach (var part in d.GetInvocationList())
                {
                    var target = part.Target;
                    var newTarget = target == null ? null : map.TryGetValue(target, out var m) ? m
                                  : target is Object || !IsEngine(target.GetType()) ? target : CloneValue(target, map);
                    result = Delegate.Combine(result, ReferenceEquals(newTarget, target) ? part
                                                      : Delegate.CreateDelegate(part.GetType(), newTarget, part.Method));
                }
                return result;
            }
            if (v is Array a)
            {
                var arr = Array.CreateInstance(type.GetElementType(), a.Length);
                map[v] = arr;
                for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[v] = list;
                foreach (var item in (IList)v) list.Add(CloneValue(item, map));
                return list;
            }
            if (IsEngine(type) || type.Assembly == typeof(Object).Assembly && type.IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                // Registering the copy makes all fields that pointed at one [Serializable]
                // game-type instance share a single copy in the clone, whereas Unity's serializer
                // gives each such field its own copy.
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }
    }
}
