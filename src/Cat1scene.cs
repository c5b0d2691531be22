/*
 * Runs an opening cutscene and the tutorial that follows. OnEnable puts the scene in cutscene
 * mode: the playable hero is hidden and the cat version shown, the toolbox is disabled, the camera
 * is parked on forCamera with fresh parameters, and the scene fades in from white.
 * HeroCatOffHeroOn ends the cutscene and brings in the hero. After that, the first Hint press sets
 * tutorstate to 0. ChangeTutorState then steps through stages 1–5; each stage shows the next cloud
 * and arms a timer, and Update opens the hint cloud when the timer runs out. The remaining short
 * methods play clips or effects.
 */
using UnityEngine;

public class Cat1scene : MonoBehaviour
{
    public static Cat1scene inst;

    public int tutorstate;

    public GameObject stone;
     public ToolBox scrToolBox;
    public MainScriptUI scrMain;
    public TV1scene SCRtv;

    [Space]
    public Animator anim;

    [Space]
    public Animator animZanaveski;

    public AudioClip hr1;
    public AudioClip hr2;
    public AudioClip zev;
    public AudioClip bomb;
    public AudioClip wakelate;
    public AudioClip aargh;
    public AudioClip tada;

    public AudioSource sor;
    public AudioSource sorMainMuse;

    public GameObject hero;
    public GameObject heroCat;
    public GameObject odCat;
    public GameObject od;
    public GameObject coverHome;

    public Alarm scrAlarm;

    public ParticleSystem psSmoke;
    public ParticleSystem psClockHero;

    public Transform forCamera;
    public Transform heropoint;
    public CameraNovem camScr;

    private float timer;
    private bool _await;

    public GameObject panelTutor;
    public GameObject arrow;

    public GameObject[] tutorsClouds;
    
    public GameObject psCameras;
    public GameObject buttonCovid;

    void OnEnable()
    {
        // The "covid" preference is reset to 0 on every enable, and its button stays hidden until
        // HeroCatOffHeroOn.
        PlayerPrefs.SetInt("covid", 0);
        buttonCovid.SetActive(false);
        psCameras.SetActive(false);
        inst=this;
        arrow.SetActive(false);
        // The stone stays on layer 9 until tutorial step 5 moves it to layer 8.
        stone.layer=9;
        scrToolBox.enabled=false;
        scrMain.cutscene=true;
        tutorstate=-1;
        // Restarts hint numbering; each tutorial step later writes its own number here.
        Hero.instHint.numOfHint=0;
        hero.SetActive(false);
        heroCat.SetActive(true);
        camScr.gameObject.transform.position=forCamera.position;
        camScr.target=forCamera;
        // In argument order: near Z -25, far Z -35; y min -3 near / 3 far; y max 16 near / 11 far;
        // x 8..34.
        camScr.SetCameraParameters(
            -25,-35,
            -3,3,
            16,11,
            8,34);
        // If the camera is currently far, toggles it so the near set (Z -25, y -3..16) takes
        // effect.
        if (camScr.farAway) camScr.ChangeCamDist();
        coverHome.SetActive(false);
        camScr.FadeToWhite();
        panelTutor.SetActive(true);
    }

    void Start()
    {
        sorMainMuse.Stop();
        // Needs Hero.instance to exist by the time Start runs.
        Hero.instance.noTools=true;
    }

    void Update()
    {
        // Delayed hint opening armed by ChangeTutorState; it fires once when timer reaches 0.
        if (_await) {
            if (timer<=0) {
                scrMain.JustOpenHintCloud();
                _await=false;
            }else{
                timer-=Time.deltaTime;
            }
        }
        if (!scrMain.cutscene)
        {
            // Only after the cutscene, only for the first Hint press (tutorstate -1), and not
            // while the game is paused with timeScale 0.
            if ((tutorstate==-1)  && (Input.GetButtonDown("Hint")) && (Time.timeScale!=0))
            {
                scrAlarm.HintCloudOn();
                scrMain.JustOpenHintCloud();
                tutorstate=0;
                SetTutorCloud(1);
            }
        }
    }

