/*
 * Moves a 2D body as a lift or a sliding door along one axis, driven by one of three inputs: a
 * ControlPult panel that steps it between floor coordinates, a Lever that sets its speed and
 * direction, or a SimpleButtonScript held down to push it away from its start end. Awake works out
 * the travel limits from arrFloors or from the starting position and parks the body at its start
 * end; OnEnable puts it back there on every activation. Each physics step, FixedUpdate chooses the
 * next floor, swaps the target if the panel reverses mid-run, then runs the panel, lever and
 * button handlers in that order. Every handler follows one pattern: while short of a limit or
 * target it makes the body Dynamic with a set velocity, and on reaching it snaps the position and
 * makes the body Kinematic again. The handlers share currentFloor and targetFloor, the moving and
 * direction flags, and two flags that start and stop the AudioSource once per run instead of on
 * every step.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiftScript : MonoBehaviour
{

    /// <summary>
    /// Together with verticalDoor this picks the axis. The lever and button handlers move a door
    /// horizontally only when horizonDoor is true and verticalDoor false, and vertically only the
    /// other way round. With both true or both false they move nothing and Awake leaves the
    /// position as it is. The panel handler moves vertically whatever these flags say.
    /// </summary>
    public bool horizonDoor = false;

    /// <summary>
    /// Chooses the start end. True parks the body at downLimit (or leftLimit) and starts
    /// currentFloor at downLimit; false uses upLimit (or rightLimit). It also decides which way the
    /// button and the spring-back return move the door.
    /// </summary>
    public bool openingToUp = true;
    public bool verticalDoor = true;
    /// <summary>
    /// When true, FixedUpdate calls ControlOfLeverMoveBack instead of ControlOfLever, so a
    /// non-fixed lever left at zero sends the door back to its start end after a pause.
    /// </summary>
    public bool moveToBack = false;
    /// <summary>
    /// Seconds the lever must rest at zero before the return starts. The countdown subtracts
    /// Time.fixedDeltaTime once per physics step, so 1 s at a 0.02 s step takes 50 steps.
    /// </summary>
    public float pauseMoveToBack = 1f;
    /// <summary>
    /// Speed of the return in units per second; unlike lever motion it is not scaled by the lever
    /// value.
    /// </summary>
    public float speedMoveBack = 2f;
    /// <summary>
    /// Reloaded with pauseMoveToBack on every step the lever is deflected, and counted down while
    /// it sits at zero.
    /// </summary>
    private float timerPauseMoveBack;
    /// <summary>
    /// Set on the step the countdown reaches zero and cleared as soon as the lever moves again;
    /// while it is true, the return motion runs on each step.
    /// </summary>
    private bool enableMoveBack;

    /// <summary>
    /// Both are looked up in Awake. Every handler drives motion through rb and snaps positions
    /// through t.
    /// </summary>
    [HideInInspector]
    public Rigidbody2D rb;
    [HideInInspector]
    public Transform t;

    /// <summary>
    /// When assigned, the panel takes over: Awake sets lever to null, so both lever handlers do
    /// nothing. ControlOfButton still runs if a button is also set.
    /// </summary>
    public ControlPult controlPult;

    public Lever lever;
    public SimpleButtonScript button;

    /// <summary>
    /// Floor coordinates. Awake takes downLimit from the first element and upLimit from the largest
    /// one. For a lever or button the same numbers also serve as the x limits of a horizontal door.
    /// FindTargetFloor steps to the adjacent index, so with the values in ascending order an up
    /// press goes to the next higher floor.
    /// </summary>
    public float[] arrFloors;

    /// <summary>
    /// Speeds in units per second. The panel and the button use them as they are; a lever
    /// multiplies them by its parameter.
    /// </summary>
    public float speedHorizon;
    public float speedVertical;

    /// <summary>
    /// Travel bounds filled in Awake. leftLimit and rightLimit are set only in the lever-or-button
    /// branch, which is skipped when a panel is assigned, so in that case they keep their default
    /// of 0.
    /// </summary>
    private float upLimit;
    private float downLimit;
    private float leftLimit;
    private float rightLimit;

    /// <summary>
    /// The floor the panel is heading for and the floor it last stopped at. Equal values mean the
    /// lift is parked, and only then does FixedUpdate ask FindTargetFloor for a new target.
    /// </summary>
    private float targetFloor;
    private float currentFloor;

    /// <summary>
    /// Read only by ControlOfPult, and only when no panel button is pressed and openingToUp is
    /// false. The lift then keeps rising toward targetFloor instead of being left alone.
    /// </summary>
    public bool isReturnStartPosition;
    /// <summary>
    /// Selects the rounding applied after SwitchTargetFloor swaps floors: four decimal places when
    /// true, three otherwise.
    /// </summary>
    public bool is10000accuracy;

    /// <summary>
    /// Optional. Every audio call first checks sor, so a lift without an AudioSource moves
    /// silently.
    /// </summary>
    AudioSource sor;
    public AudioClip snd1;
    public AudioClip snd2;
    public AudioClip sndWrong;

    /// <summary>
    /// Record which sound is running, so each handler calls Play once when motion starts and Stop
    /// once when it ends instead of restarting the clip on every physics step. The button handler
    /// never touches them.
    /// </summary>
    bool playSoundUp, playSoundDown;

    /// <summary>
    /// The start-end position recorded by Awake, which OnEnable writes back into t.position on each
    /// activation. If neither axis case matches in Awake, it keeps its Inspector value.
    /// </summary>
    public Vector2 startpos;

    /// <summary>
    /// True while a handler is driving the body; SwitchTargetFloor acts only while it is set.
    /// </summary>
    bool moving;
    /// <summary>
    /// Direction flags. Only the panel handler ever sets downMiving; the lever and button handlers
    /// set upMiving for both directions. SwitchTargetFloor reads the pair only when a panel is
    /// assigned.
    /// </summary>
    bool upMiving, downMiving;

    /// <summary>
    /// A fixed lever's reading, snapped by ControlOfLever to exactly 1 or -1.
    /// </summary>
    float leverParameter;

    void Awake()
    {
        // May come back null when the object has no AudioSource; the later checks on sor allow for
        // that.
        sor = gameObject.GetComponent<AudioSource>();

        rb = gameObject.GetComponent<Rigidbody2D>();
        t = gameObject.GetComponent<Transform>();

        // Clears any leftover motion before the body is made Kinematic, so it starts at rest.
        if (rb.bodyType != RigidbodyType2D.Kinematic)
            rb.velocity = Vector2.zero;
        rb.bodyType = RigidbodyType2D.Kinematic;

        // Расчёт границ
        if (controlPult)
        {
            // A panel overrides any lever assigned in the Inspector.
            lever = null;

            // With two or more floors the limits come from the array: for [0, 3, 6], downLimit is
            // 0 and upLimit is 6. downLimit is simply the first element, so it is the lowest floor
            // only when the array starts with its smallest value.
            if (arrFloors.Length > 1)
            {
                downLimit = arrFloors[0];
                upLimit = downLimit;

                foreach (float floor in arrFloors)
                {
                    if (upLimit < floor)
                        upLimit = floor;
                }

                // If all floors share one value, for example [2, 2], the range would be empty, so
                // upLimit becomes 12.
                if (upLimit == downLimit)
                    upLimit = upLimit + 10;
            }
            else
            {
                // With zero or one floor, the lift gets a 10-unit range above its current height.
                downLimit = t.position.y;
                upLimit = t.position.y + 10;
            }
        }
        else if (lever || button)
        {
            if (arrFloors.Length > 1)
            {
                downLimit = arrFloors[0];
                upLimit = downLimit;

                foreach (float floor in arrFloors)
                {
                    if (upLimit < floor)
                        upLimit = floor;
                }

                if (upLimit == downLimit)
                    upLimit = upLimit + 10;

                // A horizontal door reuses the same bounds as x coordinates: [2, 7] gives
                // leftLimit 2 and rightLimit 7.
                leftLimit = downLimit;
                rightLimit = upLimit;
            }
            else
            {
                // Without a usable floor list, the door gets 10 units of travel upward and to the
                // right of where it stands.
                downLimit = t.position.y;
                upLimit = t.position.y + 10;
                leftLimit = t.position.x;
                rightLimit = t.position.x + 10;
            }
        }

        // Расчёт уровней локации и позиций двери
        if (openingToUp)
        {
            // currentFloor and targetFloor start equal, so the first FixedUpdate treats the lift
            // as parked and waits for a panel press.
            currentFloor = downLimit;
            targetFloor = currentFloor;
        }
        else
        {
            currentFloor = upLimit;
            targetFloor = currentFloor;
        }

        // The body is moved to its start end along its axis, and that spot is stored in startpos
        // for OnEnable.
        if (verticalDoor && !horizonDoor)
        {
            if (openingToUp)
            {
                t.position = new Vector2(t.position.x, downLimit);
                startpos = t.position;
            }
            else
            {
                t.position = new Vector2(t.position.x, upLimit);
                startpos = t.position;
            }
        }
        else if (!verticalDoor && horizonDoor)
        {
            if (openingToUp)
            {
                t.position = new Vector2(leftLimit, t.position.y);
                startpos = t.position;
            }
            else
            {
                t.position = new Vector2(rightLimit, t.position.y);
                startpos = t.position;
            }
        }

        // The panel is reset and told which end the lift starts at, following openingToUp.
        if (controlPult)
        {
            controlPult.buttonReset();

            if (openingToUp)
                controlPult.haveDownLimited();
            else
                controlPult.haveUpLimited();
        }

        moving = false;
    }

    void OnEnable()
    {
        // Puts the lift back in its Awake state each time the object is enabled. Unity runs Awake
        // before the first OnEnable, so the limits and startpos already exist here. The sound
        // flags are cleared without calling Stop.
        playSoundUp = false;
        playSoundDown = false;

        // Same clearing as in Awake, so a body that was disabled while Dynamic starts at rest.
        if (rb.bodyType != RigidbodyType2D.Kinematic)
            rb.velocity = Vector2.zero;
        rb.bodyType = RigidbodyType2D.Kinematic;

        if (openingToUp)
        {
            currentFloor = downLimit;
            targetFloor = currentFloor;
        }
        else
        {
            currentFloor = upLimit;
            targetFloor = currentFloor;
        }

        // Teleports the body to the start end, wherever it was when it was disabled.
        t.position = startpos;

        if (controlPult)
        {
            controlPult.buttonReset();

            if (openingToUp)
                controlPult.haveDownLimited();
            else
                controlPult.haveUpLimited();
        }

        moving = false;
        // With the timer at 0 and enableMoveBack false, the spring-back stays idle until the lever
        // is first moved.
        timerPauseMoveBack = 0f;
        enableMoveBack = false;
    }

    void Start ()
    {
        
    }

    void FixedUpdate()
    {
        // A new floor is chosen only while parked; during a run targetFloor stays fixed, so the
        // handler has a stable goal.
        if (targetFloor == currentFloor)
            FindTargetFloor();

        // Runs before ControlOfPult, so a reversal takes effect in the same step as the press that
        // caused it.
        SwitchTargetFloor();

        ControlOfPult();

        // Only one lever mode runs per step. Both do nothing when lever is null, and
        // ControlOfLeverMoveBack also does nothing for a fixed lever.
        if(!moveToBack)
            ControlOfLever();
        else
            ControlOfLeverMoveBack();

        // Runs last, so when a button is assigned alongside another input, its body type, velocity
        // and snapped position win for this step.
        ControlOfButton();

        // A Kinematic body still moves by its velocity, so a parked body has it cleared here.
        if (rb.bodyType == RigidbodyType2D.Kinematic)
            rb.velocity = Vector2.zero;
    }

    // Переключение целевого уровня обратно, если в процессе движения встроенной кнопкой поменяли направление
    void SwitchTargetFloor()
    {
        // A reversal is seen as the panel's opposite button being pressed while the lift runs the
        // other way. Swapping makes the floor it just left the new target and the floor it was
        // heading for the new currentFloor, so ControlOfPult drives it back to where it came from.
        if (moving && controlPult)
        {
            if (controlPult.upPushed && downMiving)
            {
                // Swaps the two values without a temporary. With targetFloor 5 and currentFloor 2,
                // the sum gives 7, then currentFloor = 7 - 2 = 5 and targetFloor = 7 - 5 = 2.
                targetFloor = targetFloor + currentFloor;
                currentFloor = targetFloor - currentFloor;
                targetFloor = targetFloor - currentFloor;

                // The float additions can leave a small residue such as 2.0000002, and
                // FindTargetFloor compares floors by exact equality, so the result is rounded:
                // 2.0000002 * 1000 rounds to 2000, giving back 2.
                if (is10000accuracy)
                    targetFloor = Mathf.Round(targetFloor * 10000) / 10000;
                else
                    targetFloor = Mathf.Round(targetFloor * 1000) / 1000;
            }

            // The same swap for an upward run reversed by the down button.
            if (controlPult.downPushed && upMiving)
            {
                targetFloor = targetFloor + currentFloor;
                currentFloor = targetFloor - currentFloor;
                targetFloor = targetFloor - currentFloor;

                if (is10000accuracy)
                    targetFloor = Mathf.Round(targetFloor * 10000) / 10000;
                else
                    targetFloor = Mathf.Round(targetFloor * 1000) / 1000;
            }
        }
    }

    // Поиск целевого уровня
    void FindTargetFloor()
    {
        // Chooses the next floor by finding currentFloor in arrFloors by exact equality and taking
        // its neighbour. This matches because every stop copies targetFloor, itself taken from the
        // array or a limit, into currentFloor. If currentFloor is not in the array, no index
        // matches and targetFloor is left unchanged.
        if (controlPult)
        {
            // An up press at upLimit is ignored. Example: with arrFloors [0, 4, 8] and
            // currentFloor 4, targetFloor becomes 8.
            if (controlPult.upPushed && currentFloor != upLimit)
            {
                for (int i = 0; i < arrFloors.Length; i++)
                {
                    if (currentFloor == arrFloors[i])
                    {
                        targetFloor = arrFloors[i + 1];
                        break;
                    }
                }
            }

            // This block runs after the up block with the same currentFloor, so if both buttons
            // report pressed, the lower neighbour overwrites the upper one. Example: [0, 4, 8]
            // with currentFloor 4 gives 0.
            if (controlPult.downPushed && currentFloor != downLimit)
            {
                for (int i = 0; i < arrFloors.Length; i++)
                {
                    if (currentFloor == arrFloors[i])
                    {
                        targetFloor = arrFloors[i - 1];
                        return;
                    }
                }
            }
        }
    }

    // Движение лифта с пульта управления
    void ControlOfPult()
    {
        // Moves the lift toward targetFloor while a panel button is held. Each step checks the
        // outer limit first, then the target: short of both, the lift runs; at or past the target
        // it snaps there and resets the panel; at or past the limit it snaps to the limit and
        // reports it. Overshoot is at most one step of travel, since speed 2 at a 0.02 s step
        // covers 0.04 units before the next step snaps back.
        if (controlPult)
        {
            if (controlPult.upPushed)
            {
                // Because upLimit is checked first, a run whose target is the top floor ends in
                // the limit branch below, which also calls haveUpLimited.
                if (t.position.y < upLimit) // in up
                {
                    if (t.position.y < targetFloor)
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        // Called on every step of the run, telling the panel the lift has left its
                        // end stop.
                        controlPult.OutOfLimited();
                        // The body is Dynamic while it travels. It goes back to Kinematic on
                        // arrival, which freezes it at the snapped spot.
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedVertical);

                        // Upward runs play at pitch 1 and downward runs at 0.95, so the two
                        // directions sound slightly different.
                        if (sor && !playSoundUp)
                        {
                            playSoundUp = true;
                            playSoundDown = false;

                            sor.pitch = 1f;

                            sor.Play();
                        }
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        // Snapping removes the overshoot of the last step before currentFloor is
                        // updated, so the next FindTargetFloor matches this floor exactly.
                        t.position = new Vector2(t.position.x, targetFloor);
                        // currentFloor now equals targetFloor, which FixedUpdate reads as parked,
                        // so the next held button chooses a new floor.
                        currentFloor = targetFloor;
                        controlPult.buttonReset();

                        if (sor && playSoundUp)
                        {
                            playSoundUp = false;
                            playSoundDown = false;

                            sor.Stop();
                        }

                        Debug.Log("Get the Floor Up");
                    }
                }
                else
                {
                    upMiving = false;
                    downMiving = false;
                    moving = false;

                    rb.bodyType = RigidbodyType2D.Kinematic;
                    // At the top bound the position goes to upLimit itself, while currentFloor
                    // takes targetFloor; when the target is the top floor these are the same
                    // value. haveUpLimited is called only on this path.
                    t.position = new Vector2(t.position.x, upLimit);
                    currentFloor = targetFloor;
                    controlPult.buttonReset();
                    controlPult.haveUpLimited();

                    if (sor && playSoundUp)
                    {
                        playSoundUp = false;
                        playSoundDown = false;

                        sor.Stop();
                    }
                }
            }
            else
            {
                if (controlPult.downPushed)
                {
                    if (t.position.y > downLimit) // in down
                    {
                        if (t.position.y > targetFloor)
                        {
                            upMiving = false;
                            downMiving = true;
                            moving = true;

                            controlPult.OutOfLimited();
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            // Same run as upward, mirrored: negative speedVertical, and the limit
                            // is checked against downLimit.
                            rb.velocity = new Vector2(0, -speedVertical);

                            if (sor && !playSoundDown)
                            {


                                playSoundUp = false;
                                playSoundDown = true;

                                // The down sound uses pitch 0.95.
                                sor.pitch = 0.95f;

                                sor.Play();
                            }
                        }
                        else
                        {
                            upMiving = false;
                            downMiving = false;
                            moving = false;

                            rb.bodyType = RigidbodyType2D.Kinematic;
                            t.position = new Vector2(t.position.x, targetFloor);
                            currentFloor = targetFloor;
                            controlPult.buttonReset();

                            if (sor && playSoundDown)
                            {
                                playSoundUp = false;
                                playSoundDown = false;

                                sor.Stop();
                            }

                            Debug.Log("Get the Floor Down");
                        }
                    }
                    else
                    {
                        // The mirror of the top-limit branch. The Debug.Log lines print both
                        // floors at this stop.
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(t.position.x, downLimit);
                        currentFloor = targetFloor;
                        controlPult.buttonReset();
                        controlPult.haveDownLimited();

                        Debug.Log("--====--");
                        Debug.Log("Get the Floor Down LIMIT");
                        Debug.Log("currentFloor = " + currentFloor);
                        Debug.Log("targetFloor = " + targetFloor);
                        Debug.Log("--====--");

                        if (sor && playSoundDown)
                        {
                            playSoundUp = false;
                            playSoundDown = false;

                            sor.Stop();
                        }
                    }
                }
                else
                {
                    // Neither button is pressed. A lift that starts at the top and has
                    // isReturnStartPosition set keeps rising toward targetFloor, without sound; in
                    // every other case this handler changes nothing.
                    if (!controlPult.upPushed && !controlPult.downPushed)
                    {
                        if (!openingToUp) // возвращение дверей в исходное положение
                        {
                            if (isReturnStartPosition)
                            {
                                if (t.position.y < upLimit) // in up
                                {
                                    // While parked, targetFloor equals currentFloor, so this moves
                                    // the lift only when it sits below targetFloor, for instance
                                    // when the buttons are released partway up a run; otherwise it
                                    // snaps to targetFloor on each step.
                                    if (t.position.y < targetFloor)
                                    {
                                        upMiving = true;
                                        downMiving = false;
                                        moving = true;

                                        // Unlike the pressed branches, this return plays no sound.
                                        controlPult.OutOfLimited();
                                        rb.bodyType = RigidbodyType2D.Dynamic;
                                        rb.velocity = new Vector2(0, speedVertical);
                                    }
                                    else
                                    {
                                        upMiving = false;
                                        downMiving = false;
                                        moving = false;

                                        rb.bodyType = RigidbodyType2D.Kinematic;
                                        t.position = new Vector2(t.position.x, targetFloor);
                                        currentFloor = targetFloor;
                                        controlPult.buttonReset();

                                        Debug.Log("Get the Floor Up");
                                    }
                                }
                                else
                                {
                                    upMiving = false;
                                    downMiving = false;
                                    moving = false;

                                    rb.bodyType = RigidbodyType2D.Kinematic;
                                    t.position = new Vector2(t.position.x, upLimit);
                                    currentFloor = targetFloor;
                                    controlPult.buttonReset();
                                    controlPult.haveUpLimited();

                                    Debug.Log("--====--");
                                    Debug.Log("Get the Floor Up LIMIT");
                                    Debug.Log("currentFloor = " + currentFloor);
                                    Debug.Log("targetFloor = " + targetFloor);
                                    Debug.Log("--====--");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // Возврат дверей в исходное положение
    void ControlOfLeverMoveBack()
    {
        // Proportional lever with spring-back, handled only when isFixLever is false. Any
        // deflection moves the door at its speed times the lever value and reloads the pause
        // timer. At exactly zero the door stops, waits out pauseMoveToBack, then travels at
        // speedMoveBack back to its start end and stays pinned there.
        if (lever && !lever.isFixLever)
        {
            if (lever.leverParameter > 0)
            {
                enableMoveBack = false;
                // Any deflection cancels a running return and restarts the full pause.
                timerPauseMoveBack = pauseMoveToBack;

                if (sor)
                {
                    // Pitch follows the deflection but is clamped to 0.9–1 when moving up: 0.5
                    // gives 0.9, and 0.97 stays 0.97.
                    sor.pitch = Mathf.Abs(lever.leverParameter);
                    if (sor.pitch < 0.9f)
                        sor.pitch = 0.9f;
                    if (sor.pitch > 1f)
                        sor.pitch = 1f;
                }

                // Вертикальная дверь
                if (verticalDoor && !horizonDoor)
                {
                    // At upLimit the door is snapped there and stopped, so holding the lever
                    // further keeps it pinned.
                    if (t.position.y < upLimit) // in up
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        // Speed scales with the lever: speedVertical 4 and a lever value of 0.5
                        // give 2 units per second.
                        rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);

                        if (sor && !playSoundUp)
                        {
                            playSoundUp = true;
                            playSoundDown = false;

                            sor.Play();
                        }
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(t.position.x, upLimit);

                        if (sor && playSoundUp)
                        {
                            playSoundUp = false;
                            playSoundDown = false;

                            sor.Stop();
                        }
                    }
                }

                // Горизонтальная дверь
                if (!verticalDoor && horizonDoor)
                {
                    // A horizontal door uses a positive deflection to move right toward
                    // rightLimit.
                    if (t.position.x < rightLimit) // in right
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);

                        if (sor && !playSoundUp)
                        {
                            playSoundUp = true;
                            playSoundDown = false;

                            sor.Play();
                        }
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(rightLimit, t.position.y);

                        if (sor && playSoundUp)
                        {
                            playSoundUp = false;
                            playSoundDown = false;

                            sor.Stop();
                        }
                    }
                }
            }
            else
            {
                // Negative deflection: the same handling toward downLimit or leftLimit.
                if (lever.leverParameter < 0)
                {
                    enableMoveBack = false;
                    timerPauseMoveBack = pauseMoveToBack;

                    if (sor)
                    {
                        // For negative values the clamp range is 0.9–0.95, so -0.97 gives 0.95.
                        sor.pitch = Mathf.Abs(lever.leverParameter);
                        if (sor.pitch < 0.9f)
                            sor.pitch = 0.9f;
                        if (sor.pitch > 0.95f)
                            sor.pitch = 0.95f;
                    }

                    // Вертикальная дверь
                    if (verticalDoor && !horizonDoor)
                    {
                        if (t.position.y > downLimit) // in down
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;

                            rb.bodyType = RigidbodyType2D.Dynamic;
                            // The lever value is negative here, so the product moves the body
                            // down.
                            rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);

                            if (sor && !playSoundDown)
                            {
                                playSoundUp = false;
                                playSoundDown = true;

                                sor.Play();
                            }

                        }
                        else
                        {
                            upMiving = false;
                            downMiving = false;
                            moving = false;

                            rb.bodyType = RigidbodyType2D.Kinematic;
                            t.position = new Vector2(t.position.x, downLimit);

                            if (sor && playSoundDown)
                            {
                                playSoundUp = false;
                                playSoundDown = false;

                                sor.Stop();
                            }
                        }
                    }

                    // Горизонтальная дверь
                    if (!verticalDoor && horizonDoor)
                    {
                        if (t.position.x > leftLimit) // in left
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;

                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);


                            if (sor && !playSoundDown)
                            {
                                playSoundUp = false;
                                playSoundDown = true;

                                sor.Play();
                            }
                        }
                        else
                        {
                            upMiving = false;
                            downMiving = false;
                            moving = false;

                            rb.bodyType = RigidbodyType2D.Kinematic;
                            t.position = new Vector2(leftLimit, t.position.y);

                            if (sor && playSoundDown)
                            {
                                playSoundUp = false;
                                playSoundDown = false;

                                sor.Stop();
                            }
                        }
                    }
                }
                else // 0
                {

                    // Lever at zero. The countdown runs only while the timer is positive, and
                    // during it the body is stopped and any sound ended; on the step the timer
                    // reaches zero or below, the return is armed.
                    if(timerPauseMoveBack > 0)
                    {
                        timerPauseMoveBack -= Time.fixedDeltaTime;
                        if (timerPauseMoveBack <= 0)
                            enableMoveBack = true;

                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        // The body is made Kinematic but not snapped, so it stops where the lever
                        // was released, and FixedUpdate then clears its velocity.
                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor && (playSoundUp || playSoundDown))
                        {
                            playSoundUp = false;
                            playSoundDown = false;

                            sor.Stop();
                        }
                    }

                    // Once armed, the return stays active on every zero step until a deflection
                    // clears it.
                    if (enableMoveBack)
                    {
                        // Горизонтальная дверь
                        if (horizonDoor && !verticalDoor)
                        {
                            // openingToUp makes the left end the start end of a horizontal door,
                            // so it returns left; otherwise it returns right.
                            if (openingToUp) // Остановка влево
                            {
                                if (t.position.x > leftLimit) // in left
                                {
                                    upMiving = true;
                                    downMiving = false;
                                    moving = true;

                                    rb.bodyType = RigidbodyType2D.Dynamic;
                                    // The return speed is speedMoveBack, however far the lever was
                                    // pushed before.
                                    rb.velocity = new Vector2(-speedMoveBack, 0);


                                    if (sor && !playSoundDown)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = true;

                                        sor.Play();
                                    }
                                }
                                else
                                {
                                    upMiving = false;
                                    downMiving = false;
                                    moving = false;

                                    rb.bodyType = RigidbodyType2D.Kinematic;
                                    t.position = new Vector2(leftLimit, t.position.y);

                                    if (sor && playSoundDown)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = false;

                                        sor.Stop();
                                    }
                                }
                            }
                            else // закрываем вправо
                            {
                                if (t.position.x < rightLimit) // in right
                                {
                                    upMiving = true;
                                    downMiving = false;
                                    moving = true;

                                    rb.bodyType = RigidbodyType2D.Dynamic;
                                    rb.velocity = new Vector2(speedMoveBack, 0);

                                    if (sor && !playSoundUp)
                                    {
                                        playSoundUp = true;
                                        playSoundDown = false;

                                        sor.Play();
                                    }
                                }
                                else
                                {
                                    upMiving = false;
                                    downMiving = false;
                                    moving = false;

                                    rb.bodyType = RigidbodyType2D.Kinematic;
                                    t.position = new Vector2(rightLimit, t.position.y);

                                    if (sor && playSoundUp)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = false;

                                        sor.Stop();
                                    }
                                }
                            }
                        }

                        // Вертикальная дверь
                        if (!horizonDoor && verticalDoor)
                        {
                            // Same for a vertical door: it returns down when openingToUp is true
                            // and up otherwise.
                            if (openingToUp) // Остановка вниз
                            {
                                if (t.position.y > downLimit) // in down
                                {
                                    upMiving = true;
                                    downMiving = false;
                                    moving = true;

                                    rb.bodyType = RigidbodyType2D.Dynamic;
                                    rb.velocity = new Vector2(0, -speedMoveBack);

                                    if (sor && !playSoundDown)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = true;

                                        sor.Play();
                                    }

                                }
                                else
                                {
                                    upMiving = false;
                                    downMiving = false;
                                    moving = false;

                                    rb.bodyType = RigidbodyType2D.Kinematic;
                                    t.position = new Vector2(t.position.x, downLimit);

                                    if (sor && playSoundDown)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = false;

                                        sor.Stop();
                                    }
                                }
                            }
                            else // Закрываем вверх
                            {
                                // Closing upward mirrors the downward return, ending snapped at
                                // upLimit.
                                if (t.position.y < upLimit) // in up
                                {
                                    upMiving = true;
                                    downMiving = false;
                                    moving = true;

                                    rb.bodyType = RigidbodyType2D.Dynamic;
                                    rb.velocity = new Vector2(0, speedMoveBack);

                                    if (sor && !playSoundUp)
                                    {
                                        playSoundUp = true;
                                        playSoundDown = false;

                                        sor.Play();
                                    }
                                }
                                else
                                {
                                    upMiving = false;
                                    downMiving = false;
                                    moving = false;

                                    rb.bodyType = RigidbodyType2D.Kinematic;
                                    t.position = new Vector2(t.position.x, upLimit);

                                    if (sor && playSoundUp)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = false;

                                        sor.Stop();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // Движение лифта с рычага
    void ControlOfLever()
    {
        if (lever)
        {
            // A fixed lever drives the door at full speed in one of two directions.
            if (lever.isFixLever)
            {
                leverParameter = lever.leverParameter;

                // Values other than exactly 1 or -1 are turned into a direction: 0.3 becomes 1,
                // -0.2 becomes -1, and 0 becomes 1, so a fixed lever at zero drives up or right.
                if (lever.leverParameter != 1 && lever.leverParameter != -1)
                {
                    if (lever.leverParameter >= 0)
                        leverParameter = 1;
                    else
                        leverParameter = -1;
                }                

                // Up or right at speedVertical or speedHorizon until the limit is reached, then
                // snapped there.
                if (leverParameter == 1)
                {
                    // Вертикальная дверь
                    if (verticalDoor && !horizonDoor)
                    {
                        if (t.position.y < upLimit) // in up
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;

                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, speedVertical * leverParameter);

                            if (sor && !playSoundUp)
                            {
                                playSoundUp = true;
                                playSoundDown = false;

                                sor.pitch = 1f;

                                sor.Play();
                            }
                        }
                        else
                        {
                            upMiving = false;
                            downMiving = false;
                            moving = false;

                            rb.bodyType = RigidbodyType2D.Kinematic;
                            // At the limit the body is placed exactly on upLimit, so a lever held
                            // up keeps it pinned there on each step.
                            t.position = new Vector2(t.position.x, upLimit);

                            if (sor && playSoundUp)
                            {
                                playSoundUp = false;
                                playSoundDown = false;

                                sor.Stop();
                            }
                        }
                    }
                    else // Горизонтальная дверь
                    {
                        if (!verticalDoor && horizonDoor)
                        {
                            if (t.position.x < rightLimit) // in up
                            {
                                upMiving = true;
                                downMiving = false;
                                moving = true;

                                rb.bodyType = RigidbodyType2D.Dynamic;
                                rb.velocity = new Vector2(speedHorizon * leverParameter, 0);

                                if (sor && !playSoundUp)
                                {
                                    playSoundUp = true;
                                    playSoundDown = false;

                                    sor.pitch = 1f;

                                    sor.Play();
                                }
                            }
                            else
                            {
                                upMiving = false;
                                downMiving = false;
                                moving = false;

                                rb.bodyType = RigidbodyType2D.Kinematic;
                                t.position = new Vector2(rightLimit, t.position.y);

                                if (sor && playSoundUp)
                                {
                                    playSoundUp = false;
                                    playSoundDown = false;

                                    sor.Stop();
                                }
                            }
                        }
                    }
                }

                // Down or left. The speed product is negative because leverParameter is -1.
                if (leverParameter == -1)
                {
                    // Вертикальная дверь
                    if (verticalDoor && !horizonDoor)
                    {
                        if (t.position.y > downLimit) // in down
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;

                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, speedVertical * leverParameter);

                            if (sor && !playSoundDown)
                            {
                                playSoundUp = false;
                                playSoundDown = true;

                                sor.pitch = 0.95f;

                                sor.Play();
                            }

                        }
                        else
                        {
                            upMiving = false;
                            downMiving = false;
                            moving = false;

                            rb.bodyType = RigidbodyType2D.Kinematic;
                            t.position = new Vector2(t.position.x, downLimit);

                            if (sor && playSoundDown)
                            {
                                playSoundUp = false;
                                playSoundDown = false;

                                sor.Stop();
                            }
                        }
                    }
                    else // Горизонтальная дверь
                    {
                        if (!verticalDoor && horizonDoor)
                        {
                            if (t.position.x > leftLimit) // in down
                            {
                                upMiving = true;
                                downMiving = false;
                                moving = true;

                                rb.bodyType = RigidbodyType2D.Dynamic;
                                rb.velocity = new Vector2(speedHorizon * leverParameter, 0);

                                if (sor && !playSoundDown)
                                {
                                    playSoundUp = false;
                                    playSoundDown = true;

                                    sor.pitch = 0.95f;

                                    sor.Play();
                                }
                            }
                            else
                            {
                                upMiving = false;
                                downMiving = false;
                                moving = false;

                                rb.bodyType = RigidbodyType2D.Kinematic;
                                t.position = new Vector2(leftLimit, t.position.y);

                                if (sor && playSoundDown)
                                {
                                    playSoundUp = false;
                                    playSoundDown = false;

                                    sor.Stop();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Non-fixed lever without spring-back: the door moves in proportion to the lever
                // value and stops where it is at zero.
                if (lever.leverParameter > 0)
                {
                    if (sor)
                    {
                        // Same pitch clamp as the spring-back mode: 0.9–1 for positive values.
                        sor.pitch = Mathf.Abs(lever.leverParameter);
                        if (sor.pitch < 0.9f)
                            sor.pitch = 0.9f;
                        if (sor.pitch > 1f)
                            sor.pitch = 1f;
                    }

                    // Вертикальная дверь
                    if (verticalDoor && !horizonDoor)
                    {
                        if (t.position.y < upLimit) // in up
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;

                            rb.bodyType = RigidbodyType2D.Dynamic;
                            // A lever value of 0.25 with speedVertical 4 gives 1 unit per second
                            // upward.
                            rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);

                            if (sor && !playSoundUp)
                            {
                                playSoundUp = true;
                                playSoundDown = false;

                                sor.Play();
                            }
                        }
                        else
                        {
                            upMiving = false;
                            downMiving = false;
                            moving = false;

                            rb.bodyType = RigidbodyType2D.Kinematic;
                            t.position = new Vector2(t.position.x, upLimit);

                            if (sor && playSoundUp)
                            {
                                playSoundUp = false;
                                playSoundDown = false;

                                sor.Stop();
                            }
                        }
                    }
                    else // Горизонтальная дверь
                    {
                        if (!verticalDoor && horizonDoor)
                        {
                            if (t.position.x < rightLimit) // in up
                            {
                                upMiving = true;
                                downMiving = false;
                                moving = true;

                                rb.bodyType = RigidbodyType2D.Dynamic;
                                rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);

                                if (sor && !playSoundUp)
                                {
                                    playSoundUp = true;
                                    playSoundDown = false;

                                    sor.Play();
                                }
                            }
                            else
                            {
                                upMiving = false;
                                downMiving = false;
                                moving = false;

                                rb.bodyType = RigidbodyType2D.Kinematic;
                                t.position = new Vector2(rightLimit, t.position.y);

                                if (sor && playSoundUp)
                                {
                                    playSoundUp = false;
                                    playSoundDown = false;

                                    sor.Stop();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Negative values move down or left, with pitch clamped to 0.9–0.95.
                    if (lever.leverParameter < 0)
                    {
                        if (sor)
                        {
                            sor.pitch = Mathf.Abs(lever.leverParameter);
                            if (sor.pitch < 0.9f)
                                sor.pitch = 0.9f;
                            if (sor.pitch > 0.95f)
                                sor.pitch = 0.95f;
                        }

                        // Вертикальная дверь
                        if (verticalDoor && !horizonDoor)
                        {
                            if (t.position.y > downLimit) // in down
                            {
                                upMiving = true;
                                downMiving = false;
                                moving = true;

                                rb.bodyType = RigidbodyType2D.Dynamic;
                                rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);

                                if (sor && !playSoundDown)
                                {
                                    playSoundUp = false;
                                    playSoundDown = true;

                                    sor.Play();
                                }

                            }
                            else
                            {
                                upMiving = false;
                                downMiving = false;
                                moving = false;

                                rb.bodyType = RigidbodyType2D.Kinematic;
                                t.position = new Vector2(t.position.x, downLimit);

                                if (sor && playSoundDown)
                                {
                                    playSoundUp = false;
                                    playSoundDown = false;

                                    sor.Stop();
                                }
                            }
                        }
                        else // Горизонтальная дверь
                        {
                            if (!verticalDoor && horizonDoor)
                            {
                                if (t.position.x > leftLimit) // in down
                                {
                                    upMiving = true;
                                    downMiving = false;
                                    moving = true;

                                    rb.bodyType = RigidbodyType2D.Dynamic;
                                    rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);

                                    if (sor && !playSoundDown)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = true;

                                        sor.Play();
                                    }
                                }
                                else
                                {
                                    upMiving = false;
                                    downMiving = false;
                                    moving = false;

                                    rb.bodyType = RigidbodyType2D.Kinematic;
                                    t.position = new Vector2(leftLimit, t.position.y);

                                    if (sor && playSoundDown)
                                    {
                                        playSoundUp = false;
                                        playSoundDown = false;

                                        sor.Stop();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // At zero the door stops where it is, without being snapped to a limit,
                        // and whichever sound was running is stopped.
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor && playSoundUp)
                        {
                            playSoundUp = false;
                            playSoundDown = false;

                            sor.Stop();
                        }

                        // Reached only when the down sound was running, since the block above
                        // clears both flags.
                        if (sor && playSoundDown)
                        {
                            playSoundUp = false;
                            playSoundDown = false;

                            sor.Stop();
                        }
                    }
                }
            }
        }
    }

    void ControlOfButton()
    {
        // Button input, with no sound. Holding the button drives the door away from its start end
        // and releasing it drives it back, each at the full axis speed. On each step exactly one
        // of the four pressed/openingToUp cases runs. At a limit the body is snapped and made
        // Kinematic, so a released button keeps the door pinned at its start end.
        if (button)
        {
            // Кнопка нажата - нужно двигать дверь вперёд
            if (button.isPushed && openingToUp)
            {
                // Start end at the bottom or left, button pressed: move up or right until upLimit
                // or rightLimit.
                if (verticalDoor && !horizonDoor)
                {
                    if (t.position.y < upLimit) // in up
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedVertical);
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(t.position.x, upLimit);
                    }
                }
                else if (!verticalDoor && horizonDoor)
                {
                    if (t.position.x < rightLimit) // in up
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(speedHorizon, 0);
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(rightLimit, t.position.y);
                    }
                }
            }

            // Кнопка отпущена - нужно двигать дверь обратно
            if (!button.isPushed && openingToUp)
            {
                // Start end at the bottom or left, button released: move back down or left to
                // downLimit or leftLimit.
                if (verticalDoor && !horizonDoor)
                {
                    if (t.position.y > downLimit) // in down
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, -speedVertical);

                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(t.position.x, downLimit);
                    }
                }
                else if (!verticalDoor && horizonDoor)
                {
                    if (t.position.x > leftLimit) // in down
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(-speedHorizon, 0);
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(leftLimit, t.position.y);
                    }
                }
            }

            // Кнопка нажата - нужно двигать дверь вперёд
            if (button.isPushed && openingToUp == false)
            {
                // Start end at the top or right, button pressed: move down or left toward
                // downLimit or leftLimit.
                if (verticalDoor && !horizonDoor)
                {
                    if (t.position.y > downLimit) // in down
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, -speedVertical);
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(t.position.x, downLimit);
                    }
                }
                else if (!verticalDoor && horizonDoor)
                {
                    if (t.position.x > leftLimit) // in down
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(-speedHorizon, 0);
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(leftLimit, t.position.y);
                    }
                }
            }
            else if (button.isPushed == false && openingToUp == false)
            {
                // Start end at the top or right, button released: move back up or right to upLimit
                // or rightLimit.
                if (verticalDoor && !horizonDoor)
                {
                    if (t.position.y < upLimit) // in up
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedVertical);

                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(t.position.x, upLimit);
                    }
                }
                else if (!verticalDoor && horizonDoor)
                {
                    if (t.position.x < rightLimit) // in up
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(speedHorizon, 0);
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(rightLimit, t.position.y);
                    }
                }
            }
        }
    }

}
