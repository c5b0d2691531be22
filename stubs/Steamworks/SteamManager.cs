// Stand-in for the SteamManager helper script that comes with Steamworks.NET: starts the Steam API
// when its object wakes and runs its callbacks each frame. The API stays up for the whole run (until
// SteamAPI.ResetStandIn).
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    /// <summary>True once SteamAPI.Init has succeeded, whether this script or anyone else called it.</summary>
    public static bool Initialized
    {
        get { return Steamworks.SteamAPI.IsInitialized; }
    }

    private void Awake()
    {
        if (Initialized)
        {
            return;
        }
        if (!Steamworks.SteamAPI.Init())
        {
            Debug.Log("[Steamworks.NET] SteamAPI.Init() failed.");
        }
    }

    private void Update()
    {
        if (Initialized)
        {
            Steamworks.SteamAPI.RunCallbacks();
        }
    }
}