    /// <summary>
    /// Hides every cloud and then shows the one at index numb, which must be within tutorsClouds.
    /// </summary>
    public void SetTutorCloud(int numb)
    {
        foreach (var item in tutorsClouds)
        {
            item.SetActive(false);
        }
        tutorsClouds[numb].SetActive(true);
    }

    // tutor
    //TUTOR
    public void ChangeTutorState(int tutnum)
    {
        // Steps 1-4 show cloud tutnum+1; each step opens the hint 1.5 s later (3.5 s at 5). Other
        // values only store the state.
        tutorstate=tutnum;
        switch(tutorstate)
        {
            case 1:
                arrow.SetActive(true);
                Hero.instHint.numOfHint=tutorstate;
                timer=1.5f;
                _await=true;
                sor.PlayOneShot(tada,0.5f);
                SetTutorCloud(2);
                break;
            case 2:
                Hero.instHint.numOfHint=tutorstate;
                timer=1.5f;
                _await=true;
                sor.PlayOneShot(tada,0.5f);
                SetTutorCloud(3);
                break;
            case 3:
                Hero.instHint.numOfHint=tutorstate;
                timer=1.5f;
                _await=true;
                sor.PlayOneShot(tada,0.5f);
                // At step 3 the toolbox's own cloud is also turned on.
                scrToolBox.SetCloudOn();
                SetTutorCloud(4);
                break;
            case 4:
                Hero.instHint.numOfHint=tutorstate;
                timer=1.5f;
                _await=true;
                SCRtv.Set3RdSpriteHint();
                sor.PlayOneShot(tada,0.5f);
                SetTutorCloud(5);
                break;
            case 5:
                Hero.instHint.numOfHint=tutorstate;
                timer=3.5f;
                _await=true;
                // The final step switches the stone to layer 8, hides the tutorial panel and uses
                // a longer 3.5 s delay.
                stone.layer=8;
                sor.PlayOneShot(tada,0.5f);
                panelTutor.SetActive(false);
                break;
            default:
            break;
        }
    }

    //SOUNDS

    void Hr1()
    {
        sor.PlayOneShot(hr1,1f);
    }
    void Hr2()
    {
        sor.PlayOneShot(hr2,1f);
    }
    void Zev()
    {
        sor.PlayOneShot(zev,1f);
    }

    void AlarmOnnnn()
    {
        scrAlarm.AlarmOn();
    }

    void BombFall()
    {
        sor.PlayOneShot(bomb,1f);
    }

    /// <summary>
    /// Places the hero at heropoint facing left (flipping it if it faced right), hides the key and
    /// hammer, leaves cutscene mode, shows cloud 0 and starts the main music.
    /// </summary>
    public void HeroCatOffHeroOn()
    {
        buttonCovid.SetActive(true);
        hero.SetActive(true);
        hero.transform.position=heropoint.position;
        if (Hero.instance.isFacingRight==true)  Hero.instance.Flip();
        Hero.instance.key.SetActive(false);
        Hero.instance.ham.SetActive(false);

        scrMain.cutscene=false;
         scrMain.OpenClosePanelPause();
         SetTutorCloud(0);
         sorMainMuse.Play();
    }
     /// <summary>
     /// Swaps the sleeping cat objects for od and plays the clock particles with the clip.
     /// </summary>
     void WakeLate()
     {
         psClockHero.Play();
         sor.PlayOneShot(wakelate,0.6f);
         heroCat.SetActive(false);
         odCat.SetActive(false);
         od.SetActive(true);
     }

     void Aaaargh()
     {
         sor.PlayOneShot(aargh,1.2f);
     }

     void BOOOOM()
     {
         // Shakes the camera with arguments 1 and 2 on all three axes, then starts the smoke and
         // the curtains' "boom" trigger.
         CameraShake.Shake(1f, 2f, CameraShake.ShakeMode.XYZ);
         psSmoke.Play();
         animZanaveski.SetTrigger("boom");
     }
}
