// Plain stand-in for the Unity engine (UnityEngine): Bounds, the colliders, Physics2D and RaycastHit2D. There is
// no physics simulation: a 2D collider's bounds come from its transform (position, lossy scale) and its
// size/offset; Physics2D.Raycast is a point pick against the active, enabled 2D colliders, and each frame with
// time running, overlapping 2D colliders where one is a trigger get OnTriggerEnter2D/Stay2D/Exit2D.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size => extents * 2f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    // 3D collider: src only switches it off.
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public abstract class Collider2D : Behaviour
    {
        static Collider2D() { EngineLoop.Updaters += Physics2D.StepTriggers; }

        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        // The shape's extent in its own space, before the transform's scale.
        protected abstract Vector2 LocalSize { get; }

        // 2D bounds have no depth: z is the transform's.
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
                var size = LocalSize;
                return new Bounds(c, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        protected override Vector2 LocalSize => size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>()) if (c != null && c.enabled) list.Add(c);
            return list;
        }

        static bool Covers(Bounds b, Vector2 p) => p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;

        // The collider whose bounds contain the point; of several, the smallest (the most specific target).
        static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            float bestArea = float.MaxValue;
            foreach (var c in LiveColliders())
            {
                var b = c.bounds;
                if (!Covers(b, point)) continue;
                float area = b.size.x * b.size.y;
                if (area < bestArea) { best = c; bestArea = area; }
            }
            return best;
        }

        // src only casts with a zero direction, which tests the point under the pointer.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = OverlapPoint(origin) };
        }

        // Each frame (after Update): trigger messages for the pairs of overlapping 2D colliders where one is a
        // trigger. A stopped clock (timeScale 0) runs no physics step, as in Unity.
        internal static void StepTriggers(float deltaTime)
        {
            if (deltaTime <= 0f) return;
            var live = LiveColliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a.bounds, b.bounds)) continue;
                    var pair = (a, b);
                    now.Add(pair);
                    string message = touching.Contains(pair) || touching.Contains((b, a)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    Send(a, message, b);
                    Send(b, message, a);
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a)))
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        // Unity delivers collider messages to every script on the collider's object, enabled or not.
        static void Send(Collider2D to, string message, Collider2D other)
        {
            if (to == null) return;
            foreach (var mb in to.gameObject.GetComponents<MonoBehaviour>())
            {
                var m = EngineLoop.FindMethod(mb.GetType(), message, 1);
                if (m != null && m.GetParameters()[0].ParameterType.IsAssignableFrom(typeof(Collider2D)))
                    EngineLoop.Call(mb, m, new object[] { other });
            }
        }
    }
}
