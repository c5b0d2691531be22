using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns level progress, menus and audio toggles. level is the highest unlocked index and is saved
/// in PlayerPrefs; curlevel is the level being played.
/// </summary>
public class QuestMAINSCRIPT : MonoBehaviour
{
    public GameObject[] levels;
    public Button[] btnLevels;
    public GameObject hero, ammo;
    public int level;
    public int curlevel;
    public int lastlevel;
    public AudioSource sorSound, sor1, sor2, sor3, sorMusic;
    public Sprite sprSNDON, sprSNDOFF, sprMUSON, sprMUSOFF;
    public Image imgSND, imgMUS;
    public int mutesound, mutemusic;
    public GameObject pnlTitle, pnlSelectLevel, pnlBTNMenu, pnlBTNControl, pnlControl, pnlWin, pnlEnd, pnlBTNREPLAY;
    public Transform trHeroTarget, trAnimTargetMenu;
    public Animator animMenuCamera;
    public CameraNovem scrCam;


    void Start()
    {
        // With no saved key, GetInt returns 0, so only the first level button is unlocked.
        level = PlayerPrefs.GetInt("level");
        Restart();
        mutesound=PlayerPrefs.GetInt("mutesound");
        mutemusic = PlayerPrefs.GetInt("mutemusic");
        // 0 means sound on, any other value means off; the four effect sources are always switched
        // together.
        if (mutesound == 0)
        {
            imgSND.sprite = sprSNDON;
            sorSound.enabled = true;
            sor1.enabled = true;
            sor2.enabled = true;
            sor3.enabled = true;
        }
        else
        {
            imgSND.sprite = sprSNDOFF;
            sorSound.enabled = false;
            sor1.enabled = false;
            sor2.enabled = false;
            sor3.enabled = false;
        }
        if (mutemusic == 0)
        {
            imgMUS.sprite = sprMUSON;
            sorMusic.enabled = true;
        }
        else
        {
            imgMUS.sprite = sprMUSOFF;
            sorMusic.enabled = false;
        }
    }


    /// <summary>
    /// Returns to the title screen with the menu camera animating; the hero and ammo stay hidden
    /// until StartLevel.
    /// </summary>
    public void Restart()

    {
        LevelsVisibles(level);
        hero.SetActive(false);
        ammo.SetActive(false);
        pnlTitle.SetActive(true);
        pnlBTNMenu.SetActive(false);
        pnlBTNREPLAY.SetActive(false);
        pnlBTNControl.SetActive(false);
        scrCam._OffsetZ = -30;
        scrCam.limYmin = 0;
        scrCam.target = trAnimTargetMenu;
        animMenuCamera.enabled = true;
    }

    /// <summary>
    /// Locks every button, then unlocks indices 0..lvl inclusive, so level 3 unlocks four buttons.
    /// After the last level lvl is past the buttons, and all of them are unlocked.
    /// </summary>
    void LevelsVisibles(int lvl)
    {
        foreach (Button button in btnLevels)
        {
            if (button != null)
            {
                button.interactable = false;
            }
        }
        for (int a = 0; a <= lvl && a < btnLevels.Length; a++)
        {
            if (btnLevels[a] != null)
            {
                btnLevels[a].interactable = true;
            }
        }
    }
    /// <summary>
    /// The index advances before saving, so finishing level 2 stores 3 and unlocks button 3.
    /// Replaying an old level never lowers the saved progress.
    /// </summary>
    public void LevelComplete()
    {
        curlevel += 1;
        if(curlevel> level)
        {
            level = curlevel;
        }
        PlayerPrefs.SetInt("level", level);
        pnlWin.SetActive(true);
    }
    /// <summary>
    /// Hiding the level first means that re-enabling it in StartLevel fires the levels' OnEnable
    /// resets, such as QuestLEVEL's spawn positions. With the win panel up, LevelComplete has
    /// already moved curlevel past the finished level, so it is stepped back to replay that one.
    /// </summary>
    public void Replay()
    
