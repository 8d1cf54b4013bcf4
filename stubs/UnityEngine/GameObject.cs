// Plain stand-in for the Unity engine (UnityEngine): GameObject (components, tag, layer, SetActive, Find by name or path,
// tag queries, inheritance-aware GetComponent*).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform _transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, dontDestroy, dying, _active = true;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            _transform = new Transform { go = this };
            components.Add(_transform);
            if (!asset) EngineLoop.objects.Add(this);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored as the tag here and null becomes "Untagged", unlike Unity, which
        /// rejects a tag that is not defined in the tag manager.
        /// </summary>
        public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
        public bool CompareTag(string tag) => _tag == tag;
        public bool activeSelf => _active;
        public bool activeInHierarchy => !asset && !destroyed && !dying && ActiveChain;
        internal bool ActiveChain => _active && (_transform._parent == null || _transform._parent.go.ActiveChain);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            EngineLoop.RefreshTree(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (!asset) EngineLoop.Refresh(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) yield break;
            yield return this;
            foreach (var child in _transform.children.ToArray())
                foreach (var g in child.go.Subtree(includeInactive)) yield return g;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var g in Subtree(includeInactive))
            {
                var c = g.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Subtree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                if (!t.go.ActiveChain) continue;
                var c = t.go.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default;
        }

        // ---- scene queries (active scene objects only) ----
        static IEnumerable<GameObject> Active() => EngineLoop.objects.ToArray().Where(g => g.activeInHierarchy);

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var g in Active())
            {
                var t = g._transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.go.name == parts[i]) { t = t._parent; i--; }
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag simply matches nothing and gives null here, unlike Unity, which throws
        /// for a tag that is missing from the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Active().FirstOrDefault(g => g._tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(g => g._tag == tag).ToArray();
    }
}
