/*
 * Drives a 2D lift platform in Unity from one of three controls: a control panel (controlPult), a
 * lever or a button. Awake derives movement limits from arrFloors or the platform's start
 * position, snaps the platform to its start end and captures the door positions, and OnEnable
 * restores that start state whenever the object is enabled again. Each physics step, FixedUpdate
 * lets every assigned control set the Rigidbody2D velocity: the body is made Dynamic while moving,
 * and Kinematic and snapped to the exact floor or limit when it stops. Under the button control a
 * press first closes the open doors, then waits, speeds up, slows near the end limit and opens the
 * doors set for the arrival end. UpdateDoors slides both doors in 0.5-unit steps between their
 * default local height and 14 units above it, and the isPlay flags keep each sound from repeating.
 */
using UnityEngine;

// ElevatorScript
public class ElevatorScript : MonoBehaviour {

    /// <summary>
    /// Together with verticalDoor this picks the axis. The lever and button controls move the
    /// platform only when exactly one of the two is true: vertically for verticalDoor &amp;&amp;
    /// !horizonDoor, horizontally for the reverse. With both or neither set, they do not move it.
    /// </summary>
    public bool horizonDoor;
    public bool isOneWayMove;
    /// <summary>
    /// Fetched in Awake. It is switched to Dynamic with an explicit velocity while the platform
    /// travels and back to Kinematic when it parks, so a Rigidbody2D must be on the same object.
    /// </summary>
    [HideInInspector]
    // Rigidbody2D
    public Rigidbody2D rb;
    /// <summary>
    /// Fetched in Awake and used for every position read and snap, in world space.
    /// </summary>
    [HideInInspector]
    // Transform of this scriptable
    public Transform t;
    // This is an Up vertical door starts the first tap or the Down vertical door starts after use
    public bool openingToUp = true;  
    /// <summary>
    /// Read together with horizonDoor. openingToUp, just above, picks the start end: true starts at
    /// downLimit or leftLimit, false at upLimit or rightLimit. It also sets the button-control
    /// travel direction and which door flags apply at start and on arrival.
    /// </summary>
    public bool verticalDoor = true; // This is a Vertical door
    /// <summary>
    /// When assigned, Awake clears lever, so the panel takes precedence over a lever, and only the
    /// panel uses FindTargetFloor and SwitchTargetFloor.
    /// </summary>
    public ControlPult controlPult;
    public Lever lever;
    public SimpleButtonScript button;
    /// <summary>
    /// Awake takes arrFloors[0] as downLimit and the largest entry as upLimit. FindTargetFloor
    /// steps to the neighbouring index, so panel stepping relies on the entries being in rising
    /// order and on currentFloor matching an entry exactly.
    /// </summary>
    public float[] arrFloors;        // Array Floors
    /// <summary>
    /// Used by the lever at full or scaled strength; the button control moves vertically only.
    /// </summary>
    public float speedHorizon;       // Horizon Speed Horizontal
    /// <summary>
    /// The lever and panel use this as the travel speed, and the button control uses it as the top
    /// speed for its ramp in vVelocity.
    /// </summary>
    public float speedVertical;      // Speed Vertical
    /// <summary>
    /// Speed magnitude for the button control: it ramps up by 0.1 and down by 0.4 per physics step,
    /// and the travel direction supplies the sign.
    /// </summary>
    private float vVelocity;         // vertical velocity
    private float hVelocity;         // horizontal velocity
    /// <summary>
    /// The limits are set once in Awake. If no panel, lever or button is assigned they stay at 0.
    /// </summary>
    private float upLimit;           // Made when move to Up
    private float downLimit;         // Made when move to Down
    /// <summary>
    /// When arrFloors has two or more entries, these take the same numbers as downLimit and upLimit
    /// but are used as x coordinates.
    /// </summary>
    private float leftLimit;         // Made when move to Left
    private float rightLimit;        // Made when move to Right
    /// <summary>
    /// When targetFloor equals currentFloor the lift counts as settled, and FixedUpdate looks for a
    /// new target.
    /// </summary>
    private float targetFloor;       // Target Floor to stop
    private float currentFloor;      // This is a Current Floor now
    // Door of elevator
    public Transform tLeftDoor;      // Left Door
    /// <summary>
    /// Both door transforms are moved in local space, so they travel with the platform. Awake reads
    /// both without a null check, so they must be assigned.
    /// </summary>
    public Transform tRightDoor;     // Right Door
    /// <summary>
    /// Doors with their flag set for the start end are raised open in Awake and OnEnable. On
    /// arrival, the button control opens the doors flagged for the other end.
    /// </summary>
    public bool openLeftDoorAtBottom;
    public bool openRightDoorAtBottom;
    public bool openLeftDoorAtTopFloor;
    public bool openRightDoorAtTopFloor;
    /// <summary>
    /// This flag and isClosedLeftDoor tell the first button press which doors must close before
    /// moving. A door lifted open at start is marked not closed.
    /// </summary>
    private bool isClosedRightDoor = true;
    private bool isOpenedLeftDoor = true;
    private bool isOpenedRightDoor = true;
    /// <summary>
    /// Captured in Awake before any door is lifted, so these are the closed heights. Open is this y
    /// plus 14.
    /// </summary>
    private Vector2 defPositionLeftDoor;    // Default local position of Left Door
    private Vector2 defPositionRightDoor;   // Default local position of Right Door
    // Control of a up/down for control when player push down
    [HideInInspector]
    public bool isReturnStartPosition;
    // Sounds
    private AudioSource sor;
    /// <summary>
    /// Each clip is played only if both it and the AudioSource (sor) exist, so leaving either unset
    /// just silences that sound. sndMove is only tested for presence: the loop itself is whatever
    /// clip sor.Play() plays.
    /// </summary>
    public AudioClip sndStart;       // One cycle on start
    public AudioClip sndStop;        // Stop
    public AudioClip sndMove;        // Sound during of move
    public AudioClip sndOpenDoor;    // OpenDoor
    public AudioClip sndCloseDoor;   // CloseDoor
    // Logic play
    private bool isPlayingLoop;
    /// <summary>
    /// Each isPlay flag lets its sound play once per cycle. OnEnable clears them all, and reaching
    /// a stop clears isPlayingLoop and isPlayStart so the next run replays them.
    /// </summary>
    private bool isPlayStart;
    private bool isPlayStop;
    private bool isPlayCloseDoorL;
    private bool isPlayOpenDoorL;
    private bool isPlayCloseDoorR;
    private bool isPlayOpenDoorR;
    // State of move
    private Vector2 startpos;
    /// <summary>
    /// The direction flags are written by every control. SwitchTargetFloor reads upMiving and
    /// downMiving to spot a reversal on the panel.
    /// </summary>
    private bool moving;
    private bool upMiving;
    private bool downMiving;
    /// <summary>
    /// These are phases of the button control: movingToFloor means travelling, stoping means
    /// decelerating after release, and isStoped is set when the slowdown ends.
    /// </summary>
    private bool movingToFloor;
    private bool stoping;
    private bool isStoped;

