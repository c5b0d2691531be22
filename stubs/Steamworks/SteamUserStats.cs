// Stand-in for the Steamworks.NET plugin: SteamUserStats, achievements kept in memory.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        /// <summary>Stand-in only, for tests: the achievements unlocked in the local state.</summary>
        public static readonly HashSet<string> Achievements = new HashSet<string>();

        /// <summary>Stand-in only, for tests: the achievements sent to Steam by the last StoreStats.</summary>
        public static readonly HashSet<string> StoredAchievements = new HashSet<string>();

        public static bool SetAchievement(string pchName)
        {
            SteamAPI.RequireInit();
            if (string.IsNullOrEmpty(pchName))
            {
                return false;
            }
            Achievements.Add(pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            SteamAPI.RequireInit();
            if (string.IsNullOrEmpty(pchName))
            {
                return false;
            }
            Achievements.Remove(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            SteamAPI.RequireInit();
            StoredAchievements.Clear();
            StoredAchievements.UnionWith(Achievements);
            return true;
        }
    }
}
