/*
 * Drives a 2D platform with a Rigidbody2D, either back and forth between two limit markers or at a
 * constant velocity in one fixed direction. Awake reads the markers' coordinates once and forces
 * the body kinematic. OnEnable restores the start position and direction, decides whether moving
 * is allowed, and can snap the body to one limit. Update re-decides each frame whether movement is
 * allowed, from an optional ButtonQueueList's completion flag and a start delay, and FixedUpdate
 * then runs one of three stepping routines. The shuttle routines make the body Dynamic while
 * travelling and Kinematic at each limit, share one pause timer, and start or stop an optional
 * AudioSource once per leg, tracked by two sound flags.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

    public ButtonQueueList bQueueList; // 在平台物件下
    /// <summary>
    /// When true, Awake replaces any inspector-assigned bQueueList with the ButtonQueueList on this
    /// same GameObject; when false the inspector reference is kept as it is.
    /// </summary>
    public bool isQueueListed;
    /// <summary>
    /// Gates all stepping in FixedUpdate. OnEnable and Update overwrite it while a bQueueList is
    /// set or the start delay is running, so a value set from outside lasts only when neither
    /// applies.
    /// </summary>
    public bool enableMoving;

    /// <summary>
    /// Seconds, counted down in Update with Time.deltaTime, for which movement is held off after
    /// each enable; zero or less gives no delay.
    /// </summary>
    public float startPauseTime;
    /// <summary>
    /// Selects UpdatePlatformWithLimitPayseControl instead of UpdatePlatform when not in one-way
    /// mode. The two flags below then hold a vertical platform at a limit until they are set back
    /// to false, which this class never does itself.
    /// </summary>
    public bool enableControlLimPause;
    /// <summary>
    /// Set true when the gated routine turns at the up limit, or at enable when the platform starts
    /// snapped there; while true the downward leg does not start.
    /// </summary>
    public bool upOrRightLimPause;
    /// <summary>
    /// Set true when the gated routine turns at the down limit, or at enable when the platform
    /// starts snapped there; while true the upward leg does not start.
    /// </summary>
    public bool downOrLeftLimPause;

    /// <summary>
    /// Reloaded from startPauseTime in Awake and in every OnEnable, so the start delay repeats on
    /// each enable.
    /// </summary>
    private float startPauseTimer;

    /// <summary>
    /// Initial direction at Awake and at each enable: true heads toward upLim (up, or right when
    /// horizontal), false toward downLim.
    /// </summary>
    public bool startMoveToUpOrRight = true;
    public Transform upLim; // 在平台物件底下用來抓上邊極限距離 子物件
    public Transform downLim; // 在平台物件底下用來抓下邊極限距離 子物件
    /// <summary>
    /// Only honoured when startMoveToUpOrRight is false; the platform is then snapped to the up or
    /// right limit during OnEnable.
    /// </summary>
    public bool startUpOrRightLimPosition; // 開始的時候是否要從上面的極限點開始，也就是右邊或上邊。
    /// <summary>
    /// Only honoured when startMoveToUpOrRight is true; the platform is then snapped to the down or
    /// left limit during OnEnable.
    /// </summary>
    public bool startDownOrLeftLimPosition; // 開始的時候是否要從下面的極限點開始，也就是左邊或下邊。
    /// <summary>
    /// Checked before horizonMove everywhere, so when both are true only the vertical axis is used
    /// and the x limits are never read.
    /// </summary>
    public bool verticalMove = true;        // 平台上下移動
    public bool horizonMove = false;        // 平台左右移動

    // one way move
    public bool leftMove = false;
    public bool rightMove = false;
    public bool upMove = false;
    public bool downMove = false;
    /// <summary>
    /// Derived in Awake as true when any one-way flag is set, and never set back to false. Clearing
    /// every one-way flag later therefore keeps one-way mode, and that step then sets nothing. The
    /// flags are tested in the order left, right, up, down, so only the first true one takes
    /// effect.
    /// </summary>
    private bool oneWayMove = false;

    /// <summary>
    /// Also turns on the per-step acceleration; with it off, each leg runs at its full speed from
    /// the first step.
    /// </summary>
    public bool isSlowing; // enable or disable slow when arrive lim
    /// <summary>
    /// Distance from the up limit, and for horizontal platforms from the right limit, inside which
    /// speed falls in proportion to the distance left.
    /// </summary>
    public float upSlowDistance = 1.0f;   
    /// <summary>
    /// Same slow zone for the down limit, and for horizontal platforms the left limit.
    /// </summary>
    public float downSlowDistance = 1.0f;    

    /// <summary>
    /// Target speeds in world units per second, written as Rigidbody2D velocity; they are positive
    /// magnitudes and the moving branch applies the sign.
    /// </summary>
    public float speedToRight = 5f;
    public float speedToLeft = 5f;
    public float speedToUp = 5f;
    public float speedToDown = 5f;

    /// <summary>
    /// Added to the current speed once per FixedUpdate and not scaled by time. From the reset value
    /// 0.5, with 0.5 per step and speed 5, it takes 9 steps to reach full speed (0.18 s at a 0.02 s
    /// fixed step).
    /// </summary>
    public float accelerationToRight = 0.5f;                           // 加速時的加速度 
    public float accelerationToLeft = 0.5f;                            // 加速時的加速度 
    public float accelerationToUp = 0.5f;                           // 加速時的加速度 
    public float accelerationToDown = 0.5f;                           // 加速時的加速度 

    /// <summary>
    /// Taken from this GameObject in Awake and used there without a check, so a Rigidbody2D must be
    /// attached.
    /// </summary>
    [HideInInspector]public Rigidbody2D rb;
    /// <summary>
    /// This object's Transform, used both to read the position and to snap it to a limit.
    /// </summary>
    [HideInInspector]public Transform t;

    /// <summary>
    /// Each pause is timed on the shared timer and ends on the first step where the timer exceeds
    /// the value; zero or less turns back on the arrival step.
    /// </summary>
    public float pauseTimeInRight = 0f;          // 在右邊時要停幾秒在到左邊
    public float pauseTimeInLeft = 0f;           // 在左邊時要停幾秒在到又邊
    public float pauseTimeInUp = 0f;             // 在上邊時要停幾秒在到下邊
    public float pauseTimeInDown = 0f;              // 在下邊時要停幾秒在到上邊

    /// <summary>
    /// Shared by all four ends. While parked at a limit it accumulates Time.deltaTime inside
    /// FixedUpdate, which is the fixed step, and it is reset only when a pause ends.
    /// </summary>
    private float timer = 0f;
    /// <summary>
    /// Always a non-negative magnitude, with the sign chosen by the branch. It is reset to 0.5 at
    /// every turn so the next leg starts slowly.
    /// </summary>
    private float vVelocity = 0f; // 目前速度
    /// <summary>
    /// Horizontal counterpart of vVelocity, used only by the horizonMove branches.
    /// </summary>
    private float hVelocity = 0f; // 目前速度
    private float targetFloor;
    /// <summary>
    /// World limits read once in Awake from the marker transforms; later moves of upLim or downLim
    /// do not change them.
    /// </summary>
    private float upLimit;
    /// <summary>
    /// Public so other code can read the bottom limit; it is set only when verticalMove is true.
    /// </summary>
    [HideInInspector]public float downLimit;
    private float leftLimit;
    private float rightLimit;
    /// <summary>
    /// Kept opposite to each other at all times. For horizontal platforms, moveToUp means toward
    /// the right limit and moveToDown toward the left.
    /// </summary>
    private bool moveToUp = false;
    private bool moveToDown = false;
    private bool pauseToUp = false;
    private bool pauseToDown = false;
    /// <summary>
    /// Captured in Awake and restored at every enable, before any snapping to a limit.
    /// </summary>
    private Vector2 startPosition;

    /// <summary>
    /// Optional, and every use checks for null. It plays at pitch 1 on legs toward up or right and
    /// at 0.95 toward down or left.
    /// </summary>
    public AudioSource sor;
    /// <summary>
    /// Record which leg's sound is playing, so Play is called once per leg instead of every step
    /// and Stop only when a sound is playing.
    /// </summary>
    [HideInInspector] public bool playSoundUp;
    [HideInInspector] public bool playSoundDown;



    // Use this for initialization
    void Awake () {

        if (isQueueListed) {
            bQueueList = GetComponent<ButtonQueueList>();
        }

        rb = GetComponent<Rigidbody2D> ();
        t = GetComponent<Transform> ();
        // Velocity is zeroed and the body forced Kinematic so the platform starts parked; the
        // shuttle routines make it Dynamic only while travelling.
        if (rb.bodyType != RigidbodyType2D.Kinematic) {
            rb.velocity = Vector2.zero;
        }
        rb.bodyType = RigidbodyType2D.Kinematic;
        // Saved so OnEnable can put the platform back here each time it is re-enabled.
        startPosition = t.position;
        if (startMoveToUpOrRight) {
            // 一開始是往上走
            moveToUp = true;
            moveToDown = false;
        } else {
            // 一開始是往下走
            moveToUp = false;
            moveToDown = true;
        }
        pauseToUp = false;
        pauseToDown = false;
        // upLim supplies the up or right bound and downLim the down or left bound. Only the axis
        // in use is read, and the other pair stays at zero.
        if (verticalMove) {
            upLimit = upLim.position.y;
            downLimit = downLim.position.y;
        } else if (horizonMove) {
            rightLimit = upLim.position.x;
            leftLimit = downLim.position.x;
        }
       


        // one Way move
        if (leftMove || rightMove || downMove || upMove) {
            oneWayMove = true;
        }

        startPauseTimer = startPauseTime;






    }

    /// <summary>
    /// Runs after Awake on the first enable and again whenever the component or object is
    /// re-enabled, returning the platform to its start state.
    /// </summary>
    private void OnEnable() {

        playSoundUp = false;
        playSoundDown = false;

        // The start position is applied first so that the limit snapping below can override it.
        t.position = startPosition;
        if (startMoveToUpOrRight) {
            // 一開始是往上走
            moveToUp = true;
            moveToDown = false;
        }
        else {
            // 一開始是往下走
            moveToUp = false;
            moveToDown = true;
        }
         pauseToUp = false;
        pauseToDown = false;

        // Without a queue the platform may move at once; with one it waits for the queue, which
        // Update keeps rechecking.
        if (bQueueList) {
            if (bQueueList.isQueueCompleted) {
                enableMoving = true;
            }
            else {
                enableMoving = false;
            }
        } else {
            enableMoving = true;
        }

        startPauseTimer = startPauseTime;

        // Snapping applies only when the chosen start limit is the end the platform leaves from,
        // for example starting at the bottom while moving up. With gating on, the matching pause
        // flag then holds it there. If both start-position flags are set, the first case is used
        // when moving up and the second when moving down.
        if (startDownOrLeftLimPosition && startMoveToUpOrRight) {
            if (verticalMove) {
                t.position = new Vector2(t.position.x, downLimit);
            }
            if (horizonMove) {
                t.position = new Vector2(leftLimit, t.position.y);
            }
            if (enableControlLimPause) {
                downOrLeftLimPause = true;
            }
        }
        else if (startUpOrRightLimPosition && startMoveToUpOrRight == false) {
            if (verticalMove) {
                t.position = new Vector2(t.position.x, upLimit);
            }
            if (horizonMove) {
                t.position = new Vector2(rightLimit, t.position.y);
            }
            if (enableControlLimPause) {
                upOrRightLimPause = true;
            }
        }

    }

    /// <summary>
    /// Lets other scripts rerun the enable-time reset without disabling the component.
    /// </summary>
    public void OnEnableOutSide() {
        OnEnable();
    }


    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // 監控是否完成按鈕任務
        if (bQueueList) {
            // Rechecked every frame, so the platform stops as soon as the queue reports incomplete
            // and resumes once it completes.
            if (bQueueList.isQueueCompleted) {
                enableMoving = true;
            }
            else {
                enableMoving = false;
            }
        }
        // The start delay overrides the queue: enableMoving is forced false until the timer runs
        // out, then set true for that frame, and with a queue the next frame's check reapplies the
        // queue state. For example, startPauseTime 1.5 holds the platform for about 1.5 seconds of
        // frames.
        if (startPauseTimer > 0) {
            enableMoving = false;
            startPauseTimer -= Time.deltaTime;
            if (startPauseTimer <= 0) {
                enableMoving = true;
            } 
        }
	}
    
    /// <summary>
    /// Runs one stepping routine per physics step, chosen in the order one-way, gated, plain. When
    /// movement is disabled, the body is parked Kinematic and any playing sound is stopped.
    /// </summary>
    private void FixedUpdate() {
        


        if (enableMoving) {
            if (oneWayMove) {
                UpdateOneWayMovePlatform();
            }
            else if(enableControlLimPause){
                UpdatePlatformWithLimitPayseControl();
            }
            else {
                UpdatePlatform();
            }
                    
        }
        else {
            
            // Parking mid-leg keeps the direction flags and the current speed, so the leg carries
            // on when movement is enabled again.
            rb.bodyType = RigidbodyType2D.Kinematic;
            if (sor) {
                if (playSoundUp) {
                    playSoundUp = false;
                    playSoundDown = false;
                    sor.Stop();
                }
                if (playSoundDown) {
                    playSoundUp = false;
                    playSoundDown = false;
                    sor.Stop();
                }
            }
        }
        
        // A Kinematic body still moves by its velocity, so a parked body has it cleared here.
        if (rb.bodyType == RigidbodyType2D.Kinematic)
            rb.velocity = Vector2.zero;
    }

    /// <summary>
    /// Writes a constant velocity every step in the first one-way direction that is set. There is
    /// no limit check, so the platform keeps going as long as movement is enabled.
    /// </summary>
    private void UpdateOneWayMovePlatform() {
        
        if (leftMove) {
            rb.bodyType = RigidbodyType2D.Dynamic;
            rb.velocity = new Vector2(-speedToLeft,0);
        }
        else  if (rightMove) {
            rb.bodyType = RigidbodyType2D.Dynamic;
            rb.velocity = new Vector2(speedToRight, 0);
        }
        else if (upMove) {
            rb.bodyType = RigidbodyType2D.Dynamic;
            rb.velocity = new Vector2(0, speedToUp);
        }
        else if (downMove) {
            rb.bodyType = RigidbodyType2D.Dynamic;
            rb.velocity = new Vector2(0, -speedToDown);
        }

    }

    /// <summary>
    /// Shuttles between the two limits on one axis. Each step toward a limit either accelerates,
    /// slows near the limit, or runs at full speed. At the limit it snaps, parks, waits out the
    /// pause, then reverses and resets the speed to 0.5.
    /// </summary>
    private void UpdatePlatform() {
        if (verticalMove) {
            if (moveToUp) {
                // Strict comparison, so exactly reaching upLimit counts as arrival.
                if (t.position.y < upLimit) {
                    if (isSlowing) {
                        // Outside the slow zone the speed grows by one acceleration step and is
                        // clamped to speedToUp.
                        if ((upLimit - t.position.y) > upSlowDistance) {
                            if (vVelocity < speedToUp) {
                                vVelocity += accelerationToUp;
                                if (vVelocity > speedToUp) {
                                    vVelocity = speedToUp;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            // Velocity is reassigned every step, so anything acting on the Dynamic
                            // body between steps is overwritten.
                            rb.velocity = new Vector2(0, vVelocity);
                            
                            // Plays once at the start of the leg; the flag keeps later steps from
                            // restarting it.
                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                        else {

                            // Inside the slow zone speed is proportional to the distance left:
                            // upLimit 10, y 9.5, upSlowDistance 1 and speedToUp 5 give 0.5/1*5 =
                            // 2.5. The 0.5 floor keeps the platform moving near the limit; y 9.95
                            // gives 0.25, which is raised to 0.5.
                            vVelocity = ((upLimit - t.position.y) / upSlowDistance) * speedToUp;
                            if (vVelocity < 0.5f) {
                                vVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, vVelocity);
                            
                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        // Without slowing the body moves at full speed and can pass the limit by
                        // up to one step's travel before the snap below pulls it back.
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedToUp);


                        if (sor && playSoundUp == false) {
                            playSoundUp = true;
                            playSoundDown = false;
                            sor.pitch = 1;
                            sor.Play();
                        }
                    }
                    
                }
                else {
                    // 到達上位置
                    if (rb.velocity.y != 0) {
                        // Runs only on the first step at the limit, while the body still has
                        // velocity. After that, FixedUpdate keeps the Kinematic velocity at zero,
                        // so the snap and Stop happen once per arrival.
                        t.position = new Vector2(t.position.x, upLimit);
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;


                        if (sor) {
                            if (playSoundUp) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }

                    }
                    // With a pause the shared timer counts it out; without one the direction flips
                    // in this same step and the next step starts the down leg.
                    if (pauseTimeInUp > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInUp) {
                            timer = 0f;
                            moveToUp = false;
                            moveToDown = true;
                            vVelocity = 0.5f ; // 重制上升速度
                        }
                    }
                    else {
                        moveToUp = false;
                        moveToDown = true;
                        vVelocity = 0.5f; // 重制上升速度
                    }


                }
            }
            else if (moveToDown) {
                // Mirror of the upward leg with the velocity negated, using downSlowDistance,
                // speedToDown and accelerationToDown, and pitch 0.95 for the sound.
                if (t.position.y > downLimit) {

                    if (isSlowing) {
                        if ((t.position.y - downLimit) > downSlowDistance) {
                            if (vVelocity < speedToDown) {
                                vVelocity += accelerationToDown;
                                if (vVelocity > speedToDown) {
                                    vVelocity = speedToDown;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, -vVelocity);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                        else {
                            // Example: downLimit 0, y 0.4, downSlowDistance 1 and speedToDown 5
                            // give 0.4*5 = 2.0, applied as a velocity of -2.0.
                            vVelocity = ((t.position.y - downLimit) / downSlowDistance) * speedToDown;
                            if (vVelocity < 0.5f) {
                                vVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, -vVelocity);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, -speedToDown);

                        if (sor && playSoundDown == false) {
                            playSoundUp = false;
                            playSoundDown = true;
                            sor.pitch = 0.95f;
                            sor.Play();
                        }
                    }
                    
                }
                else {
                    // 到達下位置
                    if (rb.velocity.y != 0) {
                        // Same one-time snap, park and Stop as at the top, triggered while
                        // velocity.y is still nonzero.
                        t.position = new Vector2(t.position.x, downLimit);
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor) {
                            if (playSoundDown) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }
                    }
                    if (pauseTimeInDown > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInDown) {
                            timer = 0f;
                            moveToUp = true;
                            moveToDown = false;
                            vVelocity = 0.5f; // 重制上升速度
                        }
                    }
                    else {
                        moveToUp = true;
                        moveToDown = false;
                        vVelocity = 0.5f; // 重制上升速度
                    }

                }
            }
        }
        else if (horizonMove) {
            // Reuses moveToUp for rightward travel and moveToDown for leftward travel, with
            // hVelocity, upSlowDistance for the right end and downSlowDistance for the left.
            if (moveToUp) {
                if (t.position.x < rightLimit) {

                    if (isSlowing) {
                        if ((rightLimit - t.position.x) > upSlowDistance) {
                            if (hVelocity < speedToRight) {
                                hVelocity += accelerationToRight;
                                if (hVelocity > speedToRight) {
                                    hVelocity = speedToRight;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(hVelocity, 0);

                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                        else {

                            // Example: rightLimit 6, x 5.2, upSlowDistance 1 and speedToRight 4
                            // give 0.8*4 = 3.2, with the same 0.5 floor.
                            hVelocity = ((rightLimit - t.position.x) / upSlowDistance) * speedToRight;
                            if (hVelocity < 0.5f) {
                                hVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(hVelocity, 0);

                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(speedToRight, 0);

                        if (sor && playSoundUp == false) {
                            playSoundUp = true;
                            playSoundDown = false;
                            sor.pitch = 1;
                            sor.Play();
                        }
                    }
                }
                else {
                    // 到達右位置
                    if (rb.velocity.x != 0) {
                        // One-time snap at the right limit, tested on velocity.x.
                        t.position = new Vector2(rightLimit, t.position.y);
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor) {
                            if (playSoundUp) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }
                    }
                    if (pauseTimeInRight > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInRight) {
                            timer = 0f;
                            moveToUp = false;
                            moveToDown = true;
                            hVelocity = 0.5f; // 重制上升速度
                        }
                    }
                    else {
                        moveToUp = false;
                        moveToDown = true;
                        hVelocity = 0.5f; // 重制上升速度
                    }


                }
            }
            else if (moveToDown) {
                // The leftward leg mirrors the rightward one with the velocity negated.
                if (t.position.x > leftLimit) {
                    
                    if (isSlowing) {
                        if ((t.position.x - leftLimit) > downSlowDistance) {
                            if (hVelocity < speedToLeft) {
                                hVelocity += accelerationToLeft;
                                if (hVelocity > speedToLeft) {
                                    hVelocity = speedToLeft;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(-hVelocity, 0);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                        else {
                            hVelocity = ((t.position.x - leftLimit) / downSlowDistance) * speedToLeft;
                            if (hVelocity < 0.5f) {
                                hVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(-hVelocity, 0);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(-speedToLeft, 0);

                        if (sor && playSoundDown == false) {
                            playSoundUp = false;
                            playSoundDown = true;
                            sor.pitch = 0.95f;
                            sor.Play();
                        }
                    }
                    
                }
                else {
                    // 到達左位置
                    if (rb.velocity.x != 0) {
                        // One-time snap at the left limit, tested on velocity.x.
                        t.position = new Vector2(leftLimit, t.position.y );
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor) {
                            if (playSoundDown) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }
                    }
                    if (pauseTimeInLeft > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInLeft) {
                            timer = 0f;
                            moveToUp = true;
                            moveToDown = false;
                            hVelocity = 0.5f; // 重制上升速度
                        }
                    }
                    else {
                        moveToUp = true;
                        moveToDown = false;
                        hVelocity = 0.5f; // 重制上升速度
                    }
                    
                }
            }


        }
    }


    /// <summary>
    /// Same stepping as UpdatePlatform, except that each vertical leg is also gated. After a turn
    /// at a limit the matching pause flag is set, and the next leg starts only once that flag is
    /// false. The horizontal branch neither reads nor sets the flags, so it steps like
    /// UpdatePlatform's horizontal branch.
    /// </summary>
    private void UpdatePlatformWithLimitPayseControl() {
        if (verticalMove) {
            // When the platform is heading up but downOrLeftLimPause is true, this test fails and
            // so does the down test. Nothing runs, and the body stays parked where it arrived.
            if (moveToUp && downOrLeftLimPause == false) {
                if (t.position.y < upLimit) {

                    if (isSlowing) {
                        if ((upLimit - t.position.y) > upSlowDistance) {
                            if (vVelocity < speedToUp) {
                                vVelocity += accelerationToUp;
                                if (vVelocity > speedToUp) {
                                    vVelocity = speedToUp;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, vVelocity);

                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                        else {

                            vVelocity = ((upLimit - t.position.y) / upSlowDistance) * speedToUp;
                            if (vVelocity < 0.5f) {
                                vVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, vVelocity);

                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, speedToUp);


                        if (sor && playSoundUp == false) {
                            playSoundUp = true;
                            playSoundDown = false;
                            sor.pitch = 1;
                            sor.Play();
                        }
                    }

                }
                else {
                    // 到達上位置
                    if (rb.velocity.y != 0) {
                        t.position = new Vector2(t.position.x, upLimit);
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;


                        if (sor) {
                            if (playSoundUp) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }

                    }
                    if (pauseTimeInUp > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInUp) {
                            timer = 0f;
                            moveToUp = false;
                            moveToDown = true;
                            vVelocity = 0.5f; // 重制上升速度
                            // Set after the pause, so this hold comes on top of pauseTimeInUp; the
                            // down leg waits until the flag is false.
                            upOrRightLimPause = true;
                        }
                    }
                    else {
                        moveToUp = false;
                        moveToDown = true;
                        vVelocity = 0.5f; // 重制上升速度
                        upOrRightLimPause = true;
                    }


                }
            }
            else if (moveToDown && upOrRightLimPause == false) {
                // Reached only while upOrRightLimPause is false.
                if (t.position.y > downLimit) {

                    if (isSlowing) {
                        if ((t.position.y - downLimit) > downSlowDistance) {
                            if (vVelocity < speedToDown) {
                                vVelocity += accelerationToDown;
                                if (vVelocity > speedToDown) {
                                    vVelocity = speedToDown;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, -vVelocity);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                        else {
                            vVelocity = ((t.position.y - downLimit) / downSlowDistance) * speedToDown;
                            if (vVelocity < 0.5f) {
                                vVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(0, -vVelocity);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(0, -speedToDown);

                        if (sor && playSoundDown == false) {
                            playSoundUp = false;
                            playSoundDown = true;
                            sor.pitch = 0.95f;
                            sor.Play();
                        }
                    }

                }
                else {
                    // 到達下位置
                    if (rb.velocity.y != 0) {
                        t.position = new Vector2(t.position.x, downLimit);
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor) {
                            if (playSoundDown) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }
                    }
                    if (pauseTimeInDown > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInDown) {
                            timer = 0f;
                            moveToUp = true;
                            moveToDown = false;
                            vVelocity = 0.5f; // 重制上升速度
                            // Holds the platform at the bottom until downOrLeftLimPause is false.
                            downOrLeftLimPause = true;
                        }
                    }
                    else {
                        moveToUp = true;
                        moveToDown = false;
                        vVelocity = 0.5f; // 重制上升速度
                        downOrLeftLimPause = true;
                    }

                }
            }
        }
        else if (horizonMove) {
            if (moveToUp) {
                if (t.position.x < rightLimit) {

                    if (isSlowing) {
                        if ((rightLimit - t.position.x) > upSlowDistance) {
                            if (hVelocity < speedToRight) {
                                hVelocity += accelerationToRight;
                                if (hVelocity > speedToRight) {
                                    hVelocity = speedToRight;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(hVelocity, 0);

                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                        else {

                            hVelocity = ((rightLimit - t.position.x) / upSlowDistance) * speedToRight;
                            if (hVelocity < 0.5f) {
                                hVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(hVelocity, 0);

                            if (sor && playSoundUp == false) {
                                playSoundUp = true;
                                playSoundDown = false;
                                sor.pitch = 1;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(speedToRight, 0);

                        if (sor && playSoundUp == false) {
                            playSoundUp = true;
                            playSoundDown = false;
                            sor.pitch = 1;
                            sor.Play();
                        }
                    }
                }
                else {
                    // 到達右位置
                    if (rb.velocity.x != 0) {
                        t.position = new Vector2(rightLimit, t.position.y);
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor) {
                            if (playSoundUp) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }
                    }
                    if (pauseTimeInRight > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInRight) {
                            timer = 0f;
                            moveToUp = false;
                            moveToDown = true;
                            hVelocity = 0.5f; // 重制上升速度
                        }
                    }
                    else {
                        moveToUp = false;
                        moveToDown = true;
                        hVelocity = 0.5f; // 重制上升速度
                    }


                }
            }
            else if (moveToDown) {
                if (t.position.x > leftLimit) {

                    if (isSlowing) {
                        if ((t.position.x - leftLimit) > downSlowDistance) {
                            if (hVelocity < speedToLeft) {
                                hVelocity += accelerationToLeft;
                                if (hVelocity > speedToLeft) {
                                    hVelocity = speedToLeft;
                                }
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(-hVelocity, 0);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                        else {
                            hVelocity = ((t.position.x - leftLimit) / downSlowDistance) * speedToLeft;
                            if (hVelocity < 0.5f) {
                                hVelocity = 0.5f;
                            }
                            // 先加速後減速
                            rb.bodyType = RigidbodyType2D.Dynamic;
                            rb.velocity = new Vector2(-hVelocity, 0);

                            if (sor && playSoundDown == false) {
                                playSoundUp = false;
                                playSoundDown = true;
                                sor.pitch = 0.95f;
                                sor.Play();
                            }
                        }
                    }
                    else {
                        rb.bodyType = RigidbodyType2D.Dynamic;
                        rb.velocity = new Vector2(-speedToLeft, 0);

                        if (sor && playSoundDown == false) {
                            playSoundUp = false;
                            playSoundDown = true;
                            sor.pitch = 0.95f;
                            sor.Play();
                        }
                    }

                }
                else {
                    // 到達左位置
                    if (rb.velocity.x != 0) {
                        t.position = new Vector2(leftLimit, t.position.y);
                        rb.velocity = Vector2.zero;
                        rb.bodyType = RigidbodyType2D.Kinematic;

                        if (sor) {
                            if (playSoundDown) {
                                playSoundUp = false;
                                playSoundDown = false;
                                sor.Stop();
                            }
                        }
                    }
                    if (pauseTimeInLeft > 0f) {
                        timer += Time.deltaTime;
                        if (timer > pauseTimeInLeft) {
                            timer = 0f;
                            moveToUp = true;
                            moveToDown = false;
                            hVelocity = 0.5f; // 重制上升速度
                        }
                    }
                    else {
                        moveToUp = true;
                        moveToDown = false;
                        hVelocity = 0.5f; // 重制上升速度
                    }

                }
            }


        }
    }

    /// <summary>
    /// Swaps the direction of the current leg at once; because the two flags are always opposite,
    /// toggling both keeps them opposite. Only vVelocity is reset to 0.5. A horizontal platform
    /// keeps its current hVelocity, and the shared timer is not cleared.
    /// </summary>
    public void ReverseMove () {
        moveToUp = !moveToUp;
        moveToDown = !moveToDown;
        vVelocity = 0.5f;
    }

    /// <summary>
    /// Report the current leg's direction; for horizontal platforms, up means right and down means
    /// left.
    /// </summary>
    public bool GetMoveToDown() {
        return moveToDown;
    }

    public bool GetMoveToUp () {
        return moveToUp;
    }

    

}
