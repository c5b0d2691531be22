using UnityEngine;

public class WarTrainMain : MonoBehaviour
{
    /// <summary>
    /// Both dividers scale horizontal velocity in Update's sound formulas, so larger values make
    /// pitch and volume change more slowly with speed. For example, 20 units/s over divider_pitch
    /// 100 adds 0.2 to the 0.7 base pitch, giving 0.9. A zero divider would give infinite or NaN
    /// results.
    /// </summary>
    public float divider_pitch;
    public float divider_volume;

    public float velosityspeed;

    public Transform trWLit_1;
    public Transform trWLit_2;
    public Transform trWBig;
    public Transform trWLit_3;

    /// <summary>
    /// Display wheels copied each frame from the physics wheels: indices 0-2 follow trWLit_1, 3-5
    /// follow trWLit_2, 6-7 follow trWBig and 8 follows trWLit_3, so the array needs at least nine
    /// entries.
    /// </summary>
    public Transform[] statWheels;
    /// <summary>
    /// Drive-rod linkage parts posed at the end of Update: state_double keeps its own y and z but
    /// takes state_diag_point's x, and state_diag is rotated to point at state_double.
    /// </summary>
    public Transform state_hor;
    public Transform state_diag;
    public Transform state_diag_point;
    public Transform state_double;
    /// <summary>
    /// Reference x position: each time state_double crosses it, Update plays the next of two
    /// alternating clips from sndMotorpssss.
    /// </summary>
    public Transform trMotSnd;
    public Transform trCamTarget;
    public Transform trCam_1;
    public Transform trCam_2;

    /// <summary>
    /// Remembers which side of trMotSnd state_double was last on, so each crossing plays one puff
    /// clip rather than one every frame.
    /// </summary>
    public bool sndtrig = false;

    public CameraNovem scrCam;
    public float distCamNear;
    public float distCamFar;
    public float distCamNearTrain;
    public float distCamFarTrain;


    /// <summary>
    /// wj4 is the only joint whose motor SetMotorSpeed drives; wj1-wj3 share the
    /// wheelDamping/wheelFreq suspension and only have useMotor toggled by SetMaterialWheel.
    /// </summary>
    public WheelJoint2D wj1;
    public WheelJoint2D wj2;
    public WheelJoint2D wj3;
    public WheelJoint2D wj4;
    public float wheelDamping;
    public float wheelFreq;
    public float wheelDamping4;
    public float wheelFreq4;

    public bool onboard;
    public GameObject goHero;
    public GameObject goHeroOnBoard;
    public Animator animHeroIn;
    public AudioSource sorHerInTrain;

    public int stateMove; //-1 left 0 middle 1 right
    public int stateRepair; //0 новый 1 кран испр 2 котел перегор 3 котел испр 4 пушка на коллект 5 пушка на цель 6 кнопка на пушке перегор 7 пушка испр

    public SpriteRenderer sprenSign;
    public SpriteRenderer sprenGreenLight;

    public Sprite sprArRi;
    public Sprite sprLe;
    public Sprite sprMid;

    /// <summary>
    /// Input cooldown: SetActing clears it whenever stateMove changes, and SetActingFree sets it
    /// again 0.3 s later, so a held direction cannot step through several states at once.
    /// </summary>
    public bool canAct;
    /// <summary>
    /// Boarding needs both flags together with onboard false. In this class canEnter is set true by
    /// repair states 3, 5 and 7 and by CanEnterTrue, and canEnterStopper is never written here.
    /// </summary>
    public bool canEnter;
    public bool canEnterStopper;

    /// <summary>
    /// Force added to rbTrain on each physics step while stateMove is 1; at -1 a third of it is
    /// added, reversed. OnEnable zeroes it and SetStateRepair sets it to speed_1 or speed_2 times
    /// 1000, so speed_1 (3, 0) gives (3000, 0).
    /// </summary>
    public Vector2 speed;
    public Vector2 speed_1;
    public Vector2 speed_2;
    /// <summary>
    /// Base motor speed for wj4, scaled by SetMotorSpeed. OnEnable zeroes it, and in this class
    /// only repair states 3 (wh_speedFORW) and 7 (wh_speedFORWFAST) set it.
    /// </summary>
    public float wh_speed;
    public float wh_speedFORW;
    public float wh_speedFORWFAST;


