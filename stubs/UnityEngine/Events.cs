// Stand-in for the Unity engine's events (UnityEngine.Events): UnityEvent and UnityAction, with
// runtime listeners only (the inspector's persistent listeners belong to scenes, which are not
// written; the code that plays a scene adds its listeners with AddListener).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        internal void Add(Delegate call) { if (call != null) calls.Add(call); }

        // Like the engine, removes every registration of the same target and method.
        internal void Remove(Delegate call)
        {
            if (call != null) calls.RemoveAll(c => c.Target == call.Target && c.Method == call.Method);
        }

        // Listeners added or removed while the event runs take effect from the next Invoke, as in the engine.
        internal Delegate[] Snapshot() { return calls.ToArray(); }

        public void RemoveAllListeners() { calls.Clear(); }

        public int GetPersistentEventCount() { return 0; }

        /// <summary>Stand-in only: the number of runtime listeners, so that a test can see what is wired.</summary>
        public int listenerCount { get { return calls.Count; } }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }
}
