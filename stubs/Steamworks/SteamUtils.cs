// Stand-in for the Steamworks.NET plugin: SteamUtils, the Steam Deck check.
namespace Steamworks
{
    public static class SteamUtils
    {
        /// <summary>Stand-in only, for tests: set to make the game run as on a Steam Deck.</summary>
        public static bool RunningOnSteamDeck;

        // The scripts ask this from Awake without checking SteamManager.Initialized, so the stand-in
        // answers whether or not Init has run.
        public static bool IsSteamRunningOnSteamDeck()
        {
            return RunningOnSteamDeck;
        }
    }
}
