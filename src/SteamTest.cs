/*
 * Logs the Steam persona name at start, and does nothing when Steam is not initialised.
 */
using UnityEngine;
using Steamworks;

public class SteamTest : MonoBehaviour
{
    void Start()
    {
        if (!SteamManager.Initialized) { return; }
        Debug.Log(SteamFriends.GetPersonaName());
    }
}
