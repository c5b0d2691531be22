// Stand-in for the Steamworks.NET plugin: Callback<T>, handlers for events from the Steam client.
using System;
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
            // Each registered handler takes the events of its own type only.
            CallbackRegistry.All.Add(param =>
            {
                if (param is T p) callback.handler(p);
            });
            return callback;
        }
    }

    internal static class CallbackRegistry
    {
        internal static readonly List<Action<object>> All = new List<Action<object>>();

        /// <summary>Events the client has sent that SteamAPI.RunCallbacks has not handed on yet, in order.</summary>
        internal static readonly Queue<object> Pending = new Queue<object>();

        internal static void Clear()
        {
            All.Clear();
            Pending.Clear();
        }
    }
}