    public CircleCollider2D[] colsWheels;
    public PhysicsMaterial2D mat_1;
    public PhysicsMaterial2D mat_2;

    public Rigidbody2D rbTrain;
    public Rigidbody2D rbHero;

    public bool closed;
    public GameObject goForClosed;
    public GameObject goForOpen;

    public AudioSource sorMain;
    public AudioClip sndLock;


    public ParticleSystem psFireBoiler;
    public ParticleSystem psSmoke;
    public ParticleSystem psSmoke1;
    public ParticleSystem psSmoke2;
    public ParticleSystem psGudok;

    /// <summary>
    /// Flicker interval in frames: evrfrm counts up from 1 and the flicker runs only when it equals
    /// everyframe. A value of 3 flickers on frames 3, 6 and 9, while zero or a negative value never
    /// matches.
    /// </summary>
    public int everyframe;
    int evrfrm;

    public A_7_Stopper stoper_1;
    public A_7_Stopper stoper_2;
    public A_7_Stopper stoper_3;

    public Lift_LastLev scrLift_1;
    public Lift_LastLev scrLift_2;
    public Lift_LastLev scrLift_3;

    public SpriteRenderer sprenGrenTen;
    public SpriteRenderer sprenButBoiTen;
    public SpriteRenderer sprenEkranBoiler;
    public SpriteRenderer sprenEkGunPerf;
    public SpriteRenderer sprenEkGunTarget;

    public GameObject objTendScr;
    public GameObject objButScr;
    public GameObject objPerfokartosPack;
    public GameObject objPerfo;
    public GameObject objButBigBoiler;
    public GameObject objRepairAnim;
    public GameObject goFireBoiler;
    public GameObject goAllAnim;

    /// <summary>
    /// One threshold serves both closing and opening, so the door objects switch as |velocity.x|
    /// rises above or falls below it; at exactly closespeed neither branch fires.
    /// </summary>
    public float closespeed;

    public AudioSource sorGun;
    public AudioSource sorBoil;
    public AudioSource sorMotor;
    public AudioSource sorBrake;
    public AudioSource sorBoilerFire;
    public AudioSource sorGudok;

    public AudioClip sndVagon;
    public AudioClip sndMotor;
    public AudioClip sndBrake;
    public AudioClip sndGudok;
    public AudioClip[] sndMotorpssss;


    public bool going;
    /// <summary>
    /// Whether the boiler and gun loops should be playing; Update compares against it so that Play
    /// and Stop run only on a change.
    /// </summary>
    public bool soundon;





