// Stand-in for the Unity engine's events (UnityEngine.Events): UnityEvent and UnityAction, with
// runtime listeners only (the inspector's persistent listeners belong to scenes, which are not
// written; the code that plays a scene adds its listeners with AddListener).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        internal void Add(Delegate call) { if (call != null) calls.Add(call); }

        // Listeners added or removed while the event runs take effect from the next Invoke, as in the engine.
        internal Delegate[] Snapshot() { return calls.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase { }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
