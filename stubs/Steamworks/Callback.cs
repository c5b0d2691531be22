// Stand-in for the Steamworks.NET plugin: Callback<T>, handlers for events from the Steam client.
using System.Collections.Generic;

namespace Steamworks
{
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate handler;

        private Callback(DispatchDelegate handler)
        {
            this.handler = handler;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            var callback = new Callback<T>(func);
            CallbackRegistry.All.Add(callback);
            return callback;
        }

        /// <summary>Stand-in only, for tests: the client sends the event to every registered handler.</summary>
        public static void Raise(T param)
        {
            foreach (var entry in CallbackRegistry.All.ToArray())
            {
                if (entry is Callback<T> callback)
                {
                    callback.handler?.Invoke(param);
                }
            }
        }
    }

    internal static class CallbackRegistry
    {
        internal static readonly List<object> All = new List<object>();

        internal static void Clear()
        {
            All.Clear();
        }
    }
}