    void OnEnable()
    {
        // Resets the train to a stopped, unboarded state with the doors open; speed and wh_speed
        // stay zero until a repair state sets them.
        speed = Vector2.zero;
        wh_speed = 0;
        JointSuspension2D js1 = wj1.suspension; //вешает подвеску на ось1
        JointSuspension2D js4 = wj4.suspension; //на тяговую
        js1.dampingRatio = wheelDamping;
        js4.dampingRatio = wheelDamping4;
        js1.frequency = wheelFreq;
        js4.frequency = wheelFreq4;
        // JointSuspension2D is a struct, so the edited copies only take effect when assigned back;
        // wj2 and wj3 get the same values as wj1.
        wj1.suspension = js1;
        wj2.suspension = js1;
        wj3.suspension = js1;
        wj4.suspension = js4;
        goHeroOnBoard.SetActive(false);
        canAct = true;


        closed = false;
        goForOpen.SetActive(true);
        goForClosed.SetActive(false);
    
    }
    public void GetInside()
    {
        // The non-short-circuit & evaluates all three flags: the hero must be off the train, and
        // canEnter and canEnterStopper must both be set.
        if (!onboard & canEnter & canEnterStopper)
        {
            // Parenting the disabled hero to the train keeps its transform moving with the train,
            // so it reappears at the train when GetOuside reactivates it.
            goHero.transform.SetParent(gameObject.transform);
            goHero.SetActive(false);
            goHeroOnBoard.SetActive(true);
            onboard = true;
            if (!scrCam.farAway)
            {
                scrCam.ChangeCamDist();
            }
            scrCam.target = trCamTarget;
            scrCam.SetParametresTraktorHelicFarNear(distCamNearTrain, distCamFarTrain);

        }
    }
    public void GetOuside()
    {
        if (onboard)
        {
            goHero.transform.SetParent(null);
            goHero.SetActive(true);
            goHeroOnBoard.SetActive(false);
            onboard = false;
            // Restores the on-foot camera distances and brings stateMove to 0 through SetActing,
            // which also applies the stopped wheel setup. canEnter then stays false for half a
            // second through the delayed CanEnterTrue, so the hero cannot board again at once.
            scrCam.SetParametresTraktorHelicFarNear(distCamNear, distCamFar);
            SetActing(0);
            canEnter = false;
            Invoke("CanEnterTrue", .5f);
            GudokONNOFF(false);

        }
    }
    /// <summary>
    /// Update calls this with -1 or 1, and other callers use 0 to stop. An act equal to stateMove
    /// does nothing, which also leaves canAct untouched.
    /// </summary>
    public void SetActing(int act)
    {
        if (act != stateMove)
        {
            canAct = false;
            if (act == 0)
            {
                stateMove = 0;
            }
            else
            {
                // From a stop the train takes act directly. When it is already moving, act is
                // added instead, so 1 plus -1 gives 0: a reversing press first brings the train to
                // the middle state, not straight into reverse.
                if (stateMove == 0)
                {
                    stateMove = act;
                    animHeroIn.SetTrigger("go");
                    sorHerInTrain.Play();
                }
                    else stateMove += act;
                
                // Pressing the way it already moves never gets here (act equals stateMove), so only
                // an act or stateMove outside -1..1 can leave that range; stateMove is then set to
                // act with no extra animation trigger or sound.
                if (stateMove < -1 || stateMove > 1) stateMove = act;
                    else
                    {
                        animHeroIn.SetTrigger("go");
                        sorHerInTrain.Play();
                    }
            }
            // Each state sets the sign sprite, wheel friction and wj4 motor. -1 runs the motor at
            // 0.4 of wh_speed and 1 at full speed. 0 stops the motor, switches to mat_2 with the
            // wj1-wj3 motors on, and plays the brake only above 2 units/s.
            switch (stateMove)
            {
                case -1:
                    sprenSign.sprite = sprLe;
                    SetMaterialWheel(1);
                    SetMotorSpeed(-.4f);
                    sorBoil.Play();
                    sorGun.Play();
                    sorBrake.Stop();
                    break;
                case 0:
                    sprenSign.sprite = sprMid;
                    SetMaterialWheel(0);
                    SetMotorSpeed(0);
                    if (Mathf.Abs(rbTrain.velocity.x) > 2)    sorBrake.Play();
                    break;
                case 1:
                    sprenSign.sprite = sprArRi;
                    SetMaterialWheel(1);
                    SetMotorSpeed(1f);
                    sorBoil.Play();
                    sorGun.Play();
                    sorBrake.Stop();
                    break;
            }
            // Re-enables input after 0.3 s; see canAct.
            Invoke("SetActingFree", .3f);
        }
    }
    public void GudokONNOFF(bool onn)
    {
        if (onn)
        {
            psGudok.Play();
            sorGudok.Play();
        }
        else
        {
            psGudok.Stop();
            sorGudok.Stop();
        }
    }
    public void SetMotorSpeed(float x)
    {
        // JointMotor2D is a struct, so it is copied, edited and assigned back. The sign is
        // flipped: with wh_speed 500, x 1 gives motorSpeed -500 and x -0.4 gives 200.
        JointMotor2D motor = wj4.motor;
        motor.motorSpeed = -wh_speed * x;
        wj4.motor = motor;
    }
    public void SetMaterialWheel(int num)
    {
        // 0 is the stopped setup (mat_2, motors on for wj1-wj3). Any other value gives mat_1 with
        // those motors off, which is what driving and SetZeroSpeed use.
        switch (num)
        {
            case 0:
                foreach (CircleCollider2D col in colsWheels)
                {
                    col.sharedMaterial = mat_2;
                }
                wj1.useMotor = true;
                wj2.useMotor = true;
                wj3.useMotor = true;
                break;
            default:
                foreach (CircleCollider2D col in colsWheels)
                {
                    col.sharedMaterial = mat_1;
                }
                wj1.useMotor = false;
                wj2.useMotor = false;
                wj3.useMotor = false;
                break;
        }
    }
    public void StopTrain()
    {
        SetActing(0);
    }
    public void SetZeroSpeed()
    {
        // Throws the hero out first. If the hero was aboard, GetOuside has already scheduled
        // CanEnterTrue, so canEnter returns to true half a second later despite the next line;
        // boarding then still depends on canEnterStopper.
        GetOuside();
        canEnter = false;
        SetActing(0);
        sprenSign.enabled = false;
        sprenGreenLight.enabled = false;
        CameraShake.Shake(.5f, 1f, CameraShake.ShakeMode.XYZ);

        // Velocity is cleared directly, and mat_1 with the wj1-wj3 motors off replaces the mat_2
        // setup that SetActing(0) just applied.
        rbTrain.velocity = Vector2.zero;
        SetMaterialWheel(1);
    }
    public void SetActingFree()
    {
        canAct = true;
    }

