/*
 * Unlocks the Steam achievement named achive_name when the player or a "helic" object enters, or
 * when SetAchive is called; nothing is sent unless SteamManager reports Steam initialised.
 */
using UnityEngine;
using Steamworks;

public class SteamAchives : MonoBehaviour
{
    public string achive_name;
    public bool achived;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") || col.CompareTag("helic"))
        {
            SetAchive();
        }
    }


    public void SetAchive()
    {
        Debug.Log("АЧИИИИИИИИИВАААС");
        if (SteamManager.Initialized)
        {
            SteamUserStats.SetAchievement(achive_name);
            // StoreStats is what uploads the change; SetAchievement alone only marks it locally.
            SteamUserStats.StoreStats();
        }
    }
}
