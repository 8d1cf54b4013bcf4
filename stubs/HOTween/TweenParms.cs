// Plain stand-in for HOTween 1.x (Holoville.HOTween): the chained tween settings the game builds
// with new TweenParms().Prop(...).Ease(...).Delay(...).Loops(...).OnStepComplete(...).
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        // Tweens without an Ease use EaseOutQuad, as the game's untouched tweens expect.
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal float delay;
        // -1 repeats forever; 1 plays once.
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenDelegate.TweenCallback onStepComplete;

        /// <summary>Tweens the public field or property propName of the target to endValue.</summary>
        public TweenParms Prop(string propName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }

        public TweenParms Delay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public TweenParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>Called at the end of every loop (once for a tween that plays once).</summary>
        public TweenParms OnStepComplete(TweenDelegate.TweenCallback function)
        {
            onStepComplete = function;
            return this;
        }
    }
}