    public void SetStateRepair(int stt)
    {
        // stateRepair is stored for any value, including ones with no case; Update's flicker and
        // boiler-sound code read it.
        stateRepair = stt;
        switch (stt)
        {
            case 1:
                sprenGrenTen.enabled = true;
                // The new trCamTarget takes effect the next time GetInside hands it to scrCam.
                // Swapping psSmoke redirects the later Play in state 3 and the Stop in
                // SetFalseBoiler to psSmoke1.
                trCamTarget = trCam_1;
                psSmoke = psSmoke1;
                break; //repaired tender valve
            case 2:
                sprenGrenTen.enabled = false;
                sprenButBoiTen.enabled = true;
                objButScr.SetActive(true);
                break;
            case 3:
                goFireBoiler.SetActive(false);
                psSmoke.Play();
                sprenButBoiTen.enabled = false;
                
                psFireBoiler.Play();
                sprenGreenLight.enabled = true;
                sprenSign.enabled = true;
                sprenSign.sprite = sprMid;
                objTendScr.SetActive(false);
                objButScr.SetActive(false);
                goAllAnim.SetActive(false);
                sprenEkranBoiler.enabled = true;
                stoper_1.SetFree();
                canEnter = true;
                scrLift_1.SetLock();
                // The train becomes drivable here. speed_1 is scaled by 1000 into the force
                // FixedUpdate adds, wj4 gets its forward motor speed, stopper 1 is freed, lift 1
                // is locked and boarding is allowed.
                speed = speed_1 * 1000;
                wh_speed = wh_speedFORW;
                break;//repaired boiler
            case 4:
                sprenEkGunPerf.enabled = true;
                objPerfokartosPack.SetActive(true);
                break;//collecting gun
            case 5:
                objPerfo.SetActive(true);
                objPerfokartosPack.SetActive(false);
                goAllAnim.SetActive(false);
                sprenEkGunTarget.enabled = true;
                sprenEkGunPerf.enabled = false;
                sprenGreenLight.enabled = true;
                sprenSign.enabled = true;
                sprenSign.sprite = sprMid;
                // Frees stopper 2 and locks lift 2 but keeps the speed and wh_speed that state 3
                // set.
                stoper_2.SetFree();
                canEnter = true;
                scrLift_2.SetLock();
                break;//charging gun
            case 6:
                objButBigBoiler.SetActive(true);
                sprenButBoiTen.enabled = true;
                break;//repaired button
            case 7:
                objButBigBoiler.SetActive(false);
                // Same as state 3 but with the second camera target and smoke, speed_2, the fast
                // motor speed, stopper 3 and lift 3.
                trCamTarget = trCam_2;
                psSmoke = psSmoke2;
                psSmoke.Play();
                sprenButBoiTen.enabled = false;
                sorBoilerFire.Play();
                psFireBoiler.Play();
                goFireBoiler.SetActive(false);
                goAllAnim.SetActive(false);
                speed = speed_2 * 1000;
                wh_speed = wh_speedFORWFAST;
                sprenGreenLight.enabled = true;
                sprenSign.enabled = true;
                sprenSign.sprite = sprMid;
                stoper_3.SetFree();
                canEnter = true;
                scrLift_3.SetLock();
                sprenEkranBoiler.enabled = true;
                break;
        }
    }

