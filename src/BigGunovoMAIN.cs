/*
 * Runs a staged machine sequence driven by the integer state, which SetState sets and acts on.
 * State 0 resets the scene. Odd states 1, 3 and 5 move this object to a button position and start
 * its noise and flash. A hand touching the trigger then advances to the matching even state, which
 * lights a screen and starts the next lift. This class never sets states 7 and 8 itself; once
 * something calls SetState(8), FixedUpdate's countdown moves it on to 9 and then 10, while frame
 * counters run flicker and scrolling effects that depend on the current state.
 */
using UnityEngine;

public class BigGunovoMAIN : MonoBehaviour
{
    // Новое для Ачивок
    public SteamAchives scrAchives;

    public GameObject noize1, noize2, noize3;
    public SpriteRenderer flash;
    public SpriteRenderer ekran1;
    public SpriteRenderer ekran2;
    public SpriteRenderer ekran3;
    public SpriteRenderer sprenLiftLight_1;
    public SpriteRenderer sprenLiftLight_2;
    public SpriteRenderer sprenLiftLight_3;
    public SpriteRenderer sprenLiftLight_1a;
    public SpriteRenderer sprenLiftLight_2a;
    public SpriteRenderer sprenLiftLight_3a;
    public SpriteRenderer complights_1;
    public SpriteRenderer complights_2;
    public SpriteRenderer complights_3;
    public SpriteRenderer sprenAddTxt_1;
    public SpriteRenderer sprenAddTxt_2;
    public SpriteRenderer sprenAddTxt_3;
    public SpriteRenderer sprenAdBat_1; public SpriteRenderer sprenAdBat_2; public SpriteRenderer sprenAdBat_3; public SpriteRenderer sprenAdBat_4;
    public Sprite[] comlightsprites_1, comlightsprites_2, comlightsprites_3;
    public float addTxtUpLim_1, addTxtUpLim_2, addTxtUpLim_3;
    public int state;
    public bool solvedMain, solved1, solved2, solved3;
    public Transform trBut_1, trBut_2, trBut_3;
    [Header("== При переполнении события каждого кадра ==")]
    public int everyframe, everyframe2;
    /// <summary>
    /// Fixed-step counters compared against everyframe and everyframe2; an effect fires when its
    /// counter equals the limit, not when it passes it.
    /// </summary>
    private int evrfrm, evrfrm2;
    public LiftZavo scrLift2, scrLift3;
    public Animator animGun, animbut1, animbut2, animbut3, animLever;
    public Wires wire_1, wire_2, wire_3;
    /// <summary>
    /// Countdown in seconds for the explosion sequence; boom keeps FixedUpdate counting it down
    /// from state 8 until the last step after state 10.
    /// </summary>
    private float tmrBoom;
    private bool boom;
    public GameObject dulo_full, dulo_broken;
    public ParticleSystem psSmokeConst, psExplode, psContFly, psCont;
    public Animator animCont;
    public float camZ_Boom, tempDamp;
    private float near, far, downNear, downFar;
    public Animator[] animColler;
    public BG_FON_Porshen[] porsh;
    public GameObject masksCont, foregrndPack, rocksPack;
    public AudioClip[] soundz;
    public AudioSource[] sorEkr;
    public AudioSource [] sor;
    public CameraNovem camScr;
    public GameObject babka, copter;
    public Transform stPosCopter, endPosCopter;
    public float speedCopter;
    /// <summary>
    /// While true, FixedUpdate moves the copter toward endPosCopter; state 8 sets it and state 0
    /// clears it.
    /// </summary>
    bool copterfly;
    public GameObject[] kargos;

    public Translator scrTrToOf, scrTrToOnn;

    void OnEnable()
    {
        // Every enable restarts from the reset state, then sets the two translators'
        // notchangeHintSprite the opposite way to what state 9 sets.
        SetState(0);

        if (scrTrToOf != null)
            scrTrToOf.notchangeHintSprite = false;
        if (scrTrToOnn != null)
            scrTrToOnn.notchangeHintSprite = true;
    }

