/*
 * Moves a body along limits computed once in Awake, driven each physics step by whichever of a
 * control panel (controlPult), a lever or a button is assigned. A panel steps the body vertically
 * through the heights in arrFloors. It chooses the next floor only while the body is parked, and
 * swaps current and target when the opposite direction is pressed mid-travel. A lever or button
 * moves the body along one axis toward a limit. While travelling the body is Dynamic with a
 * velocity written every step; each stop makes it Kinematic and writes the exact limit or floor
 * position. OnEnable returns it to its starting position.
 */
using UnityEngine;

public class IronDoorScript : MonoBehaviour
{
    /// <summary>
    /// Button and lever move the body only when exactly one of verticalDoor and horizonDoor is
    /// true; with both or neither set they leave it alone. The panel ignores both flags and always
    /// moves vertically.
    /// </summary>
    public bool verticalDoor = true;
    public bool horizonDoor;
    /// <summary>
    /// For button and lever setups, true puts the starting pose at the lower and left limits so
    /// activation moves up or right. False puts it at the upper and right limits so activation
    /// moves down or left.
    /// </summary>
    public bool openingToUp = true;

    /// <summary>
    /// rb and t are hidden from the Inspector and filled from this object's own components in
    /// Awake.
    /// </summary>
    [HideInInspector]
    public  Rigidbody2D rb;
    [HideInInspector]
    public Transform t;

    /// <summary>
    /// When a panel is assigned, Awake clears lever, so panel and lever never drive the same body.
    /// A button can still run alongside, and since it is handled last in FixedUpdate its writes
    /// come last in each step.
    /// </summary>
    public ControlPult controlPult;
    public Lever lever;
    public SimpleButtonScript button;

    /// <summary>
    /// Heights, in world y, that the panel stops at. FindTargetFloor steps to the neighbouring
    /// index, so the entries are expected in ascending order, and arrFloors[0] is used as the
    /// bottom limit.
    /// </summary>
    public float[] arrFloors;
    public float speedHorizon;
    public float speedVertical;

    /// <summary>
    /// Travel bounds set in Awake: vertical moves stop at upLimit and downLimit, horizontal ones at
    /// leftLimit and rightLimit.
    /// </summary>
    float upLimit;
    float downLimit;

    float leftLimit;
    float rightLimit;

    /// <summary>
    /// currentFloor is the height last arrived at and targetFloor the one being travelled to. They
    /// are equal while parked, and that equality is what lets FindTargetFloor pick a new target.
    /// </summary>
    float targetFloor;
    float currentFloor;

    Vector2 startpos;

    /// <summary>
    /// These three flags are read only by SwitchTargetFloor, to tell whether a panel press opposes
    /// the travel in progress.
    /// </summary>
    bool moving;

    bool upMiving;
    bool downMiving;

    /// <summary>
    /// Computes the limits from the start pose and makes the body Kinematic, so it stays put until
    /// a control asks it to move.
    /// </summary>
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        t = GetComponent<Transform>();

        if (rb.bodyType != RigidbodyType2D.Kinematic)
        {
            rb.velocity = Vector2.zero;
        }
        rb.bodyType = RigidbodyType2D.Kinematic;

