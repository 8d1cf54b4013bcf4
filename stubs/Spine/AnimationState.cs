// Plain stand-in for spine-csharp 2.x (Spine): AnimationState on track 0 (the only track the game
// uses), driven by SkeletonAnimation with each frame's time. Callbacks follow spine 2.x order:
// replacing an entry fires End while the old animation is still current (ToString() gives the
// ending name), then installs the new one and fires Start; Update fires the keyed Events crossed
// since the last frame, then Complete when a non-looping entry reaches its end (every loop for a
// looping one) while it is still current, then lets a queued entry take over, or clears a finished
// entry with nothing queued (End). A handler that changes the animation stops the old entry's
// remaining callbacks.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        internal readonly string name;
        internal readonly AnimationData animation;
        internal readonly bool loop;
        internal float delay;
        internal float time;
        internal float lastTime = -1f;
        internal TrackEntry next;

        internal TrackEntry(string name, AnimationData animation, bool loop)
        {
            this.name = name;
            this.animation = animation;
            this.loop = loop;
        }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start;
        public event StartEndDelegate End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly Func<SkeletonData> dataSource;
        SkeletonData data;
        TrackEntry current;
        TrackEntry ending;

        internal AnimationState(Func<SkeletonData> dataSource)
        {
            this.dataSource = dataSource;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(animationName, loop);
            if (current != null)
                current.next = null;
            SetCurrent(entry);
            return entry;
        }

        /// <summary>Queues the animation after the last queued one; a delay of 0 or less counts
        /// from the end of that one.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = NewEntry(animationName, loop);
            if (current == null)
            {
                SetCurrent(entry);
                return entry;
            }
            TrackEntry last = current;
            while (last.next != null)
                last = last.next;
            if (delay <= 0f)
                delay += last.animation.Duration;
            entry.delay = delay;
            last.next = entry;
            return entry;
        }

        public override string ToString()
        {
            return current == null ? "<none>" : current.name;
        }

        internal void Update(float delta)
        {
            TrackEntry entry = current;
            if (entry == null || delta <= 0f)
                return;
            float last = entry.lastTime;
            float time = entry.time += delta;
            entry.lastTime = time;
            float duration = entry.animation.Duration;
            if (!FireEvents(entry, last, time))
                return;
            bool complete = entry.loop
                ? duration > 0f && Math.Floor(Math.Max(last, 0f) / duration) < Math.Floor(time / duration)
                : last < duration && time >= duration;
            if (complete && Complete != null)
            {
                Complete(this, 0, duration > 0f ? (int)(time / duration) : 1);
                if (current != entry)
                    return;
            }
            if (entry.next != null)
            {
                if (time >= entry.next.delay)
                {
                    entry.next.time = time - entry.next.delay;
                    SetCurrent(entry.next);
                }
            }
            else if (!entry.loop && time >= duration)
            {
                SetCurrent(null);
            }
        }

        TrackEntry NewEntry(string animationName, bool loop)
        {
            if (data == null)
                data = dataSource();
            return new TrackEntry(animationName, data.FindAnimation(animationName), loop);
        }

        /// <summary>Fires the events keyed in (last, time]; false when a handler replaced the entry.</summary>
        bool FireEvents(TrackEntry entry, float last, float time)
        {
            List<KeyValuePair<float, Event>> events = entry.animation.Events;
            if (events.Count == 0)
                return true;
            float duration = entry.animation.Duration;
            bool cycles = entry.loop && duration > 0f;
            int firstCycle = cycles ? (int)Math.Floor(Math.Max(last, 0f) / duration) : 0;
            int lastCycle = cycles ? (int)Math.Floor(time / duration) : 0;
            for (int cycle = firstCycle; cycle <= lastCycle; cycle++)
            {
                foreach (KeyValuePair<float, Event> e in events)
                {
                    float at = cycle * duration + e.Key;
                    if (at <= last || at > time)
                        continue;
                    if (Event != null)
                        Event(this, 0, e.Value);
                    if (current != entry)
                        return false;
                }
            }
            return true;
        }

        /// <summary>Ends the current entry (End sees it still current), then starts entry.</summary>
        void SetCurrent(TrackEntry entry)
        {
            TrackEntry old = current;
            if (old != null && old != ending)
            {
                ending = old;
                try
                {
                    if (End != null)
                        End(this, 0);
                }
                finally
                {
                    ending = null;
                }
                // A handler already put a newer animation in place.
                if (current != old)
                    return;
            }
            current = entry;
            if (entry != null && Start != null)
                Start(this, 0);
        }
    }
}
