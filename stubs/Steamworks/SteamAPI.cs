// Stand-in for the Steamworks.NET plugin: SteamAPI, the connection to the Steam client.
// The Steam client is a host here; it is running unless a test says otherwise.
namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>Stand-in only, for tests: whether a Steam client is running, so that Init succeeds.</summary>
        public static bool ClientRunning = true;

        /// <summary>Stand-in only, for tests: true once Init has succeeded.</summary>
        public static bool IsInitialized { get; private set; }

        public static bool Init()
        {
            IsInitialized = ClientRunning;
            return IsInitialized;
        }

        /// <summary>Hands each event the client has sent to the callbacks registered for its type.</summary>
        public static void RunCallbacks()
        {
            while (CallbackRegistry.Pending.Count > 0)
            {
                object param = CallbackRegistry.Pending.Dequeue();
                foreach (var callback in CallbackRegistry.All.ToArray())
                {
                    callback(param);
                }
            }
        }

        /// <summary>Stand-in only, for the host's part: the Steam client sends an event, such as the overlay opening.</summary>
        public static void Raise<T>(T param)
        {
            CallbackRegistry.Pending.Enqueue(param);
        }

        /// <summary>
        /// Stand-in only, for the host's reset: forgets the connection, achievements, the Steam Deck flag
        /// and registered callbacks.
        /// </summary>
        public static void ResetStandIn()
        {
            IsInitialized = false;
            ClientRunning = true;
            SteamUserStats.Achievements.Clear();
            SteamUserStats.StoredAchievements.Clear();
            SteamUtils.RunningOnSteamDeck = false;
            CallbackRegistry.Clear();
        }

        // Calls into an uninitialised client fail as the plugin's do.
        internal static void RequireInit()
        {
            if (!IsInitialized)
            {
                throw new System.InvalidOperationException("Steamworks is not initialized.");
            }
        }
    }
}
