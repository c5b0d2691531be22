// Stand-in for the Steamworks.NET plugin: SteamFriends, the local user's name.
namespace Steamworks
{
    public static class SteamFriends
    {
        /// <summary>Stand-in only: the fixed name of the local user on the stand-in client.</summary>
        public const string LocalName = "Player";

        public static string GetPersonaName()
        {
            SteamAPI.RequireInit();
            return LocalName;
        }
    }
}
