// Plain stand-in for HOTween 1.x (Holoville.HOTween): one running tween. Start values are read
// when the tween starts (after its Delay); float, int, Vector2, Vector3 and Color members are
// interpolated with the chosen ease; Loops(-1, Yoyo|Restart) repeats, and OnStepComplete is
// called after each loop has set its end value.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener
    {
        internal readonly object target;
        internal bool dead;
        readonly float duration;
        readonly TweenParms parms;
        readonly bool shake;
        readonly float period;
        readonly List<PropTween> props = new List<PropTween>();
        float delay;
        float elapsed;
        int loopsDone;
        bool started;

        internal Tweener(object target, float duration, TweenParms parms, bool shake, float period)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            this.shake = shake;
            this.period = period;
            delay = parms.delay;
            if (target == null)
                return;
            foreach (KeyValuePair<string, object> p in parms.props)
            {
                PropTween prop = PropTween.Create(target, p.Key, p.Value);
                if (prop != null)
                    props.Add(prop);
            }
        }

        internal bool HasProps { get { return props.Count > 0; } }

        internal bool TargetDestroyed()
        {
            UnityEngine.Object obj = target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }

        internal void Update(float deltaTime)
        {
            if (delay > 0f)
            {
                delay -= deltaTime;
                if (delay > 0f)
                    return;
                deltaTime = -delay;
                delay = 0f;
            }
            if (!started)
            {
                started = true;
                foreach (PropTween p in props)
                    p.Begin(target, shake);
            }
            elapsed += deltaTime;
            bool yoyo = parms.loopType == LoopType.Yoyo;
            while (duration <= 0f || elapsed >= duration)
            {
                Apply(yoyo && loopsDone % 2 == 1 ? 0f : 1f);
                loopsDone++;
                bool finished = duration <= 0f || (parms.loops >= 0 && loopsDone >= Math.Max(parms.loops, 1));
                if (finished)
                    dead = true;
                if (parms.onStepComplete != null)
                    parms.onStepComplete();
                if (dead)
                    return;
                elapsed -= duration;
            }
            float t = elapsed / duration;
            Apply(yoyo && loopsDone % 2 == 1 ? 1f - t : t);
        }

        void Apply(float t)
        {
            float eased = t <= 0f ? 0f : t >= 1f ? 1f : shake ? Elastic(t) : Ease(parms.easeType, t);
            foreach (PropTween p in props)
                p.Set(target, eased);
        }

        float Elastic(float t)
        {
            float p = period > 0f && duration > 0f ? period / duration : 0.3f;
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4f) * 2 * Math.PI / p) + 1);
        }

        /// <summary>
        /// In this stub, ease types not listed here fall back to linear, unlike HOTween, which
        /// computes each of its ease curves, such as EaseInOutQuad and EaseInCubic.
        /// </summary>
        static float Ease(EaseType type, float t)
        {
            const float s = 1.70158f;
            switch (type)
            {
                case EaseType.EaseInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.EaseInQuad: return t * t;
                case EaseType.EaseOutQuad: return t * (2f - t);
                case EaseType.EaseOutQuint: return 1f - (float)Math.Pow(1f - t, 5);
                case EaseType.EaseInBack: return t * t * ((s + 1f) * t - s);
                case EaseType.EaseOutBack:
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                case EaseType.EaseOutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default: return t;
            }
        }

        /// <summary>One tweened member: a public field or a public read/write property.</summary>
        class PropTween
        {
            readonly PropertyInfo property;
            readonly FieldInfo field;
            readonly object endValue;
            object from, to;

            PropTween(PropertyInfo property, FieldInfo field, object endValue)
            {
                this.property = property;
                this.field = field;
                this.endValue = endValue;
            }

            internal static PropTween Create(object target, string name, object endValue)
            {
                Type type = target.GetType();
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                FieldInfo field = null;
                Type memberType;
                if (property != null && property.GetGetMethod() != null && property.GetSetMethod() != null)
                {
                    memberType = property.PropertyType;
                }
                else
                {
                    property = null;
                    field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
                    if (field == null || field.IsInitOnly)
                        return null;
                    memberType = field.FieldType;
                }
                object value = Convert(endValue, memberType);
                return value == null ? null : new PropTween(property, field, value);
            }

            /// <summary>
            /// Only float, int, Vector2, Vector3 and Color members are tweened in this stub; a
            /// member of another type, such as a Quaternion or a string, is silently left out,
            /// while HOTween tweens those too.
            /// </summary>
            static object Convert(object value, Type type)
            {
                if (value == null)
                    return null;
                if ((type == typeof(float) || type == typeof(int)) && value is IConvertible)
                    return System.Convert.ChangeType(value, type);
                if ((type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color)) && type.IsInstanceOfType(value))
                    return value;
                return null;
            }

            object Get(object target)
            {
                return property != null ? property.GetValue(target, null) : field.GetValue(target);
            }

            internal void Begin(object target, bool shake)
            {
                // A shake starts at the given values and settles back on the current ones.
                from = shake ? endValue : Get(target);
                to = shake ? Get(target) : endValue;
            }

            internal void Set(object target, float t)
            {
                object value = t >= 1f ? to : t <= 0f ? from : Lerp(from, to, t);
                if (property != null)
                    property.SetValue(target, value, null);
                else
                    field.SetValue(target, value);
            }

            static object Lerp(object a, object b, float t)
            {
                if (a is float)
                    return (float)a + ((float)b - (float)a) * t;
                if (a is int)
                    return (int)Math.Round((int)a + ((int)b - (int)a) * t);
                if (a is Vector2)
                {
                    Vector2 v = (Vector2)a, w = (Vector2)b;
                    return new Vector2(v.x + (w.x - v.x) * t, v.y + (w.y - v.y) * t);
                }
                if (a is Vector3)
                {
                    Vector3 v = (Vector3)a, w = (Vector3)b;
                    return new Vector3(v.x + (w.x - v.x) * t, v.y + (w.y - v.y) * t, v.z + (w.z - v.z) * t);
                }
                Color c = (Color)a, d = (Color)b;
                return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
            }
        }
    }
}