        if(controlPult)
        {
            lever = null;

            // downLimit is the first entry and upLimit the largest; for example {0, 5, 10} gives 0
            // and 10. If every entry is equal, upLimit is raised by 10 so the range is not empty.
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
            }
            else
            {
                // With fewer than two floors the panel range runs from the start height to 10
                // above it.
                downLimit = t.position.y;
                upLimit = t.position.y + 10;
            }
        }
        else if (button || lever)
        {
            // The opening direction picks which side of the start pose the range lies on; the
            // offsets are fixed here, not taken from the Inspector. Example: started at (2, 1)
            // with openingToUp, the body ranges over y 1 to 14 and x 2 to 12.3.
            if (openingToUp)
            {
                downLimit = t.position.y;
                upLimit = downLimit + 13;

                leftLimit = t.position.x;
                rightLimit = leftLimit + 10.3f;
                
            }
            else
            {
                // Opening downward, the vertical range ends at the start height and reaches 12.88
                // below it, a shorter span than the 13 used when opening upward.
                downLimit = t.position.y - 12.88f;
                upLimit = t.position.y;

                rightLimit = t.position.x;
                leftLimit = rightLimit - 10.3f;
            }
        }

        // The body is treated as parked on the bottom floor whatever its actual y. With a floor
        // list, the first up press therefore targets arrFloors[1].
        currentFloor = downLimit;
        targetFloor = currentFloor;
        // startpos is what OnEnable moves the body back to.
        startpos = t.position;

        // The panel starts with its buttons cleared and the lower limit marked as reached,
        // matching the parked state above.
        if (controlPult)
        {
            controlPult.buttonReset();
            controlPult.haveDownLimited();
        }

        moving = false;
    }

    /// <summary>
    /// Runs on each enable and puts the body back into the state Awake left: Kinematic, parked at
    /// downLimit, moved to startpos, with the panel cleared and at its lower limit.
    /// </summary>
    void OnEnable()
    {
        if (rb.bodyType != RigidbodyType2D.Kinematic)
        {
            rb.velocity = Vector2.zero;
        }
        rb.bodyType = RigidbodyType2D.Kinematic;

        currentFloor = downLimit;
        targetFloor = currentFloor;
        t.position = startpos;

        if (controlPult)
        {
            controlPult.buttonReset();
            controlPult.haveDownLimited();
        }

        moving = false;
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Order matters. A new target is chosen only while parked, then a reversing press may swap
    /// current and target, and only after that do the controls drive the body toward targetFloor
    /// with this step's values.
    /// </summary>
    void FixedUpdate()
    {
        if (targetFloor == currentFloor)
        {
            FindTargetFloor();
        }
        SwitchTargetFloor();
        ControlOfPult();
        ControlOfLever();
        ControlOfButton();

        // A Kinematic body still moves by its velocity, so a parked body has it cleared here.
        if (rb.bodyType == RigidbodyType2D.Kinematic)
            rb.velocity = Vector2.zero;
    }
    /// <summary>
    /// Reverses a panel-driven trip when the opposite button is pressed mid-travel, by swapping
    /// currentFloor and targetFloor without a temporary variable.
    /// </summary>
    void SwitchTargetFloor()
    {
        if (moving)
        {
            if (controlPult)
            {
                if (controlPult.upPushed && downMiving)
                {
                    // Swap by sums: from current 2 and target 7, target becomes 9, current becomes
                    // 9 - 2 = 7, and target becomes 9 - 7 = 2. The body now heads back to 2, and 7
                    // is taken as the floor it left.
                    targetFloor += currentFloor;
                    currentFloor = targetFloor - currentFloor;
                    targetFloor -= currentFloor;
                }
                // The same swap applies when down is pressed while the body is rising.
                if (controlPult.downPushed && upMiving)
                {
                    targetFloor += currentFloor;
                    currentFloor = targetFloor - currentFloor;
                    targetFloor -= currentFloor;
                }
            }
        }
    }
    /// <summary>
    /// Picks the neighbouring entry of arrFloors as the next target, above for an up press and
    /// below for a down press.
    /// </summary>
    void FindTargetFloor()
    {
        if (controlPult)
        {
            // Matching uses exact float equality against the stored floor values. If no entry
            // matches, targetFloor stays as it was.
            if (controlPult.upPushed && currentFloor != upLimit)
            {
                for (int i = 0; i < arrFloors.Length; i++)
                {
                    if (currentFloor == arrFloors[i])
                    {
                        targetFloor = arrFloors[i + 1];
                        Debug.Log("targetFloor=" + targetFloor);
                        break;
                    }
                }
            }
            // This check runs after the up check, so if both buttons read pressed, the lower
            // neighbour is the target that stands. At downLimit no lower floor is sought.
            if (controlPult.downPushed && currentFloor != downLimit)
            {
                for (int i = 0; i < arrFloors.Length; i++)
                {
                    if (currentFloor == arrFloors[i])
                    {
                        targetFloor = arrFloors[i - 1];
                        Debug.Log("targetFloor=" + targetFloor);
                        break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Drives the body toward targetFloor for the pressed panel button, and on arrival parks it and
    /// resets the panel. Example with floors {0, 5, 10} from 0: an up press targets 5, and the body
    /// rises at speedVertical until y reaches 5. It is then set to exactly 5 and the buttons reset.
    /// A second press targets 10; reaching y 10 takes the limit branch, which also calls
    /// haveUpLimited.
    /// </summary>
    void ControlOfPult()
    {
        if (controlPult)
        {
            if (controlPult.upPushed)
            {
                // upLimit is checked before targetFloor, so reaching the top always ends in the
                // limit branch, even when the top is also the target.
                if (t.position.y < upLimit)
                {
                    // If up is held while targetFloor is not above the body, as when no higher
                    // floor was found, this falls to the arrival branch and only resets the panel.
                    if (t.position.y < targetFloor)
                    {
                        upMiving = true;
                        downMiving = false;
                        moving = true;

                        controlPult.OutOfLimited();
                        // The body is Dynamic only while travelling, and its velocity is written
                        // again on every step.
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedVertical);
                    }
                    else
                    {
                        upMiving = false;
                        downMiving = false;
                        moving = false;

                        rb.bodyType = RigidbodyType2D.Kinematic;
                        // Writing the exact height removes any overshoot left by the last physics
                        // step.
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

                    // buttonReset leaves the limit state alone; this marks the upper limit as
                    // reached.
                    controlPult.haveUpLimited();
                    Debug.Log("Get the Floor Up LIMIT");
                }
            }
            else if (controlPult.downPushed)
            {
                // This mirrors the up case: downLimit is checked first, then the body descends
                // until it is at or below targetFloor.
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
                    currentFloor = targetFloor;
                    controlPult.buttonReset();

                    // Marks the lower limit as reached, as Awake and OnEnable also do at the
                    // bottom.
                    controlPult.haveDownLimited();
                    Debug.Log("Get the Floor Down LIMIT");
                }
            }
        }
    }
    /// <summary>
    /// On every step, holds the body at one end of its axis while the button is released and drives
    /// it to the other end while it is pushed. Since openingToUp is fixed, only one pushed and
    /// opening combination applies.
    /// </summary>
    void ControlOfButton()
    {
        if (button)
        {
            // With openingToUp the rest pose is the lower or left limit, and pushing sends the
            // body up to upLimit or right to rightLimit.
            if (button.isPushed && openingToUp)
            {
                if (verticalDoor && !horizonDoor)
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
                else if (!verticalDoor && horizonDoor)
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
                // Released, the body returns to the lower or left limit, which are its start
                // coordinates.
                if (verticalDoor && !horizonDoor)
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
                else if (!verticalDoor && horizonDoor)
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

            // Opening downward the roles swap. Pushing drives toward downLimit or leftLimit, and
            // releasing returns to upLimit or rightLimit, which are the start coordinates.
            if (button.isPushed && !openingToUp)
            {
                if (verticalDoor && !horizonDoor)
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
                else if (!verticalDoor && horizonDoor)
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
                if (verticalDoor && !horizonDoor)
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
                else if (!verticalDoor && horizonDoor)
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
    /// <summary>
    /// Follows the lever state on every step. A fixed lever is read only as exactly 1 or -1, and
    /// other values change nothing here. Otherwise the sign of leverParameter chooses the direction
    /// and its size scales the speed.
    /// </summary>
    void ControlOfLever()
    {
        if (lever)
        {
            if (lever.isFixLever)
            {
                // A parameter of 1 drives toward upLimit or rightLimit and -1 toward downLimit or
                // leftLimit, at the full configured speed since the multiplier is ±1.
                if (lever.leverParameter == 1)
                {
                    if (verticalDoor && !horizonDoor)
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
                    else if (!verticalDoor && horizonDoor)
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
                else if (lever.leverParameter == -1)
                {
                    if (verticalDoor && !horizonDoor)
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
                    else if (!verticalDoor && horizonDoor)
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
            else
            {
                // Example: leverParameter 0.5 with speedVertical 4 gives 2 units per second
                // upward, and -0.5 gives 2 downward. Each stop snaps the body to the limit
                // reached.
                if (lever.leverParameter > 0)
                {
                    if (verticalDoor && !horizonDoor)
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
                    else if (!verticalDoor && horizonDoor)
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
                else if(lever.leverParameter < 0)
                {
                    if (verticalDoor && !horizonDoor)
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
                    else if (!verticalDoor && horizonDoor)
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
                    // A parameter of exactly 0 halts the body where it is without snapping it to a
                    // limit. FixedUpdate then clears the velocity of the now Kinematic body.
                    upMiving = false;
                    downMiving = false;
                    moving = false;

                    rb.bodyType = RigidbodyType2D.Kinematic;
                }
            }
        }
    }
}