    {
        if (pnlWin.activeSelf) { curlevel -= 1; }
        hero.SetActive(false);
        levels[curlevel].SetActive(false);
        StartLevel(curlevel);
        pnlWin.SetActive(false);
    }
    public void StartLevel(int numOfLevel)
    {
        animMenuCamera.enabled = false;
        // Indices 20 and up get no play controls: the level is enabled and MainMenu hides it again.
        if (numOfLevel < 20)
        {
            curlevel = numOfLevel;
            levels[numOfLevel].SetActive(true);
            hero.SetActive(true);
            ammo.SetActive(true);
            pnlTitle.SetActive(false);
            pnlSelectLevel.SetActive(false);
            pnlBTNMenu.SetActive(true);
            pnlBTNREPLAY.SetActive(true);
            pnlBTNControl.SetActive(true);
        }
        else
        {
            curlevel = numOfLevel;
            levels[numOfLevel].SetActive(true);
            MainMenu();
        }

    }

    /// <summary>
    /// After LevelComplete, curlevel already points past the level just played, so the previous
    /// level is hidden too; the guards skip it at index 0 and past the last level.
    /// </summary>
    public void MainMenu()
    {
        if (curlevel < levels.Length) { levels[curlevel].SetActive(false); }
        if (curlevel != 0) { levels[curlevel - 1].SetActive(false); }
        pnlWin.SetActive(false);
        Restart();
    }

    public void SelectLevel()
    {
        if (curlevel < levels.Length) { levels[curlevel].SetActive(false); }
        if (curlevel != 0) { levels[curlevel - 1].SetActive(false); }
        pnlWin.SetActive(false);
        LevelsVisibles(level);
        hero.SetActive(false);
        ammo.SetActive(false);
        pnlSelectLevel.SetActive(true);
        pnlBTNMenu.SetActive(false);
        pnlBTNREPLAY.SetActive(false);
        pnlBTNControl.SetActive(false);
    }
    /// <summary>
    /// Expects LevelComplete to have run, so curlevel - 1 is the finished level still active; with
    /// curlevel at 0 the index is -1 and throws. After the last level it goes back to the menu.
    /// </summary>
    public void StartNextLevel()
    {
        levels[curlevel - 1].SetActive(false);
        if (curlevel < levels.Length) { StartLevel(curlevel); } else { MainMenu(); }
        pnlWin.SetActive(false);
    }

    public void Continue()
    {
        pnlSelectLevel.SetActive(true);
        pnlTitle.SetActive(false);
    }

    /// <summary>
    /// The saved flag, the icon and the music source are kept in step; the field is updated last.
    /// </summary>
    public void MusicOffOn()
    {
        if(mutemusic == 0)
        {
            PlayerPrefs.SetInt("mutemusic",1);
            imgMUS.sprite = sprMUSOFF;
            sorMusic.enabled = false;
            mutemusic = 1;
        }
        else
        {
            PlayerPrefs.SetInt("mutemusic",0);
            imgMUS.sprite = sprMUSON;
            sorMusic.enabled = true;
            mutemusic = 0;
        }
    }

    public void SoundOffOn()
    {
        if (mutesound == 0)
        {
            PlayerPrefs.SetInt("mutesound", 1);
            imgSND.sprite = sprSNDOFF;
            sorSound.enabled = false;
            sor1.enabled = false;
            sor2.enabled = false;
            sor3.enabled = false;
            mutesound = 1;
        }
        else
        {
            PlayerPrefs.SetInt("mutesound", 0);
            imgSND.sprite = sprSNDON;
            sorSound.enabled = true;
            sor1.enabled = true;
            sor2.enabled = true;
            sor3.enabled = true;
            mutesound = 0;
        }
    }
    private void Update()
    {
        // R restarts only while the hero is active, so menus and the win panel ignore it.
        if(Input.GetKeyDown(KeyCode.R)&& hero.activeInHierarchy)
        {
            Replay();
        }
    }

    public void SetControlPanel()
    {
        if (pnlControl.activeInHierarchy)
        {
            pnlControl.SetActive(false);
        }
        else
        {
            pnlControl.SetActive(true);
        }
    }
}