    public void SetState(int stt)
    {
        state = stt;
        switch (state)
        {
            case 0:
                // Reset hides the cargo, the copter and the scenery packs, stops pistons and
                // particles, switches off screens, wires and lifts, and restores the intact
                // barrel.
                foreach (GameObject cargo in kargos)
                    cargo.SetActive(false);
                copterfly = false;
                copter.transform.position = stPosCopter.position;
                copter.SetActive(false);
                babka.SetActive(false);
                rocksPack.SetActive(false);
                foregrndPack.SetActive(false);
                masksCont.SetActive(false);
                foreach (BG_FON_Porshen piston in porsh)
                {
                    piston.enabled = false;
                    piston.on = false;
                }
                psContFly.Stop();
                psCont.Stop();
                psSmokeConst.Stop();
                wire_1.onn = false;
                wire_2.onn = false;
                wire_3.onn = false;
                noize1.SetActive(false); noize2.SetActive(false); noize3.SetActive(false);
                complights_1.enabled = false; complights_2.enabled = false; complights_3.enabled = false;
                ekran1.enabled = false; ekran2.enabled = false; ekran3.enabled = false;
                sprenAddTxt_1.enabled = false; sprenAddTxt_2.enabled = false; sprenAddTxt_3.enabled = false;

                // Lift 1 starts green and lifts 2 and 3 red; states 2 and 4 turn lifts 2 and 3
                // green when they start working.
                sprenLiftLight_1.color = Color.green;
                sprenLiftLight_1a.color = Color.green;
                sprenLiftLight_2.color = Color.red;
                sprenLiftLight_2a.color = Color.red;
                sprenLiftLight_3.color = Color.red;
                sprenLiftLight_3a.color = Color.red;

                scrLift2.workOn = false;
                scrLift3.workOn = false;

                flash.enabled = false;
                sprenAdBat_1.enabled = false; sprenAdBat_2.enabled = false; sprenAdBat_3.enabled = false; sprenAdBat_4.enabled = false;
                dulo_full.SetActive(true);
                dulo_broken.SetActive(false);
                break;

            case 1: // ===========================================
                // Later states read camScr (farAway, damping, camera limits), so it has to be set
                // before them, either here or in the inspector.
                camScr = CameraNovem.init;
                wire_1.onn = true;
                // Moves this object to the first button's position; states 3 and 5 do the same for
                // buttons 2 and 3.
                transform.position = trBut_1.position;
                flash.enabled = true;
                complights_1.enabled = true;
                
                noize1.SetActive(true);
                sorEkr[0].clip = soundz[2];
                sorEkr[0].Play();
                break;
            case 2:
                scrLift2.workOn = true; scrLift2.SND_BELL();
                sprenLiftLight_2.color = Color.green;
                sprenLiftLight_2a.color = Color.green;
                animbut1.SetTrigger("go");
                flash.enabled = false;
                ekran1.enabled = true;
                sprenAddTxt_1.enabled = true;
                sorEkr[0].clip = soundz[9];
                sorEkr[0].Play();
                sor[1].PlayOneShot(soundz[0]);
                sor[1].PlayOneShot(soundz[12]);
                animGun.SetTrigger("goBG");

                noize1.SetActive(false);
                // ChangeCamDist is called here only when farAway is false; state 10 calls it only
                // when farAway is true.
                if (!camScr.farAway)
                    camScr.ChangeCamDist();
                break;

            case 3: // ===========================================
                // Pistons start here and stay on until state 0 turns them off again.
                foreach (BG_FON_Porshen piston in porsh)
                {
                    piston.enabled = true;
                    piston.on = true;
                }
                wire_2.onn = true;
                transform.position = trBut_2.position;
                flash.enabled = true;
                complights_2.enabled = true;
                
                noize2.SetActive(true);
                sorEkr[1].clip = soundz[2];
                sorEkr[1].Play();
                break;
            case 4:
                sor[1].PlayOneShot(soundz[12]);
                if (!camScr.farAway)
                    camScr.ChangeCamDist();
                scrLift3.workOn = true; scrLift3.SND_BELL();
                sprenLiftLight_3.color = Color.green;
                sprenLiftLight_3a.color = Color.green;
                animbut2.SetTrigger("go");
                flash.enabled = false;
                ekran2.enabled = true;
                sprenAddTxt_2.enabled = true;
                animGun.SetTrigger("goBG");
                noize2.SetActive(false);
                sorEkr[1].clip = soundz[5];
                sorEkr[1].Play();
                sor[1].PlayOneShot(soundz[0]);
                break;

            case 5: // ===========================================
                wire_3.onn = true;
                transform.position = trBut_3.position;
                flash.enabled = true;
                complights_3.enabled = true;
                
                noize3.SetActive(true);
                sorEkr[2].clip = soundz[2];
                sorEkr[2].Play();
                // Enabling the four sprenAdBat sprites here lets FixedUpdate's state >= 5 branch
                // flicker them.
                sprenAdBat_1.enabled = true; sprenAdBat_2.enabled = true; sprenAdBat_3.enabled = true; sprenAdBat_4.enabled = true;
                break;
            case 6:
                sor[1].PlayOneShot(soundz[12]);
                if (!camScr.farAway)
                    camScr.ChangeCamDist();
                animbut3.SetTrigger("go");
                flash.enabled = false;
                ekran3.enabled = true;
                sprenAddTxt_3.enabled = true;
                animGun.SetTrigger("goBG");
                noize3.SetActive(false);
                sorEkr[2].clip = soundz[6];
                sorEkr[2].Play();
                sor[1].PlayOneShot(soundz[0]);
                break;

            case 7: // ===========================================
                sor[0].Play();
                animLever.SetTrigger("go");
                break;

            case 8: // ===========================================
                // БОМБАААААААААААААААААААААААААААААААААААААААААААААА
                copter.SetActive(true);
                copterfly = true;
                // Picks one cargo at random; integer Random.Range excludes the upper bound, so any
                // index from 0 to kargos.Length - 1 can come up, and kargos must not be empty or
                // the indexing fails.
                kargos[Random.Range(0, kargos.Length)].SetActive(true);
                foregrndPack.SetActive(true);
                animLever.SetTrigger("go");
                // Starts the countdown: 7 s later FixedUpdate moves to state 9, 5 s after that to
                // state 10, and 2 s later it hides foregrndPack and stops.
                tmrBoom = 7f;
                boom = true;
                // The current damping, near/far distances and lower limits are saved so states 9
                // and 10 can put the camera back after the close-up.
                tempDamp = camScr.damping;
                near = camScr._near;
                far = camScr._far;
                downNear = camScr._DownNear; downFar = camScr._DownFar;
                // The close-up uses camZ_Boom for both near and far distances and -1000 for both
                // lower limits, keeps the current upper and side limits, and follows this object
                // instead of the hero, whose script stays disabled until state 10.
                camScr.damping = 2.5f;
                camScr.SetCameraParameters(camZ_Boom, camZ_Boom, -1000, -1000, camScr._UpNear, camScr._UpFar,
                    camScr._Left, camScr._Right);
                camScr.target = transform;
                Hero.instance.enabled = false;
                sor[1].Play();
                if (scrAchives != null)
                    scrAchives.SetAchive();
                break;
            case 9:
                // Самоуничтожение гасит вращение копий для транса
                if (scrTrToOf != null)
                    scrTrToOf.notchangeHintSprite = true;
                if (scrTrToOnn != null)
                    scrTrToOnn.notchangeHintSprite = false;
                rocksPack.SetActive(true);
                // Only damping is restored here; the distances and limits saved in state 8 wait
                // until state 10.
                camScr.damping = tempDamp;
                masksCont.SetActive(true);
                CameraShake.Shake(3f, 5f, CameraShake.ShakeMode.XY);
                dulo_full.SetActive(false);
                dulo_broken.SetActive(true);
                psExplode.Play();
                psSmokeConst.Play();
                psContFly.Play();
                psCont.Play();
                animCont.SetTrigger("go");
                foreach (Animator anim in animColler)
                    anim.SetFloat("speed", 10f);
                noize1.SetActive(true);
                noize2.SetActive(true);
                noize3.SetActive(true);
                ekran1.enabled = false;
                sprenAddTxt_1.enabled = false;
                ekran2.enabled = false;
                sprenAddTxt_2.enabled = false;
                ekran3.enabled = false;
                sprenAddTxt_3.enabled = false;
                sor[1].PlayOneShot(soundz[11]);
                sor[3].Play();
                sor[4].Play();
                sor[5].Play();
                break;
            case 10:
                babka.SetActive(true);
                sor[1].clip = soundz[14];
                sor[1].Play();
                // Restarts each screen source at volume 0.1 with the same clip that states 1, 3
                // and 5 play while a button is armed.
                for (int i = 0; i < sorEkr.Length; i++)
                {
                    sorEkr[i].volume = 0.1f;
                    sorEkr[i].clip = soundz[2];
                    sorEkr[i].Play();
                }
                Hero.instance.enabled = true;
                camScr.damping = tempDamp;
                // Puts back the near/far distances and lower limits saved in state 8, then hands
                // the camera and control back to the hero.
                camScr.SetCameraParameters(near, far, downNear, downFar,
                    camScr._UpNear, camScr._UpFar, camScr._Left, camScr._Right);
                if (camScr.farAway)
                    camScr.ChangeCamDist();
                camScr.target = Hero.instance.trCameraTarget;
                break;
        }
    }

