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
            CallbackRegistry.All.Add(new KeyValuePair<Type, Action<object>>(typeof(T), param => callback.handler((T)param)));
            return callback;
        }
    }

    internal static class CallbackRegistry
    {
        internal static readonly List<KeyValuePair<Type, Action<object>>> All = new List<KeyValuePair<Type, Action<object>>>();

        /// <summary>Events the client has sent that SteamAPI.RunCallbacks has not handed on yet, in order.</summary>
        internal static readonly Queue<object> Pending = new Queue<object>();

        internal static void Clear()
        {
            All.Clear();
            Pending.Clear();
        }
    }
}
