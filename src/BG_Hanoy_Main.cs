/*
 * Runs a disc-stacking puzzle with two arms. The lef, mid and rig arrays are three shafts of up to
 * six wheels, with index 0 at the bottom, and a wheel may only be laid on an empty shaft or on a
 * wheel with a larger _size. GetUp handles the buttons: a first press on a shaft lifts its top
 * wheel, and a second press carries that wheel to the pressed shaft. Each press only sets targets
 * and flags, and FixedUpdate plays them out as a chain of arm movements. Check declares the puzzle
 * solved once the left shaft is full, and GetUp(3) fires gores and parks both arms at resL and
 * resR.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class BG_Hanoy_Main : MonoBehaviour
{
    public BigGunovoMAIN scrMain;
    /// <summary>
    /// Shaft contents, index 0 at the bottom and 5 at the top, with null for an empty slot.
    /// curArray, curPosNum and curScrWheel hold the destination shaft, the slot and the carried
    /// wheel of the move in progress.
    /// </summary>
    public BG_Hanoy_Wheel[] lef;
    public BG_Hanoy_Wheel[] mid;
    public BG_Hanoy_Wheel[] rig;
    public BG_Hanoy_Wheel[] curArray;
    public BG_Hanoy_Wheel curScrWheel;
    /// <summary>
    /// wheel gives the start layout: Start turns its positions into the slot positions of every
    /// shaft, and ResetWheels moves the same transforms back.
    /// </summary>
    public Transform[] wheel;
    public Transform tubes_UP;
    public Transform lVal;
    public Transform mVal;
    public Transform rVal;
    public Transform lUpPos;
    public Transform mUpPos;
    public Transform rUpPos;
    /// <summary>
    /// Slot positions per shaft. rTransf copies the wheel transforms as they are at Start, while
    /// lTransf and mTransf take their Y and Z but the X of lVal or mVal, so all three shafts share
    /// one set of heights.
    /// </summary>
    public Vector3[] lTransf;
    public Vector3[] mTransf;
    public Vector3[] rTransf;
    public Vector3[] curTransf;
    public Vector3 curScrPosTarget;
    //
    public Transform ikBig;
    public Transform ikSmall;
    public Transform ikBig2;
    public Transform ikSmall2;
    public Transform curIKBig;
    public Transform curIKSmall;
    public Transform curUpPos;
    public Transform wheelsParent;
    public Transform leftManPos;
    public Transform rightManPos;
    public Transform resL;
    public Transform resR;
    //
    public int curPosNum;
    public int countres;
    public Vector3 targetPos;
    public Vector3 tube_Up_Pos;
    /// <summary>
    /// Move flags: getup is true from pick-up until the wheel is laid down, above marks the leg
    /// down to the wheel or slot, taken marks a held wheel, and res false means a reset is under
    /// way.
    /// </summary>
    public bool action;
    public bool getup;
    public bool above;
    public bool taken;
    public SpriteRenderer sprenBut1;
    public SpriteRenderer sprenBut2;
    public SpriteRenderer sprenBut3;
    public SpriteRenderer sprenBut_res;
    public SpriteRenderer lapa1;
    public SpriteRenderer lapa2;
    public SpriteRenderer roboeyes;
    public bool solved;
    public bool res;
    /// <summary>
    /// Toggled on each pick-up from the middle shaft so the two arms take turns there.
    /// </summary>
    bool arms;
    public ParticleSystem psFog;
    //

    public BG_Hanoy_Wheel[] wheels_A;
    public ZavodVal[] vals;
    public Animator animMain;
    /// <summary>
    /// state eases toward stateTarget, the last button number accepted by GetUp, for tmrState
    /// seconds and is passed to the animator as the state float.
    /// </summary>
    public float state = 1f;
    public float stateTarget;
    float tmrEyes;
    //
    float tmrState;
    bool eyes;
    public RotatorSimple[] rots;
    //

    //
    public AudioSource[] sor;
    public AudioClip[] snd;
    public AudioClip[] sndRobo;
    /// <summary>
    /// Move sound of the arm in use, chosen at pick-up and reused while that same wheel is carried
    /// to its destination.
    /// </summary>
    public AudioSource sorCur;
    public AudioClip sndTake;
    public AudioClip sndLay;
    //
    public SortingGroup sg;
    bool voice;
    /// <summary>
    /// Say sets this to 7, so a voice line can start at most once every 7 seconds.
    /// </summary>
    float tmrvoice = 5;
    //
    public Translator scrTranslator;
    //
    public void SetOffSG()
    {
        // Check enables the sorting group again when the puzzle is solved.
        sg.enabled=false;
    }
    //
    public void ResetSount(int num)
    {
        sor[0].PlayOneShot(snd[num]);
    }
    public void RoboVoice()
    {
        // The int overload of Random.Range excludes the upper bound, so the index always falls
        // inside sndRobo.
        sor[9].PlayOneShot(sndRobo[Random.Range(0,sndRobo.Length)]);
    }
    public void QQQStart()
    {
        sor[7].Play();
    }
    public void QQQStop()
    {
        sor[7].Stop();
    }
    public void RoboGulSS(int ss)
    {
        // An ss of 1 starts the loop and any other value stops it; RoboMoveSS and RoboHands follow
        // the same rule.
        if (ss == 1)
        {
            sor[4].Play();
        }
        else
        {
            sor[4].Stop();
        }
    }
    public void RoboMoveSS(int ss)
    {
        if (ss == 1)
        {
            sor[8].Play();
        }
        else
        {
            sor[8].Stop();
        }
    }
    public void RoboHands(int ss)
    {
        if (ss == 1)
        {
            sor[5].Play();
            sor[6].Play();
        }
        else
        {
            sor[5].Stop();
            sor[6].Stop();
        }

    }
    public void RoboHandsPitch(float pt)
    {
        // sor[5] and sor[6] are also the sources sorCur points at during moves, and FixedUpdate
        // overwrites their pitch at several phases.
        sor[5].pitch = pt;
        sor[6].pitch = pt;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The claws are drawn behind the wheels at order -8 until an arm reaches a wheel, when
        // FixedUpdate raises them to 30.
        lapa1.sortingOrder = -8;
        lapa2.sortingOrder = -8;
        //
        for (int i = 0; i < lTransf.Length; i++)
        {
            lTransf[i] = new Vector3(lVal.transform.position.x, wheel[i].position.y, wheel[i].position.z);
        }
        for (int i = 0; i < mTransf.Length; i++)
        {
            mTransf[i] = new Vector3(mVal.transform.position.x, wheel[i].position.y, wheel[i].position.z);
        }
        for (int i = 0; i < rTransf.Length; i++)
        {
            rTransf[i] = wheel[i].position;
        }
        //
        foreach (BG_Hanoy_Wheel wh in wheels_A)
        {
            wh.moving = false;
        }
        foreach (ZavodVal shaft in vals)
        {
            shaft.moving = false;
        }
        //
        ResetWheels();
    }

    /// <summary>
    /// Restores the start layout for a rig of length six: wheels_A[0] at the bottom of the left
    /// shaft, wheels_A[1] to wheels_A[5] in order on the right shaft from slot 0, and rig[5] and
    /// the middle shaft empty. The transform loop applies the same shift, wheel[i] to rTransf[i -
    /// 1], so wheel[i] is expected to be the transform of wheels_A[i].
    /// </summary>
    public void ResetWheels()
    {
        for (int i = 0; i < rig.Length - 1; i++)
        {
            rig[i] = wheels_A[i + 1];
        }
        rig[5] = null;
        for (int i = 0; i < lef.Length; i++)
        {
            lef[i] = null;
        }
        lef[0] = wheels_A[0];
        for (int i = 0; i < mid.Length; i++)
        {
            mid[i] = null;
        }
        for (int i = 1; i < wheel.Length; i++)
        {
            wheel[i].position = rTransf[i - 1];
        }
        wheel[0].position = lTransf[0];
    }
    //
    public void SetActOff()
    {
        // Ends a reset: the move flag is cleared and the buttons go back to their idle colours,
        // with the reset button green.
        action = false;
        sprenBut_res.color = Color.green;
        sprenBut1.color = Color.white;
        sprenBut2.color = Color.white;
        sprenBut3.color = Color.white;
    }

    /// <summary>
    /// With res true again, FixedUpdate resumes normal arm moves instead of pulling both arms
    /// toward resL and resR.
    /// </summary>
    public void SetResOn()
    {
        res = true;
    }

    //
    public void Say()
    {
        // Refused drops and presses on an empty shaft call this; during the cooldown such presses
        // get only the eye flicker.
        if (!voice)
        {
            RoboVoice();
            tmrvoice = 7;
            voice = true;
        }
    }
    //
    void FixedUpdate()
    {
        //tmrvoice
        if (voice)
        {
            // The cooldown counts down only while voice is set, and reaching zero re-opens Say.
            if (tmrvoice <= 0)
            {
                voice = false;
            }
            else
            {
                tmrvoice -= Time.fixedDeltaTime;
            }
        }
        //
        if (Input.GetKeyDown(KeyCode.U))
        {
            // The U key forces the solved end state (fog off and the go trigger) without the
            // scrMain.SetState(3), translator flag or sorting-group change that Check performs.
            solved = true;
            psFog.Stop();
            animMain.SetTrigger("go");
        }
        //
        if (eyes)
        {
            // The eyes flicker with a random alpha from 0.5 to 1 on every step for tmrEyes
            // seconds, 1 after a refused press, and the renderer is then hidden.
            if (tmrEyes <= 0)
            {
                roboeyes.enabled = false;
                eyes = false;
            }
            else
            {
                tmrEyes -= Time.fixedDeltaTime;
                roboeyes.color = new Color(roboeyes.color.r, roboeyes.color.g, roboeyes.color.b, Random.Range(0.5f, 1));
            }
        }
        //
        if (tmrState > 0)
        {
            // Runs for 3 seconds after each accepted press; at 2 units per second, state goes from
            // 0 to 2 in one second.
            tmrState -= Time.fixedDeltaTime;
            state = Mathf.MoveTowards(state, stateTarget, 2 * Time.fixedDeltaTime);
            animMain.SetFloat("state", state);
        }
        //
        if (action)
        {
            // Once solved, the arms stop where they are even if action is still set.
            if (!solved)
            {
                // res false means a reset is running: both arms simply move toward resL and resR
                // at 75 units per second until SetResOn sets res again.
                if (res)
                {
                    // Pick-up chain: to the lift point above the shaft, down to the wheel, and
                    // back up with it. The arm then waits above the source shaft, holding the
                    // wheel, until the next press.
                    if (getup)
                    {
                        if (Vector3.Distance(targetPos, curIKBig.position) <= 0.05f)
                        {
                            if (!above)
                            {
                                // First arrival at the lift point: retarget to the wheel, draw the
                                // claws in front at order 30, and lower the move pitch to 0.9. The
                                // reset button turns red because GetUp(3) is refused while getup
                                // stays true.
                                if (!taken)
                                {
                                    sorCur.pitch = 0.9f;
                                    curIKBig.position = targetPos;
                                    targetPos = curScrWheel.transform.position;
                                    lapa1.sortingOrder = 30;
                                    lapa2.sortingOrder = 30;
                                    sprenBut_res.color = Color.red;
                                    above = true;
                                }
                                else
                                {
                                    // Back at the lift point with the wheel: action is cleared but
                                    // getup and taken stay true, so the next shaft press is
                                    // treated as a drop.
                                    sorCur.Stop();
                                    curIKBig.position = targetPos;

                                    action = false;
                                    sprenBut1.color = Color.white;
                                    sprenBut2.color = Color.white;
                                    sprenBut3.color = Color.white;
                                }
                            }
                            else
                            {
                                // At the wheel: it is parented to the arm tip so it follows every
                                // later movement, and the pitch drops to 0.7 for the way up.
                                sorCur.PlayOneShot(sndTake);
                                sorCur.pitch = 0.7f;
                                curIKBig.position = targetPos;
                                curScrWheel.gameObject.transform.parent = curIKBig;
                                targetPos = curUpPos.position;
                                taken = true;
                                above = false;
                            }
                        }
                        else
                        {
                            curIKBig.position = Vector3.MoveTowards(curIKBig.position, targetPos, 75 * Time.fixedDeltaTime);
                            // The elbow eases toward a point 10 units above the midpoint of the
                            // tip and the lift point, closing a 5*fixedDeltaTime share of the gap
                            // each step.
                            curIKSmall.position = Vector3.Lerp(curIKSmall.position, (curIKBig.position + (curUpPos.position)) / 2f + Vector3.up * 10, 5f * Time.fixedDeltaTime);
                        }
                    }
                    else
                    {
                        // Put-down chain: to the lift point above the destination, down to the
                        // slot, then to the arm's home point, leftManPos or rightManPos.
                        if (Vector3.Distance(targetPos, curIKBig.position) <= 0.05f)
                        {
                            if (!above)
                            {
                                // With !above, taken true means the arm has just reached the
                                // destination lift point carrying the wheel; taken false means it
                                // has come home after laying it.
                                if (taken)
                                {
                                    sorCur.pitch = 0.9f;
                                    curIKBig.position = targetPos;
                                    // curScrPosTarget was fixed by GetUp when the drop was
                                    // accepted.
                                    targetPos = curScrPosTarget;
                                    above = true;
                                }
                                else
                                {
                                    // Home again: the move is over, the buttons return to their
                                    // idle colours, and Check looks at the new layout.
                                    sorCur.Stop();
                                    curIKBig.position = targetPos;

                                    action = false;
                                    sprenBut1.color = Color.white;
                                    sprenBut2.color = Color.white;
                                    sprenBut3.color = Color.white;
                                    sprenBut_res.color = Color.green;
                                    Check();
                                }
                            }
                            else
                            {
                                // At the slot: the wheel goes back under wheelsParent and is
                                // recorded in the destination array only now, so no shaft array
                                // lists the wheel while it is carried.
                                sorCur.PlayOneShot(sndLay);
                                sorCur.pitch=0.7f;
                                curIKBig.position = targetPos;
                                curScrWheel.gameObject.transform.parent = wheelsParent;
                                lapa1.sortingOrder = -8;
                                lapa2.sortingOrder = -8;
                                //
                                curArray[curPosNum] = curScrWheel;
                                //
                                //голова возвращается
                                if (curIKBig == ikBig)
                                {
                                    // The home point follows the arm that did the move, not the
                                    // shaft, because the middle shaft alternates arms.
                                    targetPos = leftManPos.position;
                                }
                                else
                                {
                                    targetPos = rightManPos.position;
                                }
                                taken = false;
                                above = false;
                            }
                        }
                        else
                        {
                            curIKBig.position = Vector3.MoveTowards(curIKBig.position, targetPos, 75 * Time.fixedDeltaTime);
                            // On this leg the elbow is placed straight on its point instead of
                            // easing toward it.
                            curIKSmall.position = (curIKBig.position + (curUpPos.position)) / 2f + Vector3.up * 10;
                        }
                    }
                }
                else
                {
                    ikBig.position = Vector3.MoveTowards(ikBig.position, resL.position, 75 * Time.fixedDeltaTime);
                    ikBig2.position = Vector3.MoveTowards(ikBig2.position, resR.position, 75 * Time.fixedDeltaTime);
                }
            }
        }
    }
    //
    public void GetUp(int num)
    {
        // Takes a shaft button (0 left, 1 middle, 2 right) or the reset button (3), and is ignored
        // while a move runs or once solved. With no wheel held it lifts the top wheel of the
        // pressed shaft; with one held it tests and starts the drop there.
        if (!action)
        {
            if (!solved)
            {
                //send num
                stateTarget = num;
                tmrState = 3;
                switch (num)
                {
                    case 0:
                        if (!taken)
                        {
                           
                                bool shaftEmpty = true;
                                // Scans from slot 5 down, so the first filled slot is the top
                                // wheel; it leaves the array at once and the left arm with sor[5]
                                // carries it.
                                for (int i = 5; i > -1; i--)
                                {
                                    if (lef[i] != null)
                                    {
                                        sorCur = sor[5];
                                        sorCur.pitch = 1;
                                        sorCur.Play();

                                        curScrWheel = lef[i];
                                        curPosNum = i;
                                        curIKBig = ikBig;
                                        curIKSmall = ikSmall;
                                        curUpPos = lUpPos;
                                        targetPos = curUpPos.position;
                                        getup = true;
                                        action = true;
                                        above = false;
                                        lef[i] = null;
                                        sprenBut1.color = Color.red;
                                        sprenBut2.color = Color.red;
                                        sprenBut3.color = Color.red;
                                        shaftEmpty = false;
                                        break;
                                    }
                                    else
                                    {
                                        shaftEmpty = true;
                                    }
                                }
                                // An empty shaft gives only the eye flicker and a voice line.
                                if (shaftEmpty)
                                {
                                    roboeyes.enabled = true;
                                    tmrEyes = 1;
                                    eyes = true;
                                    Say();
                                }
                        }
                        else
                        {
                            // Drop test: the top wheel must have a larger _size than the carried
                            // one, and the new slot is just above it. Example: the top at lef[2]
                            // with _size 4 and a carried _size 2 gives curPosNum 3 and the target
                            // lTransf[3].
                            bool shaftEmpty = true;
                            for (int i = 5; i > -1; i--)
                            {
                                if (lef[i] != null)
                                {
                                    if (curScrWheel._size < lef[i]._size)
                                    {
                                        // sorCur still holds the sound of the arm that lifted the
                                        // wheel, and curIKBig is left unchanged, so the same arm
                                        // carries the wheel across.
                                        sorCur.Play();
                                        curUpPos = lUpPos;
                                        targetPos = curUpPos.position;
                                        curArray = lef;
                                        curPosNum = i + 1;
                                        curTransf = lTransf;
                                        curScrPosTarget = curTransf[curPosNum];
                                        getup = false;
                                        action = true;
                                        above = false;
                                        sprenBut1.color = Color.red;
                                        sprenBut2.color = Color.red;
                                        sprenBut3.color = Color.red;
                                    }
                                    else
                                    {
                                        // A carried wheel of equal or larger _size is refused; it
                                        // stays held and another shaft can be pressed.
                                        roboeyes.enabled = true;
                                        tmrEyes = 1;
                                        eyes = true;
                                        Say();
                                    }
                                    shaftEmpty = false;
                                    break;
                                }
                                else
                                {
                                    shaftEmpty = true;
                                }
                            }
                            // An empty shaft accepts any wheel at slot 0.
                            if (shaftEmpty)
                            {
                                sorCur.Play();
                                //
                                curTransf = lTransf;
                                curUpPos = lUpPos;
                                targetPos = curUpPos.position;
                                curArray = lef;
                                curPosNum = 0;
                                curScrPosTarget = curTransf[0];
                                getup = false;
                                action = true;
                                above = false;
                                sprenBut1.color = Color.red;
                                sprenBut2.color = Color.red;
                                sprenBut3.color = Color.red;
                            }
                        }

                        break;
                    case 1:
                        if (!taken)
                        {
                            //
                            bool shaftEmpty = true;
                            for (int i = 5; i > -1; i--)
                            {
                                if (mid[i] != null)
                                {
                                    curScrWheel = mid[i];
                                    curPosNum = i;
                                    // arms starts false, so the first pick-up from the middle
                                    // shaft uses the left arm, the next the right, and so on.
                                    if (arms)
                                    {
                                        curIKBig = ikBig2; sorCur = sor[6];sorCur.pitch = 1;sorCur.Play();
                                        curIKSmall = ikSmall2; arms = !arms;
                                    }
                                    else
                                    {
                                        curIKBig = ikBig; sorCur = sor[5]; sorCur.pitch = 1; sorCur.Play();
                                        curIKSmall = ikSmall; arms = !arms;
                                    }
                                    curUpPos = mUpPos;
                                    targetPos = curUpPos.position;
                                    getup = true;
                                    action = true;
                                    above = false;
                                    mid[i] = null;
                                    sprenBut1.color = Color.red;
                                    sprenBut2.color = Color.red;
                                    sprenBut3.color = Color.red;
                                    shaftEmpty = false;
                                    break;
                                }
                                else
                                {
                                    shaftEmpty = true;
                                }
                            }
                            if (shaftEmpty)
                            {
                                roboeyes.enabled = true;
                                tmrEyes = 1;
                                eyes = true;
                                Say();
                            }
                        }
                        else
                        {
                            bool shaftEmpty = true;
                            for (int i = 5; i > -1; i--)
                            {
                                if (mid[i] != null)
                                {
                                    if (curScrWheel._size < mid[i]._size)
                                    {
                                        sorCur.Play();
                                        curUpPos = mUpPos;
                                        targetPos = curUpPos.position;
                                        curArray = mid;
                                        curPosNum = i + 1;
                                        curTransf = mTransf;
                                        curScrPosTarget = curTransf[curPosNum];
                                        getup = false;
                                        action = true;
                                        above = false;
                                        sprenBut1.color = Color.red;
                                        sprenBut2.color = Color.red;
                                        sprenBut3.color = Color.red;
                                    }
                                    else
                                    {
                                        roboeyes.enabled = true;
                                        tmrEyes = 1;
                                        eyes = true;
                                        Say();
                                    }
                                    shaftEmpty = false;
                                    break;
                                }
                                else
                                {
                                    shaftEmpty = true;
                                }
                            }
                            if (shaftEmpty)
                            {
                                sorCur.Play();
                                curTransf = mTransf;
                                curUpPos = mUpPos;
                                targetPos = curUpPos.position;
                                curArray = mid;
                                curPosNum = 0;
                                curScrPosTarget = curTransf[0];
                                getup = false;
                                action = true;
                                above = false;
                                sprenBut1.color = Color.red;
                                sprenBut2.color = Color.red;
                                sprenBut3.color = Color.red;
                            }
                        }
                        break;
                    case 2:
                        if (!taken)
                        {
                            //
                            bool shaftEmpty = true;
                            for (int i = 5; i > -1; i--)
                            {
                                if (rig[i] != null)
                                {
                                    // Pick-ups from the right shaft always use the right arm and
                                    // sor[6].
                                    sorCur = sor[6];
                                    sorCur.pitch = 1;
                                    sorCur.Play();
                                    curScrWheel = rig[i];
                                    curPosNum = i;
                                    curIKBig = ikBig2;
                                    curIKSmall = ikSmall2;
                                    curUpPos = rUpPos;
                                    targetPos = curUpPos.position;
                                    getup = true;
                                    action = true;
                                    above = false;
                                    rig[i] = null;
                                    sprenBut1.color = Color.red;
                                    sprenBut2.color = Color.red;
                                    sprenBut3.color = Color.red;
                                    shaftEmpty = false;
                                    break;
                                }
                                else
                                {
                                    shaftEmpty = true;
                                }
                            }
                            if (shaftEmpty)
                            {
                                roboeyes.enabled = true;
                                tmrEyes = 1;
                                eyes = true;
                                Say();
                            }
                        }
                        else
                        {
                            bool shaftEmpty = true;
                            for (int i = 5; i > -1; i--)
                            {
                                if (rig[i] != null)
                                {
                                    if (curScrWheel._size < rig[i]._size)
                                    {
                                        sorCur.Play();
                                        curUpPos = rUpPos;
                                        targetPos = curUpPos.position;
                                        curArray = rig;
                                        curPosNum = i + 1;
                                        curTransf = rTransf;
                                        curScrPosTarget = curTransf[curPosNum];
                                        getup = false;
                                        action = true;
                                        above = false;
                                        sprenBut1.color = Color.red;
                                        sprenBut2.color = Color.red;
                                        sprenBut3.color = Color.red;
                                    }
                                    else
                                    {
                                        roboeyes.enabled = true;
                                        tmrEyes = 1;
                                        eyes = true;
                                        Say();
                                    }
                                    shaftEmpty = false;
                                    break;
                                }
                                else
                                {
                                    shaftEmpty = true;
                                }
                            }
                            if (shaftEmpty)
                            {
                                sorCur.Play();
                                curTransf = rTransf;
                                curUpPos = rUpPos;
                                targetPos = curUpPos.position;
                                curArray = rig;
                                curPosNum = 0;
                                curScrPosTarget = curTransf[0];
                                getup = false;
                                action = true;
                                above = false;
                                sprenBut1.color = Color.red;
                                sprenBut2.color = Color.red;
                                sprenBut3.color = Color.red;
                            }
                        }
                        break;
                    case 3:
                        // Reset is accepted only when no wheel is held (getup false) and no reset
                        // is pending (res true). FixedUpdate then pulls the arms to resL and resR
                        // while gores plays.
                        if (!getup)//under
                        {
                            if (res)
                            {
                                action = true;
                                sprenBut1.color = Color.red;
                                sprenBut2.color = Color.red;
                                sprenBut3.color = Color.red;
                                res = false;
                                animMain.SetTrigger("gores");
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

        }
    }
    //
    public void Check()
    {
        // A wheel is only ever laid one slot above a filled one or at slot 0, so a filled lef[5]
        // means all six slots of the left shaft are filled. Solving also stops the fog, fires go,
        // sets the main controller to state 3 and re-enables the sorting group.
        if (lef[5] != null)
        {
            solved = true;

            if (scrTranslator != null)
            {
                scrTranslator.notchangeHintSprite = true;
            }

            psFog.Stop();
            animMain.SetTrigger("go");
            scrMain.SetState(3);

            sg.enabled = true;
        }
    }
    //
    public void StartRotation()
    {
        // Starts the four rotation loops with one-shots on sor[0] and sor[2], sets every wheel and
        // shaft moving, and gives each rotator a random angleperrate from the int overload of
        // Random.Range.
        sor[0].Play();
        sor[0].PlayOneShot(snd[0]);
        sor[1].Play();
        sor[2].Play();
        sor[2].PlayOneShot(snd[1]);
        sor[3].Play();
        //
        foreach (BG_Hanoy_Wheel wh in wheels_A)
        {
            wh.moving = true;
        }
        foreach (ZavodVal shaft in vals)
        {
            shaft.moving = true;
        }
        foreach (RotatorSimple rotator in rots)
        {
            rotator.angleperrate = Random.Range(-10, -15);
        }
        //
    }
}
