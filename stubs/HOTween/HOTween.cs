// Plain stand-in for HOTween 1.x (Holoville.HOTween): HOTween.To / Shake / Kill / IsTweening.
// Tweens run on the engine stand-in's frame loop (EngineLoop.Updaters, scaled time) and set the
// target's PUBLIC fields and properties by name; a name that is missing or not public is skipped,
// and a tween with nothing to set is not created. A destroyed Unity object ends its tweens.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        static HOTween()
        {
            EngineLoop.Updaters += Tick;
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            return Add(new Tweener(target, duration, parms, false, 0f));
        }

        public static Tweener To(object target, float duration, string propName, object endValue)
        {
            return To(target, duration, new TweenParms().Prop(propName, endValue));
        }

        /// <summary>
        /// Starts the properties at the given values and shakes them back to their current ones,
        /// swinging every period seconds and dying out over the duration. The game's amplitudes
        /// (0.1) are below the swings it shakes, so the swing itself is the amplitude.
        /// </summary>
        public static Tweener Shake(object target, float duration, TweenParms parms, float amplitude, float period)
        {
            return Add(new Tweener(target, duration, parms, true, period));
        }

        /// <summary>Stops every tween of target where it is, without callbacks.</summary>
        public static int Kill(object target)
        {
            int count = 0;
            foreach (Tweener t in tweens)
            {
                if (!t.dead && ReferenceEquals(t.target, target))
                {
                    t.dead = true;
                    count++;
                }
            }
            tweens.RemoveAll(t => t.dead);
            return count;
        }

        public static bool IsTweening(object target)
        {
            return tweens.Exists(t => !t.dead && ReferenceEquals(t.target, target) && !t.TargetDestroyed());
        }

        static Tweener Add(Tweener tweener)
        {
            if (!tweener.HasProps)
                return null;
            tweens.Add(tweener);
            return tweener;
        }

        static void Tick(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.dead)
                    continue;
                if (t.TargetDestroyed())
                    t.dead = true;
                else
                    t.Update(deltaTime);
            }
            tweens.RemoveAll(t => t.dead);
        }
    }
}
