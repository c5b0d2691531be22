/*
 * When enabled with Steam initialised, logs the persona name and registers a callback that logs
 * whether the Steam overlay opened or closed.
 */
using UnityEngine;
using Steamworks;


public class SteamScript : MonoBehaviour
{
    /// <summary>
    /// Kept in a field so the callback stays referenced; Steamworks.NET unregisters callbacks whose
    /// object is collected.
    /// </summary>
    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;
    void OnEnable()
    {
        if (SteamManager.Initialized)
        {
            Debug.Log(SteamFriends.GetPersonaName());
            m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }

    }
    public void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        // m_bActive is a byte flag, so any non-zero value means the overlay is open.
        if (pCallback.m_bActive != 0)
        {
            Debug.Log("Steam Overlay has been activated");
        }
        else
        {
            Debug.Log("Steam Overlay has been closed");
        }
    }
}