    void FixedUpdate()
    {
        // Each fixed step either lowers tmrBoom or, once it is at or below zero, advances; because
        // these are separate steps, a 7 s wait with fixedDeltaTime 0.02 takes about 350
        // decrementing steps plus the one that switches state.
        if (boom)
        {
            if (tmrBoom <= 0)
            {
                // Самоуничтожение
                if (state == 8)
                {
                    tmrBoom = 5f;
                    SetState(9);
                }
                else if (state == 9)
                {
                    tmrBoom = 2f;
                    SetState(10);
                }
                else if (state == 10)
                {
                    // Final step of the sequence: clearing boom stops the timer handling, and
                    // state stays at 10.
                    foregrndPack.SetActive(false);
                    boom = false;
                }
            }
            else
                tmrBoom -= Time.fixedDeltaTime;
        }

        // ==========================================================================
        evrfrm++;
        // With everyframe 3 the counter reaches 3 on every third fixed step, runs the effects and
        // goes back to 0; a limit of 0 or less is not reached by counting up from 1, so these
        // effects would not run.
        if (evrfrm == everyframe)
        {
            switch (state)
            {
                // Only the currently armed button (states 1, 3, 5) gets its noise jitter within a
                // unit circle and a flash alpha between 0.5 and 1.
                case 1:
                    noize1.transform.localPosition = Random.insideUnitCircle;
                    flash.color = new(flash.color.r, flash.color.g, flash.color.b, Random.Range(0.5f, 1f));
                    break;
                case 3:
                    noize2.transform.localPosition = Random.insideUnitCircle;
                    flash.color = new(flash.color.r, flash.color.g, flash.color.b, Random.Range(0.5f, 1f));
                    break;
                case 5:
                    noize3.transform.localPosition = Random.insideUnitCircle;
                    flash.color = new(flash.color.r, flash.color.g, flash.color.b, Random.Range(0.5f, 1f));
                    break;
            }

            // Lift lights flicker in every state, keeping their colour and changing only alpha.
            sprenLiftLight_1.color = new(sprenLiftLight_1.color.r, sprenLiftLight_1.color.g, sprenLiftLight_1.color.b, Random.Range(0.5f, 1f));
            sprenLiftLight_1a.color = new(sprenLiftLight_1a.color.r, sprenLiftLight_1a.color.g, sprenLiftLight_1a.color.b, Random.Range(0.5f, 1f));
            sprenLiftLight_2.color = new(sprenLiftLight_2.color.r, sprenLiftLight_2.color.g, sprenLiftLight_2.color.b, Random.Range(0.5f, 1f));
            sprenLiftLight_2a.color = new(sprenLiftLight_2a.color.r, sprenLiftLight_2a.color.g, sprenLiftLight_2a.color.b, Random.Range(0.5f, 1f));
            sprenLiftLight_3.color = new(sprenLiftLight_3.color.r, sprenLiftLight_3.color.g, sprenLiftLight_3.color.b, Random.Range(0.5f, 1f));
            sprenLiftLight_3a.color = new(sprenLiftLight_3a.color.r, sprenLiftLight_3a.color.g, sprenLiftLight_3a.color.b, Random.Range(0.5f, 1f));

            // Before the explosion, the effects add up by state: from 2 the first screen flickers
            // and its text scrolls, from 4 the second, from 5 the batteries, from 6 the third;
            // from state 9 on, only the three noise objects jitter.
            if (state < 9)
            {
                if (state >= 2)
                {
                    ekran1.color = new(1f, 1f, 1f, Random.Range(0.5f, 1f));
                    // The text climbs a fixed step each effect tick and jumps back to its start
                    // once y reaches the top limit; with steps of exactly 0.03 in local y, going
                    // from -2 past 0.719 takes 91 ticks before the reset.
                    if (sprenAddTxt_1.transform.localPosition.y >= 0.719f)
                        sprenAddTxt_1.transform.localPosition = new(0.333f, -2f, 0);
                    else
                        sprenAddTxt_1.transform.Translate(0, 0.03f, 0);
                }
                if (state >= 4)
                {
                    ekran2.color = new(1f, 1f, 1f, Random.Range(0.5f, 1f));
                    if (sprenAddTxt_2.transform.localPosition.y >= 0.216f)
                        sprenAddTxt_2.transform.localPosition = new(1.553f, -1.244f, 0);
                    else
                        sprenAddTxt_2.transform.Translate(0, 0.05f, 0);
                }
                if (state >= 5)
                {
                    sprenAdBat_1.color = new(1f, 1f, 1f, Random.Range(0.5f, 1f));
                    sprenAdBat_2.color = new(1f, 1f, 1f, Random.Range(0.5f, 1f));
                    sprenAdBat_3.color = new(1f, 1f, 1f, Random.Range(0.5f, 1f));
                    sprenAdBat_4.color = new(1f, 1f, 1f, Random.Range(0.5f, 1f));
                }
                if (state >= 6)
                {
                    ekran3.color = new(1f, 1f, 1f, Random.Range(0.5f, 1f));
                    if (sprenAddTxt_3.transform.localPosition.y >= -0.252f)
                        sprenAddTxt_3.transform.localPosition = new(-1.971f, -1.711f, 0);
                    else
                        sprenAddTxt_3.transform.Translate(0, 0.04f, 0);
                }
            }
            else
            {
                noize1.transform.localPosition = Random.insideUnitCircle;
                noize2.transform.localPosition = Random.insideUnitCircle;
                noize3.transform.localPosition = Random.insideUnitCircle;
            }
            evrfrm = 0; // Сброс к норме кадров
        }

        if (copterfly)
        {
            // MoveTowards does not overshoot, so the copter travels at speedCopter units per
            // second and stops exactly on endPosCopter.
            copter.transform.position = Vector3.MoveTowards(copter.transform.position, endPosCopter.position,
                speedCopter * Time.fixedDeltaTime);
        }

        evrfrm2++;
        // Computer-light sprites change once every everyframe2 steps up to state 7; the counter is
        // reset only inside the state < 8 block, so from state 8 on it climbs past everyframe2 and
        // the sprites stay as they are.
        if (evrfrm2 == everyframe2)
            if (state < 8)
            {
                if (state >= 2)
                    complights_1.sprite = comlightsprites_1[Random.Range(0, comlightsprites_1.Length)];
                if (state >= 4)
                    complights_2.sprite = comlightsprites_2[Random.Range(0, comlightsprites_2.Length)];
                if (state >= 6)
                    complights_3.sprite = comlightsprites_3[Random.Range(0, comlightsprites_3.Length)];
                evrfrm2 = 0; // Сброс к норме кадров для только заметных мелких эффектов
            }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The checks run in sequence, but each jumps to an even state, so one touch advances at
        // most one step; touches in even states or from state 7 on do nothing.
        if (collision.CompareTag("hand"))
        {
            if (state == 1)
                SetState(2);
            if (state == 3)
                SetState(4);
            if (state == 5)
                SetState(6);
        }
    }
}