    /// <summary>
    /// Sets limits, start position, door heights and panel state. Unity runs Awake before the first
    /// OnEnable, and OnEnable relies on startpos and the door defaults captured here.
    /// </summary>
    void Awake()
    {
        // GetComponent gives null if there is no AudioSource, and every sound call checks for
        // that.
        sor = gameObject.GetComponent<AudioSource>();

        rb = gameObject.GetComponent<Rigidbody2D>();
        t = gameObject.GetComponent<Transform>();

        vVelocity = 0;
        hVelocity = 0;

        // Velocity is cleared only if the body was not already Kinematic, then the body is forced
        // Kinematic so the platform starts parked.
        if (rb.bodyType != RigidbodyType2D.Kinematic)
        {
            rb.velocity = Vector2.zero;
        }
        rb.bodyType = RigidbodyType2D.Kinematic;

        // Panel branch: lever is set to null so ControlOfLever skips its work whenever a panel is
        // present.
        if (controlPult)
        {
            lever = null;
            // Example: arrFloors {0, 12, 6} gives downLimit 0 and upLimit 12. downLimit is the
            // first entry, not the smallest.
            if (arrFloors.Length > 1)
            {
                downLimit = arrFloors[0];
                upLimit = downLimit;
                foreach (float floor in arrFloors)
                {
                    if (upLimit < floor)
                    {
                        upLimit = floor;
                    }
                }
                // With every entry equal, such as {5, 5}, the range would be empty, so upLimit
                // becomes 15.
                if (upLimit == downLimit)
                {
                    upLimit += 10;
                }
            }
            else
            {
                // With fewer than two floors, the range runs from the current height to 10 units
                // above it.
                downLimit = t.position.y;
                upLimit = t.position.y + 10;
            }
        }
        else if (lever || button)
        {
            // The lever and button use the same vertical limits as the panel, plus horizontal
            // ones.
            if (arrFloors.Length > 1)
            {
                downLimit = arrFloors[0];
                upLimit = downLimit;
                foreach (float floor in arrFloors)
                {
                    if (upLimit < floor)
                    {
                        upLimit = floor;
                    }
                }
                if (upLimit == downLimit)
                {
                    upLimit += 10;
                }
                // Example: arrFloors {2, 20} gives leftLimit 2 and rightLimit 20 as x positions.
                leftLimit = downLimit;
                rightLimit = upLimit;
            }
            else
            {
                // Without a floor list, the range runs from the current position to 10 units up
                // and 10 units right.
                downLimit = t.position.y;
                upLimit = t.position.y + 10;
                leftLimit = t.position.x;
                rightLimit = t.position.x + 10;
            }
        }

        // Default value of currentFloor
        if (openingToUp)
        {
            // The lift starts settled at its start end. Since currentFloor equals targetFloor,
            // FixedUpdate calls FindTargetFloor at once.
            currentFloor = downLimit;
            targetFloor = currentFloor;
        }
        else
        {
            // Starting at the top end for openingToUp false.
            currentFloor = upLimit;
            targetFloor = currentFloor;
        }

        // Position By Type of elevator
        if (verticalDoor && !horizonDoor)
        {
            // Snaps the platform to the start end of its axis and records that spot in startpos
            // for OnEnable. startpos is assigned only in these two axis branches.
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
            // Horizontal type: openingToUp picks leftLimit as the start, otherwise rightLimit.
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

        // Set the start state
        if (controlPult)
        {
            // Resets the panel buttons, then marks the end the lift sits at: haveDownLimited at
            // the bottom start, haveUpLimited at the top.
            controlPult.buttonReset();
            if (openingToUp)
            {
                controlPult.haveDownLimited();
            }
            else
            {
                controlPult.haveUpLimited();
            }
        }

        // Starts the lift as not moving.
        moving = false;

        // Doors
        defPositionLeftDoor = tLeftDoor.localPosition;
        // Must run before the doors are lifted below, so the defaults hold the closed heights.
        defPositionRightDoor = tRightDoor.localPosition;

        // Doors
        if (openingToUp)
        {
            // At the bottom start, the doors flagged for the bottom begin raised 14 units (open)
            // and are marked not closed, so the first button press closes them.
            if (openLeftDoorAtBottom)
            {
                tLeftDoor.localPosition = new Vector2(tLeftDoor.localPosition.x, tLeftDoor.localPosition.y + 14);
                isClosedLeftDoor = false;
            }
            if (openRightDoorAtBottom)
            {
                tRightDoor.localPosition = new Vector2(tRightDoor.localPosition.x, tRightDoor.localPosition.y + 14);
                isClosedRightDoor = false;
            }
        }
        else
        {
            // At the top start, the doors flagged for the top floor begin raised instead.
            if (openLeftDoorAtTopFloor)
            {
                tLeftDoor.localPosition = new Vector2(tLeftDoor.localPosition.x, tLeftDoor.localPosition.y + 14);
                isClosedLeftDoor = false;
            }
            if (openRightDoorAtTopFloor)
            {
                tRightDoor.localPosition = new Vector2(tRightDoor.localPosition.x, tRightDoor.localPosition.y + 14);
                isClosedRightDoor = false;
            }
        }

    }


	/// <summary>
	/// Brings the lift back to its start state each time the object is enabled. On the first enable
	/// this repeats Awake's setup, using the startpos and door defaults Awake captured.
	/// </summary>
	void OnEnable () {

        isPlayingLoop = false;
        isPlayStart = false;
        isPlayStop = false;
        isPlayCloseDoorL = false;
        isPlayOpenDoorL = false;
        isPlayCloseDoorR = false;
        isPlayOpenDoorR = false;

        // Same parking as in Awake: the body is made Kinematic so nothing carries over from a run
        // that was cut short.
        if (rb.bodyType != RigidbodyType2D.Kinematic)
        {
            rb.velocity = Vector2.zero;
        }
        rb.bodyType = RigidbodyType2D.Kinematic;

        // The floor bookkeeping is reset to the start end, matching the snap to startpos below.
        if (openingToUp)
        {
            currentFloor = downLimit;
            targetFloor = currentFloor;
        } else
        {
            currentFloor = upLimit;
            targetFloor = currentFloor;
        }

        // Returns the platform to the position recorded in Awake, wherever it was when disabled.
        t.position = startpos;

        // The panel buttons are reset and the current end marked, just as in Awake.
        if (controlPult)
        {
            controlPult.buttonReset();
            if (openingToUp)
            {
                controlPult.haveDownLimited();
            }
            else
            {
                controlPult.haveUpLimited();
            }
        }

        // Every phase flag of the button control is cleared, so the next press starts with door
        // closing again.
        moving = false;
        movingToFloor = false;
        stoping = false;
        isStoped = false;
        isStartMove = false;
        isGetFinished = false;
        // All doors are first marked closed. The flagged ones are then reopened below.
        isClosedLeftDoor = true;
        isClosedRightDoor = true;
        isClosingLeftDoor = false;
        isClosingRightDoor = false;
        isOpeningLeftDoor = false;
        isOpeningRightDoor = false;
        isOpenedLeftDoor = true;
        isOpenedRightDoor = true;
        
        // time is set here but never read.
        time = 2f;
        // Clears both button-control timers, so the 0.4 s start wait and the 0.5 s door-open wait
        // both run again in full.
        timer = 0;
        timerOpenDoor = 0;

        // Both speed ramps start from rest.
        vVelocity = 0;
        hVelocity = 0;

        // Doors
        if (openingToUp)
        {
            // Unlike Awake, this lifts the doors from their saved default heights rather than
            // their current ones. Doors left half open on disable therefore come back exactly 14
            // units up or, if not flagged for this end, are left where they are.
            if (openLeftDoorAtBottom)
            {
                tLeftDoor.localPosition = new Vector2(defPositionLeftDoor.x, defPositionLeftDoor.y + 14);
                isClosedLeftDoor = false;
            }
            if (openRightDoorAtBottom)
            {
                tRightDoor.localPosition = new Vector2(defPositionRightDoor.x, defPositionRightDoor.y + 14);
                isClosedRightDoor = false;
            }
        }
        else
        {
            if (openLeftDoorAtTopFloor)
            {
                tLeftDoor.localPosition = new Vector2(defPositionLeftDoor.x, defPositionLeftDoor.y + 14);
                isClosedLeftDoor = false;
            }
            if (openRightDoorAtTopFloor)
            {
                tRightDoor.localPosition = new Vector2(defPositionRightDoor.x, defPositionRightDoor.y + 14);
                isClosedRightDoor = false;
            }
        }

    }

    // Start is called before the first frame update
    void Start () {
		
	}
	
	/// <summary>
	/// Order matters: a new target is chosen, a reversal is applied, and only then does the panel
	/// control steer toward targetFloor. The lever and button controls also run each step, each
	/// doing nothing unless its reference is assigned.
	/// </summary>
	void FixedUpdate ()
    {
        // A new target is picked only when the lift is settled.
        if (targetFloor == currentFloor)
        {
            // FindTargetFloor acts only when a panel is assigned.
            FindTargetFloor();
        }
        // Runs before ControlOfPult so a reversal is applied in the same step the opposite button
        // is seen.
        SwitchTargetFloor();
        ControlOfPult();
        ControlOfLever();
        ControlOfButton2();

        // A Kinematic body still moves by its velocity, so a parked body has it cleared here.
        if (rb.bodyType == RigidbodyType2D.Kinematic)
            rb.velocity = Vector2.zero;
    }

    //
    void SwitchTargetFloor()
    {
        // Reverses a panel trip midway when the button opposite the current direction is pushed.
        // The lift then heads back to the floor it left.
        if (moving && controlPult)
        {
            if (controlPult.upPushed && downMiving)
            {
                // Swaps targetFloor and currentFloor with a sum and two differences. Example,
                // moving up from 0 toward 6: target = 6 + 0 = 6, current = 6 − 0 = 6, target = 6 −
                // 6 = 0. The lift now aims at 0 and counts 6 as the floor it came from.
                targetFloor += currentFloor;
                currentFloor = targetFloor - currentFloor;
                targetFloor = targetFloor - currentFloor;
                // The sum-and-difference swap can leave float residue, so the target is rounded to
                // thousandths. Example: 5.99999 becomes 6.
                targetFloor = Mathf.Round(targetFloor * 1000) / 1000;
            }
            // The same swap, for a down trip reversed by the up button. ControlOfPult then flips
            // the direction flags in the same step, so the swap is not repeated.
            if (controlPult.downPushed && upMiving)
            {
                targetFloor += currentFloor;
                currentFloor = targetFloor - currentFloor;
                targetFloor = targetFloor - currentFloor;
                targetFloor = Mathf.Round(targetFloor * 1000) / 1000;
            }
        }
    }

    /// <summary>
    /// Picks the next floor in arrFloors from the one the lift sits on. It runs only while settled,
    /// and only with a panel.
    /// </summary>
    void FindTargetFloor()
    {
        if (controlPult)
        {
            // Going up: it finds currentFloor by exact equality and targets the following entry.
            // Example: {0, 6, 12} at 6 gives 12. If currentFloor matches no entry, targetFloor is
            // left unchanged.
            if (controlPult.upPushed && currentFloor != upLimit)
            {
                for (int i = 0; i < arrFloors.Length; i++)
                {
                    if (currentFloor == arrFloors[i])
                    {
                        targetFloor = arrFloors[i + 1];
                        Debug.Log("Find the Up targetFloor=" + targetFloor.ToString());
                        break;
                    }
                }
            }
            // Going down targets the previous entry. This check runs after the up one, so if both
            // buttons read pushed the down target is the one kept.
            if (controlPult.downPushed && currentFloor != downLimit)
            {
                for (int i = 0; i < arrFloors.Length; i++)
                {
                    if (currentFloor == arrFloors[i])
                    {
                        targetFloor = arrFloors[i - 1];
                        Debug.Log("Find the Down targetFloor=" + targetFloor.ToString());
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Steers toward targetFloor while a panel button reads pushed. Up takes priority over down
    /// through the else-if. Each branch either moves the body as Dynamic or parks it Kinematic and
    /// snaps it into place.
    /// </summary>
    void ControlOfPult()
    {
        if (controlPult)
        {
            if (controlPult.upPushed)
            {
                // The limit check comes first, so reaching upLimit always parks the lift even when
                // targetFloor lies above it.
                if (t.position.y < upLimit)
                {
                    // Still below the target: keep climbing at speedVertical. OutOfLimited is
                    // called every moving step.
                    if (t.position.y < targetFloor)
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;
                        controlPult.OutOfLimited();
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedVertical);
                        
                    } else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;
                        rb.bodyType = RigidbodyType2D.Kinematic;
                        // The body can pass the target by up to one step of travel before this
                        // test sees it, so the position is snapped to the exact floor height.
                        t.position = new Vector2(t.position.x, targetFloor);
                        // With currentFloor equal to targetFloor again, the next FixedUpdate calls
                        // FindTargetFloor.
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
                    // At the top limit the lift is snapped to upLimit, and the panel is told it
                    // sits at the top end.
                    t.position = new Vector2(t.position.x, upLimit);
                    // currentFloor is set to targetFloor, not to upLimit.
                    currentFloor = targetFloor;
                    controlPult.buttonReset();
                    controlPult.haveUpLimited();
                    Debug.Log("--====--");
                    Debug.Log("Get the Floor Up LIMIT");
                    Debug.Log("currentFloor = " + currentFloor.ToString());
                    Debug.Log("targetFloor = " + targetFloor.ToString());
                    Debug.Log("--====--");
                }
            }

            else if (controlPult.downPushed)
            {
                // Mirror of the up branch: it descends while above downLimit and the target, then
                // snaps and parks.
                if (t.position.y > downLimit)
                {
                    if (t.position.y > targetFloor)
                    {
                        upMiving = false;
                        downMiving = true;
                        moving = true;
                        controlPult.OutOfLimited();
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, -speedVertical);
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
                        Debug.Log("Get the Floor Down");
                    }
                }
                else
                {
                    upMiving = false;
                    downMiving = false;
                    moving = false;
                    rb.bodyType = RigidbodyType2D.Kinematic;
                    t.position = new Vector2(t.position.x, downLimit);
                    // currentFloor is set to targetFloor, not to downLimit, just as at the top.
                    currentFloor = targetFloor;
                    controlPult.buttonReset();
                    controlPult.haveDownLimited();
                    Debug.Log("--====--");
                    Debug.Log("Get the Floor Down LIMIT");
                    Debug.Log("currentFloor = " + currentFloor.ToString());
                    Debug.Log("targetFloor = " + targetFloor.ToString());
                    Debug.Log("--====--");
                }
            }

            else if (!controlPult.upPushed && !controlPult.downPushed && !openingToUp && isReturnStartPosition)
            {
                // With no panel button pushed, a lift that starts at the top (openingToUp false)
                // and has isReturnStartPosition set climbs back toward targetFloor.
                // isReturnStartPosition is public but hidden in the inspector, so some other code
                // sets it.
                if (t.position.y < upLimit)
                {
                    if (t.position.y < targetFloor)
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;
                        controlPult.OutOfLimited();
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedVertical);
                    }
                    else
                    {
                        // On reaching the target it snaps, becomes settled and resets the panel
                        // buttons, as in the up branch.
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
                    Debug.Log("currentFloor = " + currentFloor.ToString());
                    Debug.Log("targetFloor = " + targetFloor.ToString());
                    Debug.Log("--====--");
                }
            }
        }
    }

    /// <summary>
    /// Drives the platform along its axis from the lever's position, as long as the lever holds a
    /// direction. A fixed lever moves only at exactly 1 or −1. A free lever moves at any non-zero
    /// value, with speed scaled by that value.
    /// </summary>
    void ControlOfLever()
    {
        if (lever)
        {
            // For a fixed lever, any other value, including 0, matches neither branch, so the body
            // keeps whatever state it had.
            if (lever.isFixLever)
            {
                // Here leverParameter is 1, so the multiplication gives the full speed, upward or
                // to the right.
                if (lever.leverParameter == 1)
                {
                    if (verticalDoor && !horizonDoor)     // Vertical Door
                    {
                        // Climbs until upLimit, then snaps to the limit and parks.
                        if (t.position.y < upLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);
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
                    else if (!verticalDoor && horizonDoor) // Horizontal Door
                    {
                        // Horizontal type: it moves right at speedHorizon until rightLimit, then
                        // snaps.
                        if (t.position.x < rightLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);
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
                else if (lever.leverParameter == -1)
                {
                    // At −1 the same speeds come out negative, moving down or left toward
                    // downLimit or leftLimit.
                    if (verticalDoor && !horizonDoor)     // Vertical Door
                    {
                        if (t.position.y > downLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);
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
                    else if (!verticalDoor && horizonDoor) // Horizontal Door
                    {
                        if (t.position.x > leftLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);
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
            }
            else  // No fix lever
            {
                // Free lever: speed is proportional to the lever value. Example: leverParameter
                // 0.5 with speedVertical 4 gives 2 units per second upward.
                if (lever.leverParameter > 0)
                {
                    if (verticalDoor && !horizonDoor)     // Vertical Door
                    {
                        if (t.position.y < upLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);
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
                    else if (!verticalDoor && horizonDoor) // Horizontal Door
                    {
                        if (t.position.x < rightLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);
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
                else if (lever.leverParameter < 0)
                {
                    // A negative value moves down or left, with the sign taken from
                    // leverParameter.
                    if (verticalDoor && !horizonDoor)     // Vertical Door
                    {
                        if (t.position.y > downLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, speedVertical * lever.leverParameter);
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
                    else if (!verticalDoor && horizonDoor) // Horizontal Door
                    {
                        if (t.position.x > leftLimit)
                        {
                            upMiving = true;
                            downMiving = false;
                            moving = true;
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(speedHorizon * lever.leverParameter, 0);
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
                else
                {
                    // A free lever at 0 parks the body Kinematic without snapping, so it stops
                    // wherever it is. FixedUpdate then clears its velocity.
                    upMiving = false;
                    downMiving = false;
                    moving = false;
                    rb.bodyType = RigidbodyType2D.Kinematic;
                }
            }
        }
    }

    // Old Control
    void ControlOfButton()
    {
        if (button)
        {
            if (button.isPushed && openingToUp)
            {
                if (verticalDoor && !horizonDoor)     // Vertical Door
                {
                    if (t.position.y < upLimit)
                    {
                        if (vVelocity < speedVertical)
                        {
                            vVelocity += 0.3f;
                            if (vVelocity > speedVertical)
                            {
                                vVelocity = speedVertical;
                            }
                        }
                        upMiving = true;
                        downMiving = false;
                        moving = true;
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, vVelocity);
                    }
                    else
                    {
                        vVelocity = 0;
                        upMiving = false;
                        downMiving = false;
                        moving = false;
                        rb.bodyType = RigidbodyType2D.Kinematic;
                        t.position = new Vector2(t.position.x, upLimit);
                    }
                }
                else if (!verticalDoor && horizonDoor) // Horizontal Door
                {
                    if (t.position.x < rightLimit)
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
            else if (!button.isPushed && openingToUp)
            {
                if (verticalDoor && !horizonDoor)     // Vertical Door
                {
                    if (t.position.y > downLimit && !isOneWayMove)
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
                        if (!isOneWayMove)
                        {
                            t.position = new Vector2(t.position.x, downLimit);
                        }
                    }
                }
                else if (!verticalDoor && horizonDoor) // Horizontal Door
                {
                    if (t.position.x > leftLimit)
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


            if (button.isPushed && !openingToUp)
            {
                if (verticalDoor && !horizonDoor)     // Vertical Door
                {
                    if (t.position.y > downLimit)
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
                else if (!verticalDoor && horizonDoor) // Horizontal Door
                {
                    if (t.position.x > leftLimit)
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
            else if (!button.isPushed && !openingToUp)
            {
                if (verticalDoor && !horizonDoor)     // Vertical Door
                {
                    if (t.position.y < upLimit)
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
                else if (!verticalDoor && horizonDoor) // Horizontal Door
                {
                    if (t.position.x < rightLimit)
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

    // New control of Door
    bool isStartMove;
    /// <summary>
    /// isStartMove ensures door closing starts only once per OnEnable. isGetFinished marks an
    /// arrival whose doors are still to open.
    /// </summary>
    bool isGetFinished;
    bool isClosedLeftDoor;
    bool isClosingLeftDoor;
    bool isClosingRightDoor;
    bool isOpeningLeftDoor;
    bool isOpeningRightDoor;
    /// <summary>
    /// timer counts the wait before moving (0.4 s). timerOpenDoor counts the wait before the doors
    /// open on arrival (0.5 s).
    /// </summary>
    float timer;
    float timerOpenDoor;
    float time = 2;
    /// <summary>
    /// Button control as a per-step state machine. Holding the button closes the doors, waits, then
    /// accelerates; releasing decelerates. Arrival at the end limit triggers the stop sound and,
    /// after a delay, door opening. The direction of travel comes only from openingToUp, and only
    /// the vertical axis is used.
    /// </summary>
    void ControlOfButton2()
    {
        if (button)    // Control of button only
        {
            // Pressed: close the doors, then start the move.
            if (button.isPushed)
            {
                // Door closing and its sounds start only on the first press after OnEnable, which
                // also clears the isPlayCloseDoor flags that keep each close sound from repeating.
                if (!isStartMove)
                {
                    // Each door that is not already closed is set closing. UpdateDoors lowers it
                    // over the following steps.
                    isStartMove = true;
                    if (!isClosedLeftDoor)
                    {
                        isClosingLeftDoor = true;
                        // Sound
                        if (sor && sndCloseDoor && !isPlayCloseDoorL)
                        {
                            isPlayCloseDoorL = true;
                            sor.PlayOneShot(sndCloseDoor, 0.9f);  // Close sound of left door
                        }
                    }
                    if (!isClosedRightDoor)
                    {
                        isClosingRightDoor = true;
                        // Sound
                        if (sor && sndCloseDoor && !isPlayCloseDoorR)
                        {
                            isPlayCloseDoorR = true;
                            sor.PlayOneShot(sndCloseDoor, 0.9f); // Close sound of right door
                        }
                    }
                }
                // Waits for both doors to finish closing before the start sound and the start
                // timer.
                if (!isClosingLeftDoor && !isClosingRightDoor)
                {
                    // Sound
                    if (sor && sndStart && !isPlayStart)
                    {
                        isPlayStart = true;
                        sor.PlayOneShot(sndStart, 0.7f); // One start sound before of moving
                    }

                    // Inside FixedUpdate, Time.deltaTime gives the fixed step, so movement starts
                    // about 0.4 s after the doors shut. Example: 20 steps of 0.02 s.
                    timer += Time.deltaTime;
                    if (timer > 0.4f)
                    {
                        // The timer is clamped at 0.4, so it stays past the threshold while the
                        // button is held.
                        timer = 0.4f;
                        movingToFloor = true;
                    }
                }
                // Ramps the speed by 0.1 per step up to speedVertical. Example: speedVertical 5
                // takes 50 steps, which is 1 s at 0.02 s per step.
                if (vVelocity < speedVertical && movingToFloor)
                {
                    vVelocity += 0.1f;
                    if (vVelocity > speedVertical)
                    {
                        vVelocity = speedVertical;
                    }
                }                
            }
            else if (!button.isPushed)
            {
                // Released while travelling: start decelerating. Setting timer to 0.25 means a new
                // press resumes after about 0.15 s instead of 0.4 s, and the doors are not closed
                // again because isStartMove stays true.
                if (movingToFloor)
                {
                    timer = 0.25f;
                    stoping = true;
                }
                if (stoping && vVelocity > 0)
                {
                    // Speed drops by 0.4 per step. Example: from 5, it reads 0.2 after 12 steps
                    // and goes below zero on the 13th, which ends the move. Until then
                    // movingToFloor stays true, so the platform coasts at the falling speed.
                    vVelocity -= 0.4f;
                    if (vVelocity < 0)
                    {
                        // Stopping mid-shaft clears movingToFloor, so the lower branch of this
                        // method parks the body Kinematic in place.
                        movingToFloor = false;
                        stoping = false;
                        isStoped = true;
                        vVelocity = 0;
                        // Sound
                        if (sor && sndMove && isPlayingLoop)
                        {
                            // Stops the loop and clears isPlayStart, so the start sound plays
                            // again on the next press.
                            isPlayingLoop = false;
                            isPlayStart = false;
                            sor.Stop(); // Stop of loop sound
                        }
                        if (sor && sndStop)
                        {
                            sor.PlayOneShot(sndStop, 0.8f); // One stop sound after of moving
                        }
                    }
                }
            }
            // Runs every step while a button is assigned, pressed or not, so the door animations
            // keep going after release.
            UpdateDoors();
            // Arrival handling: stop the loop, play the stop sound once, then open the doors after
            // a short wait.
            if (isGetFinished)
            {
                // Sound
                if (sor && sndMove && isPlayingLoop)
                {
                    isPlayingLoop = false;
                    isPlayStart = false;
                    sor.Stop(); // Stop of loop sound
                }
                if (sor && sndStop && !isPlayStop)
                {
                    isPlayStop = true;
                    sor.PlayOneShot(sndStop, 0.8f); // One stop sound after of moving
                } 

                // timerOpenDoor is reset only by OnEnable. Once it has reached 0.5, later arrivals
                // pass this test right away.
                timerOpenDoor += Time.deltaTime;
                if (timerOpenDoor > 0.5f)
                {
                    timerOpenDoor = 0.5f;
                    // A lift that travels up (openingToUp) arrives at the top, so the top-floor
                    // door flags apply. A downward lift uses the bottom flags.
                    if (openingToUp)
                    {
                        if (openLeftDoorAtTopFloor)
                        {
                            isOpeningLeftDoor = true;
                            // Sound
                            if (sor && sndOpenDoor && !isPlayOpenDoorL)
                            {
                                isPlayOpenDoorL = true;
                                sor.PlayOneShot(sndOpenDoor, 0.9f); // Open sound of left door
                            }
                        }
                        if (openRightDoorAtTopFloor)
                        {
                            isOpeningRightDoor = true;
                            // Sound
                            if (sor && sndOpenDoor && !isPlayOpenDoorR)
                            {
                                isPlayOpenDoorR = true;
                                sor.PlayOneShot(sndOpenDoor, 0.9f); // Open sound of right door
                            }
                        }
                    }
                    else
                    {
                        if (openLeftDoorAtBottom)
                        {
                            isOpeningLeftDoor = true;
                            // Sound
                            if (sor && sndOpenDoor && !isPlayOpenDoorL)
                            {
                                isPlayOpenDoorL = true;
                                sor.PlayOneShot(sndOpenDoor, 0.9f); // Open sound of left door
                            }
                        }
                        if (openRightDoorAtBottom)
                        {
                            isOpeningRightDoor = true;
                            // Sound
                            if (sor && sndOpenDoor && !isPlayOpenDoorR)
                            {
                                isPlayOpenDoorR = true;
                                sor.PlayOneShot(sndOpenDoor, 0.9f); // Open sound of right door
                            }
                        }
                    }
                    // Cleared so the opening is set up once per arrival. UpdateDoors then raises
                    // the doors over the following steps.
                    isGetFinished = false;
                }
            }

            // Travel toward the end limit set by openingToUp, at the ramped vVelocity.
            if (movingToFloor)
            {
                if (openingToUp)
                {
                    // Still below upLimit: keep climbing, and start the loop sound once.
                    if (t.position.y < upLimit)
                    {
                        // Sound
                        if (sor && sndMove && !isPlayingLoop)
                        {
                            isPlayingLoop = true;
                            sor.Play(); // Play a loop of move
                        }
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        // More than 5 units from the limit, the full ramped speed is used.
                        if ((upLimit - t.position.y) > 5.0f)
                        {
                            if (rb.bodyType != RigidbodyType2D.Dynamic)
                            {
                                rb.bodyType = RigidbodyType2D.Dynamic;
                            }
                            rb.velocity = new Vector2(0, vVelocity);
                        }
                        else
                        {
                            // Within 5 units of the top limit, speed is capped in proportion to
                            // the distance left. For example, with speedVertical 8 and 2.5 units
                            // left, speedCap = 4. The floor of 1 stops the platform stalling just
                            // short of the limit.
                            float speedCap = (upLimit - t.position.y) / 5.0f * speedVertical;
                            if (speedCap < 1.0f)
                            {
                                speedCap = 1.0f;
                            }
                            // Lowering vVelocity itself, not just the applied speed, means the
                            // slowdown carries into later steps. The ramp above can only add 0.1
                            // back each step before this cap applies again.
                            if (vVelocity > speedCap)
                            {
                                vVelocity = speedCap;
                            }
                            if (rb.bodyType != RigidbodyType2D.Dynamic)
                            {
                                rb.bodyType = RigidbodyType2D.Dynamic;
                            }
                            rb.velocity = new Vector2(0, vVelocity);
                        }
                    }
                    else
                    {
                        // Reaching upLimit ends the trip: it flags arrival for the door logic,
                        // parks the body and snaps it to the exact limit.
                        movingToFloor = false;
                        isGetFinished = true;
                        upMiving = false;
                        downMiving = false;
                        moving = false;
                        if (rb.bodyType != RigidbodyType2D.Kinematic)
                        {
                            rb.bodyType = RigidbodyType2D.Kinematic;
                        }
                        t.position = new Vector2(t.position.x, upLimit);
                    }
                }
                else // This is a Down Elevator Vertical Door
                {
                    // Downward lift: the same flow toward downLimit, with the speed applied as
                    // negative.
                    if (t.position.y > downLimit)
                    {
                        // Sound
                        if (sor && sndMove && !isPlayingLoop)
                        {
                            isPlayingLoop = true;
                            sor.Play(); // Play a loop of move
                            Debug.Log(">>>isPlayingLoop");
                        }
                        upMiving = false;
                        downMiving = true;
                        moving = true;

                        // The full speed is used more than 5 units above downLimit.
                        if ((t.position.y - downLimit) > 5.0f)
                        {
                            if (rb.bodyType != RigidbodyType2D.Dynamic)
                            {
                                rb.bodyType = RigidbodyType2D.Dynamic;
                            }
                            rb.velocity = new Vector2(0, -vVelocity);
                        }
                        else
                        {
                            // Mirror of the top slowdown. With speedVertical 6 and 1 unit above
                            // downLimit, speedCap = 1.2. It never drops under 1, so the platform
                            // still reaches the limit.
                            float speedCap = ((t.position.y - downLimit) / 5.0f) * speedVertical;
                            if (speedCap < 1.0f)
                            {
                                speedCap = 1.0f;
                            }
                            if (vVelocity > speedCap)
                            {
                                vVelocity = speedCap;
                            }
                            if (rb.bodyType != RigidbodyType2D.Dynamic)
                            {
                                rb.bodyType = RigidbodyType2D.Dynamic;
                            }
                            rb.velocity = new Vector2(0, -vVelocity);
                        }
                    }
                    else
                    {
                        // Reaching downLimit flags arrival, parks the body and snaps it to the
                        // limit.
                        movingToFloor = false;
                        isGetFinished = true;
                        upMiving = false;
                        downMiving = false;
                        moving = false;
                        if (rb.bodyType != RigidbodyType2D.Kinematic)
                        {
                            rb.bodyType = RigidbodyType2D.Kinematic;
                        }
                        t.position = new Vector2(t.position.x, downLimit);
                    }
                }
            }
            else
            {
                // Not travelling: the body is parked Kinematic without a snap, and FixedUpdate
                // then zeroes its velocity.
                upMiving = false;
                downMiving = false;
                moving = false;
                if (rb.bodyType != RigidbodyType2D.Kinematic)
                {
                    rb.bodyType = RigidbodyType2D.Kinematic;
                }
            }
        }
    }

    /// <summary>
    /// Moves each door one 0.5-unit step per call toward closed (its default height) or open
    /// (default + 14), depending on its closing or opening flag. A full trip between the two takes
    /// 28 calls.
    /// </summary>
    void UpdateDoors()
    {
        // Left
        if ((isClosingLeftDoor) && (tLeftDoor.localPosition.y > defPositionLeftDoor.y))
        {
            // Lowers the left door by half a unit while it is above its default height.
            tLeftDoor.localPosition = new Vector2(tLeftDoor.localPosition.x, tLeftDoor.localPosition.y - 0.5f);
            // If the step lands on or below the default, the door is clamped there and marked
            // closed. This ends the wait in ControlOfButton2.
            if (tLeftDoor.localPosition.y <= defPositionLeftDoor.y)
            {
                tLeftDoor.localPosition = new Vector2(tLeftDoor.localPosition.x, defPositionLeftDoor.y);
                isClosingLeftDoor = false;
                isClosedLeftDoor = true;
            }
        }
        // Right
        if ((isClosingRightDoor) && (tRightDoor.localPosition.y > defPositionRightDoor.y))
        {
            // The right door closes the same way, on its own flags.
            tRightDoor.localPosition = new Vector2(tRightDoor.localPosition.x, tRightDoor.localPosition.y - 0.5f);
            if (tRightDoor.localPosition.y <= defPositionRightDoor.y)
            {
                tRightDoor.localPosition = new Vector2(tRightDoor.localPosition.x, defPositionRightDoor.y);
                isClosingRightDoor = false;
                isClosedRightDoor = true;
            }
        }
        // Left
        if ((isOpeningLeftDoor) && (tLeftDoor.localPosition.y < defPositionLeftDoor.y + 14))
        {
            // Raises the left door while it is below its open height. The outer test stops further
            // movement once the door reaches default + 14.
            tLeftDoor.localPosition = new Vector2(tLeftDoor.localPosition.x, tLeftDoor.localPosition.y + 0.5f);
            // A step that overshoots the open height is clamped back to exactly default + 14.
            if (tLeftDoor.localPosition.y > defPositionLeftDoor.y + 14)
            {
                tLeftDoor.localPosition = new Vector2(tLeftDoor.localPosition.x, defPositionLeftDoor.y + 14f);
                isOpeningLeftDoor = false;
                isOpenedLeftDoor = true;
            }
        }
        // Right
        if ((isOpeningRightDoor) && (tRightDoor.localPosition.y < defPositionRightDoor.y + 14))
        {
            // The right door opens the same way, on its own flags.
            tRightDoor.localPosition = new Vector2(tRightDoor.localPosition.x, tRightDoor.localPosition.y + 0.5f);
            if (tRightDoor.localPosition.y > defPositionRightDoor.y + 14)
            {
                tRightDoor.localPosition = new Vector2(tRightDoor.localPosition.x, defPositionRightDoor.y + 14f);
                isOpeningRightDoor = false;
                isOpenedRightDoor = true;
            }
        }
    }
}
