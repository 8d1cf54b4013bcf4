// Plain stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent as Button.onClick and
// Slider.onValueChanged use them. Persistent listeners (the inspector wiring a view file gives, added by the view
// loader with AddPersistentListener) are copied by Instantiate and kept by RemoveAllListeners; runtime listeners
// (AddListener) are neither, as in Unity. Invoke runs the persistent ones first, then the runtime ones.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        [NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
        public void AddListener(UnityAction call) { calls.Add(call); }
        // Removes the runtime listeners only.
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke()
        {
            foreach (var call in persistent.ToArray()) call();
            foreach (var call in calls.ToArray()) call();
        }
    }

    // Slider.onValueChanged: only views wire it.
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> persistent = new List<UnityAction<T0>>();

        public void AddPersistentListener(UnityAction<T0> call) { persistent.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in persistent.ToArray()) call(arg0);
        }
    }
}
