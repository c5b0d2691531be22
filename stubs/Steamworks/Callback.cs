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
