/*
 * Applies the saved fullscreen preference, forces 1280 by 800 on Steam Deck, then loads scene
 * index 1 after five seconds.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using Steamworks;

public class LogosEnter : MonoBehaviour
{
    public VideoPlayer vp;


    private void Awake()
    {
        if (PlayerPrefs.HasKey("FullscreenPreference"))
        {
            // A stored nonzero int means fullscreen; without a stored key, fullscreen is the
            // default.
            Screen.fullScreen = System.Convert.ToBoolean(PlayerPrefs.GetInt("FullscreenPreference"));
        }
        else {
            Screen.fullScreen = true;
        }
        if(SteamUtils.IsSteamRunningOnSteamDeck())
        {
            Screen.SetResolution(1280, 800, Screen.fullScreen);
        }
    }
    void Start()
    {
        // Invoke finds StartMenu by its name string.
        Invoke("StartMenu", 5.00f);
    }
    public void StartMenu()
    {
        SceneManager.LoadScene(1);
    }
    void EndLogos(VideoPlayer _vp)
    {
        Debug.Log("end");
        SceneManager.LoadScene(1);
    }
}
