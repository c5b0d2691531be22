/*
 * Runs a level scene: it chooses the current stage, from the saved "curLevel" when usesaves is
 * set, and puts the hero on that stage's start point. It shows only that stage and its neighbours,
 * resets the helicopter and tractor props, and restarts the stage after death. It also drives the
 * pause menu, whose toggles for sound, music, image effects and the mask are saved in PlayerPrefs
 * and reached by keyboard or gamepad through state_buttons, plus the story letter panel and a
 * timed hint cloud. The pause menu and the story panel both set Time.timeScale to 0, so menu input
 * timing uses unscaled time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainScriptUI : MonoBehaviour
{
	[Space]
	public bool                                 usesaves;
	[Space]
    public int                                  stage;
    [Space]
	public GameObject[]                         levelStages;
	[Space]
	public GameObject[]                         startPoints;
	/// <summary>
	/// Gives each stage its hero skin and camera values; the array may be shorter than the stage
	/// count or hold nulls, and both cases are checked before use.
	/// </summary>
	public Translator[]                         translators;

	public GameObject                           hero;
    public GameObject                           deathhero;
    public GameObject                           deathKey;
    public GameObject                           deathHammer;
    public GameObject                           respawnPos;
    public GameObject                           panelPause;
    public GameObject                           panelStory;
    public GameObject                           hintObject;
    /// <summary>
    /// Seconds a hint stays open before Update closes it; timerHint is the running countdown and
    /// hintOpened tells Update to count it.
    /// </summary>
    public float                                hintTimer;
    private float                               timerHint;
    private bool                                hintOpened;
    /// <summary>
    /// While true, Cancel and Hint input do not open the pause panel or the hint.
    /// </summary>
    public bool               cutscene;

    public ParticleSystem                       psHintClose;
	public ParticleSystem                       psCovid;

	public AudioSource                          sor;
    public AudioSource                          sorMusic;
    public AudioClip                            sndHintAppear, sndHintHide;
    public AudioClip                            sndMusic;
    public AudioClip                            sndEnvir;

    public Hero                                 scrHero;
    public GameObject                           pnlDeath;
    public Image                                imgSMD, imgMSC, imgCNTRST;
    public Image                                imgGRN, imgVNTK;
	public Image								imgCov;
    public Sprite                               sndON, mscON, cntrstON, grnON, vntON, covOn;
    public Sprite                               sndOF, mscOF, cntrstOF, grnOF, vntOF, covOff;
    public UnityStandardAssets.ImageEffects.NoiseAndScratches               noiseEF;
    public UnityStandardAssets.ImageEffects.ContrastEnhance                 contrstEF;
    public UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration  vinetEF;
    public AudioListener                        audLIs;
    [Header("startVol-гр.музыки, startVolEnvir - гр.энвира")]
    public float                                startVol;
    [Header("startVol-гр.музыки, startVolEnvir - гр.энвира")]
    public float                                startVolEnvir;

//scrlett
	private bool								storymode;
    public LetterUIbox[]                        scrLettUIbox;    
    public GameObject                           panelPage;
    /// <summary>
    /// Index into scrLettUIbox for the letter now open.
    /// </summary>
    public int                                  letnum;
    public AudioClip                            sndLetterGet;
    public AudioClip                            sndLetterOpen;
    public AudioClip[]                          sndPencil;
    public bool                                 notHideNumStage;
    /// <summary>
    /// With startHerodisactive set, the stage equal to stgHeroDisabled starts without the hero and
    /// switches goToAct on and goToDeact off.
    /// </summary>
    public bool                                 startHerodisactive;
    public GameObject[]                         goToAct;
    public GameObject[]                         goToDeact;
    public int stgHeroDisabled;
    public HelicopterUnderground    scr_hellicopter;
    public Transform[]              trHelic;

	public Transform[]				trTrac;
	public Transform[]				trTrac2;
	public GameObject				goTractor;
	public GameObject				goTractor2;
	public bool						tractor;
    /// <summary>
    /// Set in Awake so other scripts can reach this instance.
    /// </summary>
    public static MainScriptUI mainInst;
//слайдеры
    public Slider                               sldrMusic, sldrAll;
    public float                                volsldrMusic, volsldrAll;
    /// <summary>
    /// Seconds the sliders stay visible, but locked, after the pause panel closes.
    /// </summary>
    public float                                tmrSliders;
    public bool                                 slidersvis;

    /// <summary>
    /// Focused pause button: -1 means none, and 0 to 7 map in order to sound, music, contrast,
    /// grain, vignette, mask, close and menu.
    /// </summary>
    public int state_buttons;
    public Button but_snd, but_muse, but_contr, but_noize, but_vin, but_mask, but_close, but_to_menu;
    /// <summary>
    /// Debounce for axis navigation: after each move, input is blocked until tmr, 0.16 seconds of
    /// unscaled time, runs out.
    /// </summary>
    public bool can_push;
    private float tmr;

    public ColorBlock colorB;
    /// <summary>
    /// Sets up the scene before other Start calls: button colours, grain settings, the stage to
    /// load, and the saved sound and music state.
    /// </summary>
    private void Awake()
    {
        mainInst=this;
        but_snd.colors = colorB;
        but_muse.colors = colorB;
        but_contr.colors = colorB;
        but_noize.colors = colorB;
        but_vin.colors = colorB;
        but_mask.colors = colorB;
        but_close.colors = colorB;
        but_to_menu.colors = colorB;








        noiseEF.monochrome = true;
        noiseEF.grainIntensityMin =0.1f;
        noiseEF.grainIntensityMax =0.3f;
        noiseEF.grainSize =1.5f;
        // Reading the save here, before StartStage, decides which start point and stage window are
        // used.
        if(usesaves){
            stage = PlayerPrefs.GetInt("curLevel");
        }
        // Hero's Awake is called directly here, ahead of StartStage, which writes scrHero.skin and
        // changes its skin.
        scrHero.Awake();
        pnlDeath.SetActive(false);
        StartStage();
        SetUiSets();
        mainInst=this;
        storymode=false;
        if(!notHideNumStage){
            foreach (var startPoint in startPoints)
            {
                startPoint.SetActive(false);
            }
        }

        sorMusic.Play();
        // A "nosound" flag of 0 means sound on; the listener volume is set to full here, not to
        // the saved slider value.
        if(PlayerPrefs.GetInt("nosound")==0) {AudioListener.volume =1; imgSMD.sprite =sndON;}
        else                                      {AudioListener.volume =0; imgSMD.sprite =sndOF;}

        // Music starts first, then is paused right away when "nomusic" is set, so UnPause can
        // resume it later.
        if(PlayerPrefs.GetInt("nomusic")==0) {sorMusic.volume =startVol; imgMSC.sprite =mscON; sorMusic.UnPause();}
        else                                       {imgMSC.sprite =mscOF; sorMusic.Pause();}
    }
    /// <summary>
    /// Restores both sliders from the saved values, or 1 if none is saved. It then sets the on or
    /// off icons and writes the nosound and nomusic flags to match, so a saved slider of 0 counts
    /// as muted. It ends by hiding the sliders.
    /// </summary>
    public void SetSliders()
    {
        if(PlayerPrefs.HasKey("volsldrAll")){
            volsldrAll = PlayerPrefs.GetFloat("volsldrAll"); 
            AudioListener.volume = volsldrAll;
            sldrAll.value = volsldrAll;
        }
        else{
            volsldrAll = 1;
            AudioListener.volume =1;
            sldrAll.value =1;
        }        

        if(volsldrAll==0) {imgSMD.sprite =sndOF; PlayerPrefs.SetInt("nosound",1);}
        else              {imgSMD.sprite =sndON; PlayerPrefs.SetInt("nosound",0);} 

        if(PlayerPrefs.HasKey("volsldrMusic")){
            volsldrMusic = PlayerPrefs.GetFloat("volsldrMusic"); 
            // The saved music value is a fraction of startVol, not an absolute volume.
            sorMusic.volume = volsldrMusic*startVol;
            sldrMusic.value = volsldrMusic;
        }else{
            volsldrMusic =1;
            sorMusic.volume=startVol; 
            sldrMusic.value =1;
        }

        if(volsldrMusic==0) {imgMSC.sprite =mscOF; PlayerPrefs.SetInt("nomusic",1);}
        else              {imgMSC.sprite =mscON;PlayerPrefs.SetInt("nomusic",0);}

        SlidersOnOff(false);

    }
    /// <summary>
    /// Applies the saved mask choice: "covid" 0 calls MaskOff, any other value calls MaskOn, and
    /// the icon is set to match.
    /// </summary>
    void Start()
    {
        if(PlayerPrefs.GetInt("covid") == 0) {
            CovidMain.covMain.MaskOff();
            imgCov.sprite = covOff;
        }
        else {
            CovidMain.covMain.MaskOn();
            imgCov.sprite = covOn;
        }
    }

//Scrlett
	public void StoryON(int letternumber){
        // Freezes the game with timeScale 0 and shows the story panel with its page hidden; the
        // first StoryNextPage call reveals the page.
        letnum=letternumber;
        panelStory.SetActive(true);
        panelPage.SetActive(false);
        storymode=true;
        sor.PlayOneShot(sndLetterGet,1f);
        Time.timeScale =0;
    }
    /// <summary>
    /// Hides the open letter box and resumes time.
    /// </summary>
    public void StoryOff(){
        scrLettUIbox[letnum].gameObject.SetActive(false);
        panelStory.SetActive(false);
        Time.timeScale = 1;
        storymode=false;
    }
    public void StoryNextPage(){
        // The first press shows the page and the letter box at letnum; each later press moves that
        // letter on through StoryGoOn and plays a random pencil clip.
        if(!panelPage.activeInHierarchy){
            panelPage.SetActive(true);
            scrLettUIbox[letnum].gameObject.SetActive(true);
            sor.PlayOneShot(sndLetterOpen,1f);
        }
        else{
            scrLettUIbox[letnum].StoryGoOn();
            sor.PlayOneShot(sndPencil[Random.Range(0,sndPencil.Length)],1f);
        }
    }

    public void HelicStartRestart(){
       // Runs only when a helicopter is assigned and trHelic has an entry for this stage. It then
       // clears the rotation, moves it to the stage point, calls OnEnable directly to rerun its
       // setup, and marks it live.
       if(scr_hellicopter!=null && trHelic.Length>stage){
            scr_hellicopter.gameObject.transform.rotation=Quaternion.identity;
            scr_hellicopter.gameObject.transform.position=trHelic[stage].position;            
            scr_hellicopter.OnEnable();
            scr_hellicopter.live=true;            
        }
    }
	
	public void TractorStart(){
		// Each tractor is moved separately, so a stage can place one tractor and leave the other
		// where it is.
		if(tractor && trTrac[stage]!=null){
			goTractor.transform.position=trTrac[stage].position;
		}
		if(tractor && trTrac2[stage]!=null){
			goTractor2.transform.position=trTrac2[stage].position;
		}
				
	}

	/// <summary>
	/// Builds the current stage from scratch: props first, then stage objects, hero placement and
	/// skin, hero on or off, death props hidden, the stage window, and last the camera values.
	/// </summary>
	public void StartStage() {
		TractorStart();
        HelicStartRestart();
        // All stages are switched off first, so only the window chosen below stays active.
        foreach (var levelStage in levelStages)
        {
            levelStage.SetActive(false);
        }
        hintObject.SetActive(false);
        hero.transform.position = startPoints[stage].transform.position;
        if (translators.Length > stage && translators[stage] != null) 
        {
            scrHero.skin = translators[stage].skin_hero;
            scrHero.SetSkinsNOSoundNOAnim(translators[stage].skin_hero);//тупо меняет скин (при запуске скриптом)
        } else {
            Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        }
        // Only the one stage stgHeroDisabled starts without the hero; every other stage turns it
        // back on.
        if(startHerodisactive) {
            if(stage==stgHeroDisabled){
                hero.SetActive(false);
                if(goToAct!=null) foreach(var g in goToAct) g.SetActive(true);
                if(goToDeact!=null) foreach(var g in goToDeact) g.SetActive(false);

            }else{
                hero.SetActive(true);
            }
        } else hero.SetActive(true);
                
        deathhero.SetActive(false);
        deathKey.SetActive(false);
        deathHammer.SetActive(false);

        // Stage window, for example with five stages: stage 0 gives 0 and 1, stage 2 gives 1, 2
        // and 3, and stage 4, the last, gives 3 and 4. With a single stage, only stage 0 is shown.
        if(stage==0) {
            if(levelStages[stage]!=null){
                levelStages[stage].SetActive(true);  
            }
            if(levelStages.Length>1){
                levelStages[1].SetActive(true);
            }
            }   
        if(stage>0 && stage<levelStages.Length-1) {
            if(levelStages[stage]!=null){
                levelStages[stage].SetActive(true);
            }
            if(levelStages[stage-1]!=null){
                levelStages[stage-1].SetActive(true);
            }
            if(levelStages[stage+1]!=null){
                levelStages[stage+1].SetActive(true);
            }
        }
        if(stage==levelStages.Length-1 && levelStages.Length!=1) {
            if(levelStages[stage]!=null){
                levelStages[stage].SetActive(true);
            }
            if(levelStages[stage-1]!=null){
                levelStages[stage-1].SetActive(true);
            }
        }
        // Camera values are applied after the hero has been moved to the start point.
        if (translators.Length > stage && translators[stage] != null) 
        {
            translators[stage].SetCamValue();
        }
	}
//state buttons

    public void SetButState(int z){
		// Select gives the button keyboard focus and its highlight colour; -1 only clears the
		// stored state and selects nothing.
		state_buttons=z;
        switch(state_buttons){
            case -1:        break;
            case 0:         but_snd.Select();break;
            case 1:         but_muse.Select();break;
            case 2:         but_contr.Select();break;
            case 3:         but_noize.Select();break;
            case 4:         but_vin.Select();break;
            case 5:         but_mask.Select();break;
            case 6:         but_close.Select();break;
            case 7:         but_to_menu.Select();break;
        }
    }

	/// <summary>
	/// Runs the action of the focused button; Update calls it on Jump while paused.
	/// </summary>
	public void SetButDown(){
        switch(state_buttons){
            case -1:        break;
            case 0:         SoundONOF();break;
            case 1:         MusicONOF();break;
            case 2:         ContrastONOF();break;
            case 3:         GrainONOF();break;
            case 4:         VinietONOF();break;
            case 5:         CovMaskONOF();break;
            case 6:         OpenClosePanelPause();break;
            case 7:         ExitToMenu();break;
        }
    }

	/// <summary>
	/// Moves focus around the pause menu. Left and right on the sound and music rows nudge their
	/// slider by 0.1 instead of moving focus, so a value of 0.5 becomes 0.6 on right. Each move
	/// plays the hint clip at half volume.
	/// </summary>
	public void MoveBut(int dir){//up - 0,right - 1, down - 2, left - 3
        Debug.Log(dir.ToString());
        // Starts the debounce that Update clears once tmr reaches 0.
        can_push=false;tmr=0.16f;
		switch(state_buttons){
            // With nothing focused, any direction lands on the close button.
            case -1:
            sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){case 0:SetButState(6);break;case 1:SetButState(6);break;case 2:SetButState(6);break;case 3:SetButState(6);break;
            }
            break;
            //snd
            case 0:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 1:                 sldrAll.value+=0.1f;
                    break;
                // Down from sound skips music when the music button is hidden.
                case 2:                 if(but_muse.gameObject.activeInHierarchy)
                                        SetButState(1);else SetButState(2);
                    break;
                case 3:                 sldrAll.value-=0.1f;
                    break;
            }
            break;
            //muse
            case 1:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 0:                 SetButState(0);
                    break;
                case 1:                 sldrMusic.value+=0.1f;
                    break;
                case 2:                 SetButState(2);
                    break;
                case 3:                 sldrMusic.value-=0.1f;
                    break;
            }
            break;
            //cntrst
            case 2:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 0:
                    if(but_muse.gameObject.activeInHierarchy)      SetButState(1);else SetButState(0);
                    break;
                case 2:                     SetButState(3);
                    break;
                case 3:                     SetButState(6);
                    break;
            }
            break;
            //grn
            case 3:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 0:                     SetButState(2);
                    break;
                case 2:                     SetButState(4);
                    break;
                case 3:                     SetButState(6);
                    break;
            }
            break;
            //vin
            case 4:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 0:                     SetButState(3);
                    break;
                // Down from vignette goes to exit when no mask button is assigned.
                case 2:         if(but_mask!=null)SetButState(5);else SetButState(7);
                    break;
                case 3:                     SetButState(6);
                    break;
            }
            break;
            //mask
            case 5:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 0:                     SetButState(4);
                    break;
                case 2:                     SetButState(7);
                    break;
                case 3:                     SetButState(6);
                    break;
            }
            break;
            //close
            case 6:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 0:                     SetButState(0);
                    break;
                case 1:                     SetButState(3);
                    break;
                case 2:                     SetButState(7);
                    break;
            }
            break;
            case 7:sor.PlayOneShot(sndHintAppear,0.5f);
            switch(dir){
                case 0:                 SetButState(6);
                    break;
            }
            break;
        }
    }
	

//Update
    void Update()
    {
        // Menu input is read only while the pause panel is shown. The debounce counts unscaled
        // time because timeScale is 0 then.
        if(panelPause.activeInHierarchy){
            if(Input.GetAxis("Horizontal")!=0 && can_push){
                if(Input.GetAxis("Horizontal")>0)MoveBut(1);
                else MoveBut(3);
            }
            if(Input.GetAxis("Vertical")!=0 && can_push){
                if(Input.GetAxis("Vertical")>0)MoveBut(0);
                else MoveBut(2);            
            }
            if(!can_push){
                if(tmr<=0){
                    can_push=true;
                }else tmr-=Time.unscaledDeltaTime;
            }
            if(Input.GetButtonDown("Jump")) SetButDown();
        }        
        // Hides the sliders once their timer runs out and saves both volumes, which SlidersOut
        // captured when the panel closed.
        if(slidersvis){
            if(tmrSliders<=0) {
                SlidersOnOff(false);
                slidersvis=false;
                PlayerPrefs.SetFloat("volsldrAll",volsldrAll);
                PlayerPrefs.SetFloat("volsldrMusic",volsldrMusic);
            }else tmrSliders-=Time.deltaTime;
        }
        if(storymode){
            if(Input.GetButtonDown("Cancel")) StoryOff();
            if(Input.GetButtonDown("Jump")) StoryNextPage();
        }else{
            // After death, Action restarts the stage, and Cancel and Hint are blocked during
            // cutscenes.
            if(scrHero.isDeath && Input.GetButtonDown("Action"))          RestartStage();
            if(Input.GetButtonDown("Cancel") && !cutscene && !storymode) OpenClosePanelPause();
            if(Input.GetButtonDown("Hint")  && !cutscene && !storymode) OpenCloseHintCloud();
            // A hint opened by either method closes itself after hintTimer seconds, with the
            // closing particles and sound.
            if(hintOpened){
                if(timerHint<=0) {
                    hintObject.SetActive(false); psHintClose.transform.position=hintObject.transform.position; psHintClose.Play();
                    sor.PlayOneShot(sndHintHide,1f);hintOpened=false;
                }
                else timerHint-=Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// Lighter than StartStage: it fades the camera, moves the hero back with the object off and
    /// turns it on again, and hides the death props. It toggles the current stage off and on so its
    /// components run OnDisable and OnEnable again. The neighbouring stages are left as they are.
    /// </summary>
    public void RestartStage() {
		TractorStart();
        HelicStartRestart();
        CameraNovem.init.FadeToWhite();
        hintObject.SetActive(false);
        pnlDeath.SetActive(false);
        hero.SetActive(false);
        hero.transform.position = startPoints[stage].transform.position;		
        if (translators.Length > stage && translators[stage] != null)
            scrHero.skin = translators[stage].skin_hero;

        hero.SetActive(true);
        deathhero.SetActive(false);
        deathKey.SetActive(false);
        deathHammer.SetActive(false);
        if(levelStages[stage]!=null){
            levelStages[stage].SetActive(false);
            levelStages[stage].SetActive(true);
        }        

    }


    /// <summary>
    /// Toggles the hint, but does nothing while time is frozen by the pause menu or a story.
    /// </summary>
    public void OpenCloseHintCloud(){
        if(Time.timeScale!=0){
            if(hintObject.activeInHierarchy){
                hintObject.SetActive(false);
                psHintClose.transform.position=hintObject.transform.position;
                psHintClose.Play();
                hintOpened=false;
                sor.PlayOneShot(sndHintHide,1f);
            }else{
                hintObject.SetActive(true);
                timerHint=hintTimer;
                hintOpened=true;
                sor.PlayOneShot(sndHintAppear,1f);
            }
        }
    }
    public void SoundHint(bool onn){
        if(onn) sor.PlayOneShot(sndHintAppear,1f); else sor.PlayOneShot(sndHintHide,1f);
    }
    /// <summary>
    /// Always opens the hint and restarts its timer; turning the object off first makes it rerun
    /// OnEnable even when already open.
    /// </summary>
    public void JustOpenHintCloud(){
        hintObject.SetActive(false);
        sor.PlayOneShot(sndHintAppear,1f);
        hintObject.SetActive(true);
        timerHint=hintTimer;
        hintOpened=true;
    }
    public void ExitGame() {
            Application.Quit();
            Debug.Log("Quit Game");
    }
    public void ExitToMenu() { 
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
    }
    /// <summary>
    /// Opening clears focus, shows the unlocked sliders and freezes time. Closing resumes time and
    /// leaves the sliders visible but locked for one second through SlidersOut.
    /// </summary>
    public void OpenClosePanelPause() {
        if (!panelPause.activeInHierarchy) {
            panelPause.SetActive(true);
            SetButState(-1);
            SlidersIn();
            Time.timeScale = 0;
        }else {
            panelPause.SetActive(false);
            SlidersOut();
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Sets the icons from the saved sound and music flags and from whether each image effect
    /// component is enabled.
    /// </summary>
    public void SetUiSets() {
        if(PlayerPrefs.GetInt("nosound") == 0) imgSMD.sprite = sndOF;
        else imgSMD.sprite = sndON;
        if(PlayerPrefs.GetInt("nomusic") == 0) imgMSC.sprite = mscOF;
        else imgMSC.sprite = mscON;
        if(!contrstEF.enabled)imgCNTRST.sprite = cntrstOF;
        else imgCNTRST.sprite = cntrstON;
        if(!noiseEF.enabled)imgGRN.sprite = grnOF;
        else imgGRN.sprite = grnON;
        if(!vinetEF.enabled)imgVNTK.sprite = vntOF;
        else imgVNTK.sprite = vntON;
    }

    /// <summary>
    /// Starts the one-second hide timer that Update counts down, and captures the slider values
    /// that Update saves when it runs out.
    /// </summary>
    public void SlidersOut(){
        slidersvis=true; tmrSliders=1;
        sldrAll.interactable=false;
        sldrMusic.interactable=false;
        volsldrAll = sldrAll.value;
        volsldrMusic = sldrMusic.value;
    }
    public void SlidersIn(){
        slidersvis=false;
        SlidersOnOff(true);
        sldrAll.interactable=true;
        sldrMusic.interactable=true;
    }
    
    /// <summary>
    /// Turns the slider into music volume, for example 0.4 times startVol. A value of 0 saves
    /// nomusic as 1, and any other value clears it and resumes paused music.
    /// </summary>
    public void SetVolumeMusic()
    {
        sorMusic.volume = sldrMusic.value*startVol;
        if(sldrMusic.value==0){
            imgMSC.sprite=mscOF;PlayerPrefs.SetInt("nomusic",1);
        }else {
            imgMSC.sprite=mscON;PlayerPrefs.SetInt("nomusic",0);
            if(!sorMusic.isPlaying){
                sorMusic.UnPause();
            }
        }
    }
    /// <summary>
    /// Sets the global listener volume from the slider and keeps the nosound flag in step, with 0
    /// meaning muted.
    /// </summary>
    public void SetVolumeAll()
    {
        AudioListener.volume = sldrAll.value;
        if(sldrAll.value==0){
            imgSMD.sprite=sndOF; PlayerPrefs.SetInt("nosound",1);
        }else {
            imgSMD.sprite=sndON;PlayerPrefs.SetInt("nosound",0);
        }
    }
    public void SlidersOnOff(bool onof){    sldrMusic.gameObject.SetActive(onof);   sldrAll.gameObject.SetActive(onof);}
    
    /// <summary>
    /// Mutes all sound, or brings back the last captured slider value. If that value was 0, it uses
    /// 0.5 so the toggle is heard.
    /// </summary>
    public void SoundONOF() {
        if(AudioListener.volume > 0)
        {
            AudioListener.volume = 0;
            sldrAll.value=0;
            imgSMD.sprite = sndOF;
            PlayerPrefs.SetInt("nosound",1);
        }else {
            if(volsldrAll==0){
                volsldrAll= 0.5f;
            }
            sldrAll.value=volsldrAll;
            AudioListener.volume = volsldrAll;
            imgSMD.sprite = sndON;
            PlayerPrefs.SetInt("nosound",0);
        }
        sorMusic.PlayOneShot(sndHintAppear);

    }
    /// <summary>
    /// Decides from the saved nomusic flag, not the current volume. Muting pauses the music and
    /// sets its slider to 0, and unmuting restores volsldrMusic, or 0.5 if it is 0, times startVol.
    /// </summary>
    public void MusicONOF(){
        if(PlayerPrefs.GetInt("nomusic")==0) {
            sorMusic.volume=startVol;
            sldrMusic.value=0;
            imgMSC.sprite = mscOF;PlayerPrefs.SetInt("nomusic",1);
            sorMusic.Pause();
        }else{
            if(volsldrMusic==0) volsldrMusic=0.5f;
            sldrMusic.value=volsldrMusic;
            sorMusic.volume = volsldrMusic*startVol;
            imgMSC.sprite = mscON;PlayerPrefs.SetInt("nomusic",0);
            sorMusic.UnPause();
        }
        sorMusic.PlayOneShot(sndHintAppear);
    }
    /// <summary>
    /// Toggles the image effect component and its icon; the contrast, grain and vignette toggles
    /// all play the hint clip through the music source.
    /// </summary>
    public void ContrastONOF() {
        if(contrstEF.enabled){
            contrstEF.enabled = false;
            imgCNTRST.sprite = cntrstOF;
        }else {
            contrstEF.enabled = true;
            imgCNTRST.sprite = cntrstON;
        }
        sorMusic.PlayOneShot(sndHintAppear);
    }
    public void GrainONOF() {
        if(noiseEF.enabled){
            noiseEF.enabled = false;
            imgGRN.sprite = grnOF;
        }else {
            noiseEF.enabled = true;
            imgGRN.sprite = grnON;
        }
        sorMusic.PlayOneShot(sndHintAppear);
    }
    public void VinietONOF() {
        if(vinetEF.enabled){
            vinetEF.enabled = false;
            imgVNTK.sprite = vntOF;
        }else {
            vinetEF.enabled = true;
            imgVNTK.sprite = vntON;
        }
        sorMusic.PlayOneShot(sndHintAppear);
    }
    /// <summary>
    /// Flips the saved "covid" flag and calls MaskOn or MaskOff on the shared instance; the
    /// particles play only when turning it on.
    /// </summary>
    public void CovMaskONOF() {
        sorMusic.PlayOneShot(sndHintAppear);
        if(PlayerPrefs.GetInt("covid") == 0) {
            CovidMain.covMain.MaskOn();
            PlayerPrefs.SetInt("covid", 1);
            psCovid.Play();
            imgCov.sprite = covOn;
        }
        else {
            CovidMain.covMain.MaskOff();
            PlayerPrefs.SetInt("covid", 0);
            imgCov.sprite = covOff;
        }
    }
}