    public void CanEnterTrue()
    {
        canEnter = true;
    }
    public void SetFalseBoiler()
    {
        // Stops whichever system psSmoke currently references, which depends on the last repair
        // state that swapped it.
        psFireBoiler.Stop();
        sorBoilerFire.Stop();
        goFireBoiler.SetActive(true);
        psSmoke.Stop();
        sprenEkranBoiler.enabled = false;
    }
    public void SetButtons(int x)
    {
        // Maps button indices 0-3 to repair states 2, 3, 5 and 7; any other value changes nothing.
        switch (x)
        {
            case 0:
                 SetStateRepair(2);
                 break;
            case 1:
                SetStateRepair(3);
                break;
            case 2:
                SetStateRepair(5);
                break;
            case 3:
                SetStateRepair(7);
                break;
        }
    }
    void Update()
    {
        evrfrm += 1;
        // Each flicker sets the chosen sprites to white with a random alpha between 0.5 and 1. The
        // sign and green light change only while enabled, so hidden ones stay hidden.
        if (evrfrm == everyframe)
        {
            //эффект неисправности
            switch (stateRepair)
            {
                case 1:
                    sprenGrenTen.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    break;
                case 2:
                    sprenButBoiTen.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    break;
                case 3:
                    if (sprenGreenLight.enabled) sprenGreenLight.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    if (sprenSign.enabled) sprenSign.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    sprenEkranBoiler.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    break;
                case 4:
                    sprenEkGunPerf.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    sprenEkranBoiler.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    break;
                case 5:
                    sprenEkGunTarget.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    if (sprenGreenLight.enabled) sprenGreenLight.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    if (sprenSign.enabled) sprenSign.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    sprenEkranBoiler.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    break;
                case 6:
                    sprenButBoiTen.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    break;
                case 7:
                    sprenEkGunTarget.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    if (sprenGreenLight.enabled) sprenGreenLight.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    if (sprenSign.enabled) sprenSign.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    sprenEkranBoiler.color = new Color(1, 1, 1, Random.Range(.5f, 1f));
                    break;
            }
            evrfrm = 0;
        }
        if (onboard)
        {
            if (Input.GetButtonDown("Action"))
            {
                GetOuside();
            }
            // Input is read only while the hero is aboard, canAct allows it and the game is not
            // paused (timeScale 0).
            if (canAct & Input.GetAxis("Horizontal") != 0 & Time.timeScale != 0)
            {
                // Only an axis value of exactly 1 or -1 calls SetActing, so an axis that is still
                // ramping up or only partly pressed does nothing.
                if (Input.GetAxis("Horizontal") == 1)  SetActing(1);

                else if (Input.GetAxis("Horizontal") == -1)  SetActing(-1);
            }
            if (Input.GetButtonDown("CamDist")) scrCam.ChangeCamDist();
            // The horn plays only while Change is held.
            if (Input.GetButtonDown("Change")) GudokONNOFF(true);
            if (Input.GetButtonUp("Change")) GudokONNOFF(false);

        }
        if (closed)
        {
            if (Mathf.Abs(rbTrain.velocity.x) < closespeed)
            {
                goForOpen.SetActive(true);
                goForClosed.SetActive(false);
                // Each door switch plays the lock clip once.
                sorMain.PlayOneShot(sndLock);
                closed = false;
            }
            
        }
        else
        {
            if (Mathf.Abs(rbTrain.velocity.x) > closespeed)
            {
                goForOpen.SetActive(false);
                goForClosed.SetActive(true);
                sorMain.PlayOneShot(sndLock);
                closed = true;
            }
            
        }
        // The boiler and gun loops run only after repair state 2. They turn on when the train
        // moves faster than 0.07 units/s or a direction is engaged, and turn off, with the brake,
        // when it is stopped in the middle state.
        if (stateRepair > 2)//звук котла
        {
            if (Mathf.Abs(rbTrain.velocity.x) > 0.07f)
            {
                if (!soundon)
                {
                    soundon = true;
                    sorBoil.Play();
                    sorGun.Play();
                }
            }
                else
                    if(stateMove == 0)
                {
                    if (soundon)
                    {
                        soundon = false;
                        sorBoil.Stop();
                        sorGun.Stop();
                        sorBrake.Stop();
                    }
                }
                else {
                    if (!soundon)
                    {
                        soundon = true;
                        sorBoil.Play();
                        sorGun.Play();
                    }
                }
            if (soundon)
            {
                // Above 10 units/s the sounds scale with the dividers. At 30 units/s with
                // divider_volume 60, the motor volume of 0.5 is raised to its 0.6 floor and the
                // boiler volume is 0.5 + 0.5 = 1.
                if (Mathf.Abs(rbTrain.velocity.x) > 10)
                {
                    sorMotor.volume = Mathf.Abs(rbTrain.velocity.x / divider_volume);
                    sorMotor.volume = Mathf.Clamp(sorMotor.volume, .6f, 1f);

                    sorMotor.pitch = 0.7f + Mathf.Abs(rbTrain.velocity.x / divider_pitch);
                    sorMotor.pitch = Mathf.Clamp(sorMotor.pitch, .7f, 1f);

                    if (stateMove == 0)
                    {
                        // The brake volume follows speed only in the middle state, clamped to
                        // 0.2-1; SetActing(0) starts sorBrake only above 2 units/s.
                        sorBrake.volume = Mathf.Abs(rbTrain.velocity.x * 5f / divider_volume);
                        sorBrake.volume = Mathf.Clamp(sorBrake.volume, .2f, 1f);
                    }

                    sorBoil.volume = 0.5f + Mathf.Abs(rbTrain.velocity.x / divider_volume);
                    sorBoil.volume = Mathf.Clamp(sorBoil.volume, .5f, 1f);

                    sorBoil.pitch = 0.7f + Mathf.Abs(rbTrain.velocity.x / divider_pitch);
                    sorBoil.pitch = Mathf.Clamp(sorBoil.pitch, .7f, 1.3f);


                    sorGun.volume = 0.5f + Mathf.Abs(rbTrain.velocity.x / divider_volume);
                    sorGun.volume = Mathf.Clamp(sorGun.volume, .5f, 1f);

                    sorGun.pitch = 0.7f + Mathf.Abs(rbTrain.velocity.x / divider_pitch);
                    sorGun.pitch = Mathf.Clamp(sorGun.pitch, .7f, 1.3f);

                    // Plays clip 0 when state_double moves below trMotSnd's x and clip 1 when it
                    // comes back, so sndMotorpssss needs at least two clips.
                    if (sndtrig)
                    {
                        if (state_double.position.x < trMotSnd.position.x)
                        {
                            sorMotor.PlayOneShot(sndMotorpssss[0]);
                            sndtrig = false;
                        }

                    }
                    else
                    {
                        if (state_double.position.x >= trMotSnd.position.x)
                        {
                            sorMotor.PlayOneShot(sndMotorpssss[1]);
                            sndtrig = true;
                        }
                    }

                }
                else
                {
                    // Below 10 units/s fixed factors apply: at 5 units/s the motor gets volume 0.3
                    // and pitch 0.6, and the boiler and gun get volume 0.25.
                    sorMotor.volume = Mathf.Abs(rbTrain.velocity.x * 0.06f);
                    sorMotor.volume = Mathf.Clamp(sorMotor.volume, 0f, .6f);

                    sorMotor.pitch = 0.5f + Mathf.Abs(rbTrain.velocity.x * 0.02f);
                    sorMotor.pitch = Mathf.Clamp(sorMotor.pitch, .5f, .7f);

                    if (stateMove == 0)
                    {
                        sorBrake.volume = Mathf.Abs(rbTrain.velocity.x * 5f / divider_volume);
                        sorBrake.volume = Mathf.Clamp(sorBrake.volume, .2f, 1f);
                    }

                    sorBoil.volume = Mathf.Abs(rbTrain.velocity.x * 0.05f);
                    sorBoil.volume = Mathf.Clamp(sorBoil.volume, .0f, .5f);

                    // This is 0.7 plus a non-negative amount clamped to at most 0.7, so the pitch
                    // stays at 0.7 in the slow range.
                    sorBoil.pitch = 0.7f + Mathf.Abs(rbTrain.velocity.x / divider_pitch);
                    sorBoil.pitch = Mathf.Clamp(sorBoil.pitch, .5f, .7f);

                    sorGun.volume = Mathf.Abs(rbTrain.velocity.x * 0.05f);
                    sorGun.volume = Mathf.Clamp(sorGun.volume, .0f, .5f);

                    sorGun.pitch = 0.7f + Mathf.Abs(rbTrain.velocity.x / divider_pitch);
                    sorGun.pitch = Mathf.Clamp(sorGun.pitch, .5f, .7f);

                    if (sndtrig)
                    {
                        if (state_double.position.x < trMotSnd.position.x)
                        {
                            sorMotor.PlayOneShot(sndMotorpssss[0]);
                            sndtrig = false;
                        }

                    }
                    else
                    {
                        if (state_double.position.x >= trMotSnd.position.x)
                        {
                            sorMotor.PlayOneShot(sndMotorpssss[1]);
                            sndtrig = true;
                        }
                    }

                }
            }
        }


        // The linkage is rebuilt every frame: state_double follows the diagonal point in x only,
        // and state_diag is turned to face it.
        state_hor.rotation = Quaternion.identity;
        state_double.transform.position = new Vector3(state_diag_point.position.x, state_double.transform.position.y, state_double.transform.position.z);
        // Atan2 gives the angle from state_diag to state_double; a difference of (1, 1) turns it
        // 45 degrees about the z axis.
        Vector2 dif = state_double.position - state_diag.position;
        state_diag.rotation = Quaternion.AngleAxis(Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg, Vector3.forward);

        // Runs every frame, whether or not the hero is aboard.
        statWheels[0].rotation = trWLit_1.rotation;
        statWheels[1].rotation = trWLit_1.rotation;
        statWheels[2].rotation = trWLit_1.rotation;
        statWheels[3].rotation = trWLit_2.rotation;
        statWheels[4].rotation = trWLit_2.rotation;
        statWheels[5].rotation = trWLit_2.rotation;
        statWheels[6].rotation = trWBig.rotation;
        statWheels[7].rotation = trWBig.rotation;
        statWheels[8].rotation = trWLit_3.rotation;
    }
    void FixedUpdate()
    {
        // Forces are added on every physics step. Going left adds a third of speed, reversed, so
        // (3000, 0) becomes (-1000, 0).
        switch (stateMove)
        {
            case -1:
                if (Time.timeScale != 0) rbTrain.AddForce(-speed / 3);
                break;
            case 0:
                // In the middle state, velocity moves toward zero by a deltaTime fraction each
                // step; with a 0.02 s fixed step, about 2% of the velocity is removed per step.
                if (Time.timeScale != 0) rbTrain.velocity = Vector2.Lerp(rbTrain.velocity, Vector2.zero, Time.deltaTime);
                break;
            case 1:
                if (Time.timeScale != 0) rbTrain.AddForce(speed);
                break;

        }
    }
}
