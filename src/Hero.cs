/*
 * Runs a 2D platformer character that Unity drives through Update, FixedUpdate and the collision
 * callbacks. Update turns button input into smoothed axes, probes the ground, ceiling and stairs,
 * and sets the mode flags: jumps, ladder grabs, the action button for pushing, pulling and
 * consoles, running and tool changes. FixedUpdate turns those flags into Rigidbody velocity,
 * adding the speeds of the ground body, konveerSpeed and airForceSpeed, animates levers and
 * control pults, switches between standing and crawling colliders, and counts falls and health.
 * Collisions, falls and health loss call Death, which swaps the live body for a corpse and
 * deactivates this object. OnEnable resets nearly every field, so re-enabling the object acts as a
 * respawn.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using UnityChan;


public class Hero : MonoBehaviour
{
    /// <summary>
    /// When true, FixedUpdate cuts gravityScale from 10 to 4 while a jump is airborne with vertical
    /// speed inside ±1.5, which stretches the top of the arc.
    /// </summary>
    public bool isSlowJumpPick = true;
    bool enableDoubleJump = false;
    float doubleJumpForce = 100000;

    [HeaderAttribute("=======================")]
    // Направление персонажа
    public bool isFacingRight = true;
    // После запуска Квеста нельзя отходить от основного пульта или панели
    public bool isFixedOnPulting = true;
    /// <summary>
    /// Used only as the radius of the ceiling circle test; the ground test is a box 1.4 units wide.
    /// </summary>
    public float groundRadius = 0.3f;

    /// <summary>
    /// Set when a ground or grace jump fires and cleared together with isHaveJumped when the hero
    /// lands.
    /// </summary>
    private bool firstJumpIsDone = false;
    private bool secondJumpIsDone = false;
    private bool falling = false;
    /// <summary>
    /// Seconds of downward motion allowed before a landing can kill. _tmrFall is the live
    /// countdown: FixedUpdate lowers it while falling, and OnEnable, a safe landing, a ladder grab
    /// and a jet start refill it from this value.
    /// </summary>
    public float tmrFall;
    [HideInInspector] public float _tmrFall;

    public MainScriptUI scrMainUI;

    /// <summary>
    /// Awake overwrites this on each wake-up, so with several heroes the last one awakened is the
    /// one other code reaches; Update also reads instance.colStand for the ceiling test.
    /// </summary>
    public static Hero instance;                    //как обычно синглетон
    /// <summary>
    /// Copied from scrHint in Awake so that OnEnable, which runs after Awake, can already use it to
    /// wire the hint back to this hero.
    /// </summary>
    public static Hint instHint;                    //подсказка в главном меню кнопкой
    public Hint scrHint;

    public float jumpForce;
    public float speed;
    /// <summary>
    /// startPos1 and startPos2 are the resting local positions of the two eyes; the A, B and C
    /// pairs are three glance poses that Update picks at random.
    /// </summary>
    private Vector2 startPos1 = new Vector2(0.895f, -0.15f);
    private Vector2 startPos2 = new Vector2(1.134f, -0.689f);
    private Vector2 epos1A = new Vector2(0.813f, 0.075f);
    private Vector2 epos2A = new Vector2(1.083f, -0.513f);
    private Vector2 epos1B = new Vector2(0.728f, -0.102f);
    private Vector2 epos2B = new Vector2(1.004f, -0.641f);
    private Vector2 epos1C = new Vector2(0.684f, 0.098f);
    private Vector2 epos2C = new Vector2(0.988f, -0.507f);
    /// <summary>
    /// True while the eyes are in the glance part of their cycle; tmrLook counts down to the next
    /// pose change.
    /// </summary>
    private bool lookstright = true;
    private float tmrLook = 10f;
    private int animCount = 45;
    /// <summary>
    /// speed eases between speedWalk and speedRun in FixedUpdate. The grounded inertia formula
    /// divides by speedRun minus speedWalk, so the two must differ.
    /// </summary>
    public float speedWalk;
    public float speedRun;
    public float speedPush;
    /// <summary>
    /// Vertical climbing speed, multiplied by the rounded raw vertical axis, so the hero climbs at
    /// full rate or stands still.
    /// </summary>
    public float speedLedder;
    /// <summary>
    /// Recomputed each grounded physics step from the current speed, so this start value is only
    /// used before the first grounded step.
    /// </summary>
    private float aInertion = 0.15f;

    /// <summary>
    /// Number of physics steps after leaving the ground during which a jump is still accepted,
    /// provided no jump has been made yet.
    /// </summary>
    int graceLimit = 12;
    [HideInInspector]
    public bool b_runBtnUp = true;
    /// <summary>
    /// Remembers the last walking direction so that a reversal resets speed to speedWalk and the
    /// run has to build up again.
    /// </summary>
    private bool isRightSideWalk = true;

    [HeaderAttribute("==заголовкашобнезабыц==")]
    public bool noTools = false;                    //--------
    [HeaderAttribute("==квестовое==")]
    public bool[] keys;                             //прога для показа квестовых предметов
    public Image[] imgKeys;
    public Transform[] tranImKeys;

    public Animator anim;                           //компоненты
    public Animator animUI;
    public Rigidbody2D rb;
    /// <summary>
    /// The pushable body the hero is touching; the pull joint connects to it and PullOff clears it.
    /// Flip and the action code read its position without a null check, so push must only be true
    /// while this is set.
    /// </summary>
    public Rigidbody2D curpushRB;
    /// <summary>
    /// Rigidbody of the surface underfoot. FixedUpdate measures it each step so the hero rides
    /// moving ground; null gives a ground speed of zero.
    /// </summary>
    public Rigidbody2D groundRB;
    /// <summary>
    /// Recomputed every Update from the ground box; the previous value is used first to detect
    /// landing and takeoff in the same frame.
    /// </summary>
    public bool isGrounded;                         //проверка на грунт
    public bool isCeiling;                          //проверка на потолок
    private bool isStandOnStairs;                   //нахождении на лестнице (для движения по лестницы)
    public Transform groundCheck;                   //передняя часть чела
    public Transform ceilingCheck;                  //верхняя часть чела
    public LayerMask whatIsGround;                  //слой земли
    public LayerMask whatisCeiling;                 //слой потолка
    public LayerMask whatIsStairs;                  //слои лестниц

    /// <summary>
    /// The last two x positions of groundRB, one physics step apart. Their difference gives the
    /// distance the ground really moved; the start values only matter until resetGroundPosition or
    /// the first sample.
    /// </summary>
    float groundPosXbefore = -10f;
    float groundPosXnow = 10f;

    /// <summary>
    /// moveHor and moveVer are smoothed axes in [-1, 1], stepped by 0.075 per Update frame toward
    /// the sign of the input.
    /// </summary>
    public float moveHor;                           //движение по горизонтали
    public float moveVer;                           //движение по вертикали

    public GameObject shadow;                       //тень
    public GameObject morg;                         //что творится дома в панике девушков
    public GameObject halfblink;                    //мини-моргалка
    /// <summary>
    /// Blink cycle: morg is shown for shuttime seconds, then hidden for a random whole 1 to 4
    /// seconds, since Random.Range with ints excludes the upper bound 5.
    /// </summary>
    public float timer;
    public float shuttime;
    public bool mig;
    public SpringManager sprMan;                    //то что заставляет прыгать косы при передвижении

    /// <summary>
    /// 0 is the bare hand, 1 the key in hand and 2 the hammer in hand; StateChange cycles it and
    /// keeps curCol matching.
    /// </summary>
    public int state;                               //режим руки (молоток, ключ, гаечный ключ)
    public GameObject ham, key;                     //объектики
    public GameObject hamINHAND, keyINHAND;

    /// <summary>
    /// True while the action animation or a pull is running; cleared on release, on takeoff and by
    /// DoNotOnPulting.
    /// </summary>
    public bool act;
    public BoxCollider2D colHand;                   //коллиюжны рук
    public BoxCollider2D colHam;
    public BoxCollider2D colKey;
    /// <summary>
    /// The collider of the current tool; ActionTriggerSetOnn enables it and the release paths
    /// disable it.
    /// </summary>
    public BoxCollider2D curCol;

    /// <summary>
    /// Only one of colStand and colCrawl is meant to be enabled; FixedUpdate swaps them when
    /// crouching or standing up.
    /// </summary>
    public PolygonCollider2D colStand;              //Обычная
    public PolygonCollider2D colCrawl;              //Присед

    /// <summary>
    /// push marks contact with a pushable; pulling marks that hjPull is attached to curpushRB.
    /// </summary>
    public bool push;                               //объект передвигается?
    public bool pulling;
    public HingeJoint2D hjPull;

    /// <summary>
    /// ledder means the hero is at a ladder, ledding that the hero is climbing it, and ledjump that
    /// the hero has left it with a jump. Grab checks compare the hero's y to ledlimUp minus 6 and
    /// ledlimDown minus 5.
    /// </summary>
    public bool ledder;                             //на лестнице?
    public bool ledding;                            //по лестнице движется?
    public bool ledjump;                            //прыжок с лестницы?
    public Ledder scrled;
    public Transform ledlimUp;                      //верхний предел лестницы
    public Transform ledlimDown;                    //нижний
    /// <summary>
    /// Snap point for ladders and consoles; the ladder grab copies only its x, consoles copy the
    /// whole position.
    /// </summary>
    public Transform targetMain;                    //точка регулировки чела
    /// <summary>
    /// The facing a ladder or console requires; when isFacingRight disagrees, the hero is flipped
    /// on grab.
    /// </summary>
    public bool right;

    /// <summary>
    /// onPult means a console is in reach and onPulting that it is being worked; while onPulting,
    /// FixedUpdate skips walking and drives the lever or pult instead.
    /// </summary>
    public bool onPult;                             //возле приборной панели?
    public bool onPulting;                          //за пультом?
    public Katalka kat;
    public Vezdehod vez;

    public Transform hand;                          //рука (для кнопки)

    public ParticleSystem psSmokeOnce;
    public ParticleSystem psJet;
    public ParticleSystem psJetDeath;
    /// <summary>
    /// jet enables the jetpack and fly is true while it is thrusting with Jump held; forceJet is
    /// the fixed vertical speed during thrust.
    /// </summary>
    public bool jet;
    public bool fly;
    public float forceJet;

    /// <summary>
    /// At most one console is serviced per frame in the physics step: the lever is checked before
    /// controlPult, and zavodPult only takes part when the console is grabbed.
    /// </summary>
    public Lever lever;                             //рычаг
    public ControlPult controlPult;
    public PultZavodPuzzle zavodPult;

    public CameraNovem scrCam;                      //скрипт камеры
    public Transform trCameraTarget;                //позиция основного камеры

    public bool isDeath;                            //ну ты и кекс
    public GameObject deathHero;                    //тушка вправо
    public GameObject deathHeroLeft;                //тушка влево
    public GameObject deathKey;                     //трупный ключ
    public GameObject deathHammer;                  //труп молотка
    public Rigidbody2D rbdeathHero;                 //ригидбадинамик тушки
    public Rigidbody2D rbdeathHeroLeft;
    /// <summary>
    /// Point where both corpses and the dropped tools are placed on death.
    /// </summary>
    public Transform deathPos;                      //места стоп труповок из-за проделок физических

    /// <summary>
    /// Collider of the object that killed the hero. Collisions between it and every corpse collider
    /// are ignored so the corpse is not pushed around by it, and OnEnable restores them.
    /// </summary>
    private Collider2D ignoreCollider2D;            //убивающий сияющий боком чела игнорируемое основной физикой

    public StairWalkThroughScript scrStairWalk;     //огда чел стоит на лестнице 1, и есть та, что проваливается

    public ParticleSystem psUI;                     //пыльца что летит в UI
    public ParticleSystem psInterObjGet;            //пыльца на месте сбора квестовой фигни

    public bool isCrawling;                         //сидя ли?
    public GameObject pnlDeath;                     //похороны без тела

    public AudioSource sorPushPull;                 //шумы
    public bool sndPushPull = false;
    public AudioSource sorJet;
    public AudioClip sndJetStart;
    public Transform eye1;
    public Transform eye2;

    
    /// <summary>
    /// Outfit index 0 to 3, applied to the meshes and accessories in OnEnable.
    /// </summary>
    [HeaderAttribute("СКИНЫ, 0-главный, 1-голый")]
    public int skin = 0;                            //тут номер наряда ставить на объекте-родителе с с MeshAnim
    public Anima2D.SpriteMeshAnimation[] sprmesh;   //массив мешей анимации

    public GameObject pocket;                       //карман
    public GameObject remen;                        //ремень
    public GameObject remen2;
    public GameObject hatremen;
    public GameObject hatorange;

    /// <summary>
    /// Seconds left before the button hint picture appears; only counted while tmrHintON is true.
    /// </summary>
    public float timerOFHINT = 0f;                  //таймер подсказки кнопкой
    public Text txtTimer;
    public bool tmrHintON;
    public ParticleSystem psHintLamp;

    public Animator deathmusicanim;                 //эфекты смерти

    /// <summary>
    /// Ranges from 0 to 100; healthUpdate drains it by 10 per physics step in danger and refills it
    /// by 1 otherwise.
    /// </summary>
    public int healthPoint = 100;                   //хп

    private float jumpForceX;
    /// <summary>
    /// jumpSideRight and jumpSideLeft give the direction of the last jump; after landing, calmSpeed
    /// carries leftover momentum that way.
    /// </summary>
    private bool jumpSideRight;
    private bool jumpSideLeft;
    /// <summary>
    /// Side opposite the facing at the moment the pull joint was made; input toward the box
    /// releases the pull.
    /// </summary>
    private bool pullingSideRight;
    private bool pullingSideLeft;
    /// <summary>
    /// Set by any ground, grace or ladder jump and cleared on landing; it blocks a second grace
    /// jump and switches on the slow jump top.
    /// </summary>
    private bool isHaveJumped;
    /// <summary>
    /// Set on an Action press when a pull may start; the joint is created later in the same Update,
    /// and release or takeoff clears it.
    /// </summary>
    private bool isEnableCreateJoint;
    /// <summary>
    /// Set to 20 on a sideways ladder jump and counted down per physics step, so the hero cannot
    /// re-grab the ladder before it runs out.
    /// </summary>
    private int jumpFromLedderCount;
    /// <summary>
    /// leverParameter and buttonParameter are the values sent to the animator and written back to
    /// the lever or pult, in [-1, 1].
    /// </summary>
    public float leverParameter;
    public float buttonParameter;
    /// <summary>
    /// leverFixParameter is the lever position being moved by input; leverSidePush is the held push
    /// direction (1, -1 or 0), shared by the lever and the pult code.
    /// </summary>
    private float leverFixParameter;
    private float leverSidePush;
    /// <summary>
    /// Velocity of the ladder's parent body, added while climbing so a moving ladder carries the
    /// hero; the y part is also taken out of the vSpeed animator value.
    /// </summary>
    private float ledderParentSpeed;
    private float ledderParentSpeedY;
    private Vector2 equilibriumForce;
    private float equilibriumForceY;
    /// <summary>
    /// Horizontal input eased at a rate that depends on run speed on the ground and jumps by 0.35
    /// in the air; grounded walking velocity is scaled by it.
    /// </summary>
    public float moveInertionHor;
    /// <summary>
    /// How far below groundCheck the ground box reaches: 0.5 while standing on a body moving down,
    /// 0.1 otherwise.
    /// </summary>
    private float yDistanceGroundCheck;
    /// <summary>
    /// Set on the first downward physics step in the air, which also stores startFallingPoint;
    /// FallingDeathCheck measures the drop from there and clears it.
    /// </summary>
    private bool isFalling;
    private Vector2 startFallingPoint;
    private Vector2 finalFallingPoint;
    /// <summary>
    /// graceTime is true during the short window after leaving ground; graceTimer counts its
    /// physics steps up to graceLimit.
    /// </summary>
    private bool graceTime;
    private int graceTimer;
    [HideInInspector]
    public bool b_runBtnDown;
    private bool isLeftSideWalk;
    /// <summary>
    /// Set to 10 at takeoff and counted down per physics step. Until it reaches 0, grounded walking
    /// does not overwrite velocity and landing does not clear the jump flags.
    /// </summary>
    private int startJumpFrameCount;
    /// <summary>
    /// Horizontal velocity in the air, nudged by 1.75 per step toward the input within a cap.
    /// </summary>
    private float jumpFlySpeed;
    /// <summary>
    /// Speeds of the ground body and konveer at takeoff, stored as magnitudes and signed. The
    /// magnitudes tell whether the hero left moving ground; the signed values raise the air
    /// steering cap.
    /// </summary>
    private float groundSpeedBeforeJump;
    private float groundSpeedBeforeJump_signed;
    private float konveerSpeedBeforeJump_signed;
    /// <summary>
    /// Leftover horizontal speed from a jump that keeps the hero sliding after landing until it
    /// decays to 0.
    /// </summary>
    private float calmSpeed;
    /// <summary>
    /// Horizontal and vertical speed of groundRB, limited by its measured movement; it is added to
    /// every grounded velocity.
    /// </summary>
    private float groundSpeed;
    private float groundYSpeed;
    [HideInInspector]
    public float konveerSpeed;
    public float konveerSpeedGT;
    public float konveerSpeedBeforeJump;
    private float konveerYSpeed;
    private float groundRB_GT;
    [HideInInspector]
    public float airForceSpeed;
    private float airForceYSpeed;
    /// <summary>
    /// Subtracted from speed while crawling and reset to 3 or 0 each walking step.
    /// </summary>
    private float crawlSpeed = 3f;
    /// <summary>
    /// Crouch amount sent to the animator, from 0 standing to -1 fully crouched.
    /// </summary>
    private float crawlParameter;
    
    public void Awake()
    {
        instance = this;
        instHint = scrHint;                             //<-как обычно синглетон

        eye1.transform.localPosition = startPos1;
        eye2.transform.localPosition = startPos2;
    }


    /// <summary>
    /// Applies skinnum to every animated mesh, then sets the accessories for outfits 0 to 3 and
    /// plays the change sound. Any other value changes the meshes but leaves the accessories and
    /// plays no sound.
    /// </summary>
    public void SetSkins(int skinnum)               //сообщить о новом наряде, переодеть фото в объекте
    {
        foreach(var mesh in sprmesh)
        {
            mesh.frame = skinnum;
            mesh.SetSkin();
            anim.SetTrigger("skin");
        }
        // Outfit 0 shows pocket and remen; 1 hides them and shows remen2; 2 is like 1 without
        // hatremen; 3 is like 1 with hatorange added.
        switch (skinnum)
        {
            case 0:
                pocket.SetActive(true);
                remen.SetActive(true);
                remen2.SetActive(false);
                hatremen.SetActive(true);
                hatorange.SetActive(false);

                HeroSound.instHeroSound.SoundSkinChange();
                break;
            case 1:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(true);
                hatorange.SetActive(false);

                HeroSound.instHeroSound.SoundSkinChange();
                break;
            case 2:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(false);
                hatorange.SetActive(false);

                HeroSound.instHeroSound.SoundSkinChange();
                break;
            case 3:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(true);
                hatorange.SetActive(true);

                HeroSound.instHeroSound.SoundSkinChange();
                break;
        }
    }

    /// <summary>
    /// Same mesh and accessory table as SetSkins, but sets no animator trigger and plays no sound.
    /// </summary>
    public void SetSkinsNOSoundNOAnim(int skinnum)               //сообщить о новом наряде, переодеть фото в объекте. Без всех анимационных и звуковых параметров. Используется в OnDisable игры
    {
        foreach (var mesh in sprmesh)
        {
            mesh.frame = skinnum;
            mesh.SetSkin();
        }
        switch (skinnum)
        {
            case 0:
                pocket.SetActive(true);
                remen.SetActive(true);
                remen2.SetActive(false);
                hatremen.SetActive(true);
                hatorange.SetActive(false);
                break;
            case 1:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(true);
                hatorange.SetActive(false);
                break;
            case 2:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(false);
                hatorange.SetActive(false);
                break;
            case 3:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(true);
                hatorange.SetActive(true);
                break;
        }
    }



    void OnEnable()                                 //ну җалко но нужно еще раз иначе нифига не сработает
    {
        // Refills the fall countdown so a respawn does not inherit time spent falling before
        // death.
        _tmrFall = tmrFall;
        // Re-applies the stored skin, because the meshes and accessories are set up again on every
        // enable.
        foreach (var mesh in sprmesh)
        {
            mesh.frame = skin;
            mesh.SetSkin();
        }
        switch (skin)
        {
            case 0:
                pocket.SetActive(true); 
                remen.SetActive(true); 
                remen2.SetActive(false); 
                hatremen.SetActive(true); 
                hatorange.SetActive(false);
                break;
            case 1:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(true);
                hatorange.SetActive(false);
                break;
            case 2:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(false);
                hatorange.SetActive(false);
                break;
            case 3:
                pocket.SetActive(false);
                remen.SetActive(false);
                remen2.SetActive(true);
                hatremen.SetActive(true);
                hatorange.SetActive(true);
                break;
        }

        // Points the camera back at the live hero, since Death moved it to a corpse.
        scrCam.target = trCameraTarget;                             //начальные настройки
        scrHint.gameObject.SetActive(false);
        deathmusicanim.SetBool("dead", false);                      //это чтобы медленно не затухало когда умираешь и еще раз

        // Undoes the collision ignores set at the last death, so the corpses collide with that
        // object again next time.
        if (ignoreCollider2D)
        {
            foreach (Collider2D col in deathHero.GetComponentsInChildren<Collider2D>())
            {
                Physics2D.IgnoreCollision(ignoreCollider2D, col, false);
            }
            foreach (Collider2D col in deathHeroLeft.GetComponentsInChildren<Collider2D>())
            {
                Physics2D.IgnoreCollision(ignoreCollider2D, col, false);
            }
            ignoreCollider2D = null;
        }
        isDeath = false;

        // Hides the corpses and dropped tools left over from a previous death.
        deathHero.SetActive(false);
        deathHeroLeft.SetActive(false);
        deathKey.SetActive(false);
        deathHammer.SetActive(false);

        // Returns to the bare hand and disables every tool collider so no hit box stays active
        // after respawn.
        state = 0;

        act = false;
        colHand.enabled = false;
        colHam.enabled = false;
        colKey.enabled = false;
        curCol = colHand;
        // Clears every mode: walk speed, no push or pull, off ladders and consoles. NormalSpeed
        // undoes an animator frozen by StopActionAnimation.
        speed = speedWalk;
        push = false;
        pulling = false;
        ledder = false;
        ledding = false;
        scrled = null;
        targetMain = null;
        onPult = false;
        onPulting = false;
        lever = null;
        controlPult = null;
        NormalSpeed();

        // Both tools go back on the back and out of the hand, matching state 0.
        ham.SetActive(true);
        key.SetActive(true);
        hamINHAND.SetActive(false);
        keyINHAND.SetActive(false);

        state = 0;
        curCol = colHand;
        jumpForceX = 0f;
        jumpSideRight = false;
        jumpSideLeft = false;
        pullingSideRight = false;
        pullingSideLeft = false;
        isHaveJumped = false;
        isEnableCreateJoint = false;
        jumpFromLedderCount = 0;
        leverParameter = 0f;
        buttonParameter = 0f;
        leverFixParameter = 0f;
        leverSidePush = 0f;
        b_runBtnDown = false;
        b_runBtnUp = true;
        isRightSideWalk = true;
        isLeftSideWalk = false;
        startJumpFrameCount = 0;
        jumpFlySpeed = 0f;
        groundSpeedBeforeJump = 0f;
        crawlSpeed = 3f;
        calmSpeed = 0f;
        groundSpeed = 0f;
        groundYSpeed = 0f;
        groundPosXbefore = -10f;
        groundPosXnow = 10f;
        konveerSpeed = 0f;
        konveerSpeedGT = 0f;
        konveerSpeedBeforeJump = 0f;
        konveerYSpeed = 0f;
        airForceSpeed = 0f;
        airForceYSpeed = 0f;
        isCrawling = false;
        crawlParameter = 0f;

        // 10 is the normal gravity scale used across the movement code; stairs and ladders change
        // it temporarily.
        rb.gravityScale = 10;
        scrStairWalk = null;

        // Full health and no pending trigger damage, so healthUpdate does not kill right after
        // respawn.
        healthPoint = 100;
        deathDanger = 0;

        haveCollusionNotToGround = false;
        haveDoorCollusionNotToGround = false;

        groundRB = null;

        // Links the hint to this hero if it has none, then detaches it from any parent so it is
        // not hidden or moved along with the hero.
        if (instHint.scrHero == null)
        {
            instHint.scrHero = this;
        }
        instHint.gameObject.transform.SetParent(null);
        // Clears the grace, fall and jump bookkeeping so the first frame after respawn is treated
        // as a fresh start.
        graceTime = false;
        graceTimer = 0;
        groundRB_GT = 0f;
        isFalling = false;
        firstJumpIsDone = false;
        secondJumpIsDone = false;
        groundSpeedBeforeJump_signed = 0f;
        konveerSpeedBeforeJump_signed = 0f;
    }

    /// <summary>
    /// Marks item num as held, sets its icon and repacks all held icons onto the slots in index
    /// order. With keys [true, false, true], icon 0 goes to slot 0 and icon 2 to slot 1, while icon
    /// 1 is hidden with its sprite cleared. The sprite is assigned before the loop, so the new item
    /// keeps it.
    /// </summary>
    public void GetInterObj(int num, Sprite spriteIntObj, Vector2 pos)    //получение квестового предмета
    {
        keys[num] = true;
        imgKeys[num].sprite = spriteIntObj;
        int count = 0;
        for(int i = 0; i < keys.Length; i++)
        {
            if (keys[i] == true) {
                imgKeys[i].enabled = true;
                imgKeys[i].transform.position = tranImKeys[count].position;
                count++;
            }
            else
            {
                imgKeys[i].sprite = null;
                imgKeys[i].enabled = false;
            }
        }
        // Sparkles play at the new icon after the repack, so they appear where the icon now sits,
        // and a second effect plays at the world pickup point.
        psUI.transform.position = imgKeys[num].transform.position;
        psUI.Play();
        psInterObjGet.transform.position = pos;
        psInterObjGet.Play();
    }

    /// <summary>
    /// Unmarks item num and repacks; its sprite is cleared in the loop and the remaining icons move
    /// left to fill the gap.
    /// </summary>
    public void GetOFFInterObj(int num)    //отдать квестового предмета
    {
        keys[num] = false;
        int count = 0;
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i] == true)
            {
                imgKeys[i].enabled = true;
                imgKeys[i].transform.position = tranImKeys[count].position;
                count++;
            }
            else
            {
                imgKeys[i].sprite = null; ;
                imgKeys[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Death from falling is checked on landing. It applies only if the fall timer ran out and the
    /// drop from the first downward-moving point is more than 20 units. For example, starting at y
    /// = 30 and landing at y = 5 is 25 units, which kills. A timer that has not run out is refilled.
    /// The falling flag is always cleared.
    /// </summary>
    public void FallingDeathCheck()
    {
        if(_tmrFall <= 0f)
        {
            if(isFalling){
                finalFallingPoint = transform.position;
                if(startFallingPoint.y - finalFallingPoint.y > 20f)
                {
                    Death();
                }
            }
        }
        else
        {
            _tmrFall = tmrFall;
        }
        
        // Cleared so that the next downward step in FixedUpdate records a fresh start point.
        isFalling = false;
    }

    /// <summary>
    /// Reads input once per rendered frame and sets the mode flags and some velocities; FixedUpdate
    /// applies the continuous movement. Order matters: ground and stairs probes come before the
    /// jump, the jump before the ladder, and the action press before the joint creation at the end.
    /// </summary>
    private void Update()
    {
        // дикий поеботень на проверку времени для появления UI с подсказкой про кнопку
        if (tmrHintON)
        { 
            // The hint countdown shows whole seconds by truncation, so 3.7 displays as 3. Once it
            // goes below zero, the hint picture is requested once and the countdown stops.
            if (timerOFHINT < 0f)
            { 
                instHint.SetHintPicture();
                tmrHintON = false;
            }
            else
            {
                txtTimer.text = ((int)timerOFHINT).ToString();
                timerOFHINT -= Time.deltaTime;
            }
        }

        if (Input.GetButtonDown("CamDist"))
            scrCam.ChangeCamDist();
        // Steps moveHor by 0.075 per frame toward the input sign and snaps it to 0 first on a
        // reversal, so 0 to 1 takes 14 frames (13 steps reach 0.975, the 14th clamps). Only the
        // sign of the axis matters. With no input it decays back to 0 at the same rate.
        if (Input.GetAxis("Horizontal") > 0f)
        {
            if (moveHor < 1f)
            {
                if (moveHor < 0f) //exept if
                    moveHor = 0f;
                moveHor += 0.075f;
                if (moveHor > 1f)
                    moveHor = 1f;
            }
        }
        else if (Input.GetAxis("Horizontal") < 0f)
        {
            if (moveHor > -1f)
            {
                if (moveHor > 0f) //exept if
                    moveHor = 0f;
                moveHor -= 0.075f;
                if (moveHor < -1f)
                    moveHor = -1f;
            }
        }
        else if (Input.GetAxis("Horizontal") == 0f)
        {
            if (moveHor <= 1f && moveHor > 0f)
            {
                moveHor -= 0.075f;
                if (moveHor < 0f)
                    moveHor = 0f;
            }
            if (moveHor >= -1f && moveHor < 0f)
            {
                moveHor += 0.075f;
                if (moveHor > 0f)
                    moveHor = 0f;
            }


        }

        // Same smoothing for moveVer, which drives ladders, crouching, the animator and the
        // control pult.
        if (Input.GetAxis("Vertical") > 0f)
        {
            if (moveVer < 1f)
            {
                if (moveVer < 0f) //exept if
                    moveVer = 0f;
                moveVer += 0.075f;
                if (moveVer > 1f)
                    moveVer = 1f;
            }
        }
        else if (Input.GetAxis("Vertical") < 0f)
        {
            if (moveVer > -1f)
            {
                if (moveVer > 0f) //exept if
                    moveVer = 0f;
                moveVer -= 0.075f;
                if (moveVer < -1f)
                    moveVer = -1f;
            }
        }
        else if (Input.GetAxis("Vertical") == 0f)
        {
            if (moveVer <= 1f && moveVer > 0f)
            {
                moveVer -= 0.075f;
                if (moveVer < 0f)
                    moveVer = 0f;
            }
            if (moveVer >= -1f && moveVer < 0f)
            {
                moveVer += 0.075f;
                if (moveVer > 0f)
                    moveVer = 0f;
            }


        }

        // vSpeed is taken relative to the ladder parent, so riding a moving ladder does not read
        // as a jump or fall.
        anim.SetFloat("vSpeed", rb.velocity.y - ledderParentSpeedY);
        anim.SetFloat("moveVer", moveVer);
        anim.SetFloat("moveHor", moveHor);

        // A ground body moving down can drop away from a 0.1 probe between frames; 0.5 keeps
        // contact while riding it down.
        if(groundRB)
        {
            if(groundYSpeed < 0f)
            {
                yDistanceGroundCheck = 0.5f;
            }
            else
            {
                yDistanceGroundCheck = 0.1f;
            }
        }
        else
        {
            yDistanceGroundCheck = 0.1f;
        }

        // Landing edge: the box finds ground while the previous state was airborne. The shadow
        // appears and the fall is judged once, before isGrounded is updated.
        if (!isGrounded && Physics2D.OverlapArea(new Vector2(groundCheck.position.x-0.7f, groundCheck.position.y),  
            new Vector2(groundCheck.position.x+0.7f, groundCheck.position.y-yDistanceGroundCheck), whatIsGround))
        {
            shadow.SetActive(true);
            FallingDeathCheck();
        }
        // Takeoff edge: the shadow is hidden when ground is lost.
        if (isGrounded && !Physics2D.OverlapArea(new Vector2(groundCheck.position.x - 0.7f, groundCheck.position.y),
            new Vector2(groundCheck.position.x + 0.7f, groundCheck.position.y - yDistanceGroundCheck), whatIsGround))
        {
            shadow.SetActive(false);
        }

        // Box from 0.7 left of groundCheck down to 0.7 right and yDistanceGroundCheck below,
        // tested against the ground layers.
        isGrounded = Physics2D.OverlapArea(new Vector2(groundCheck.position.x - 0.7f, groundCheck.position.y),
            new Vector2(groundCheck.position.x + 0.7f, groundCheck.position.y - yDistanceGroundCheck), whatIsGround);
        
        // Opens the grace window as soon as ground is lost; FixedUpdate counts it and closes it
        // after graceLimit steps.
        if(!isGrounded && graceTimer < graceLimit)
        {
            graceTime = true;
        }

        // Clearing waits for startJumpFrameCount to reach 0, because the probe still touches
        // ground for a moment after takeoff.
        if(isGrounded && startJumpFrameCount == 0 && isHaveJumped)
        {
            isHaveJumped = false;
            firstJumpIsDone = false;
            secondJumpIsDone = false;
        }

        

        // Ceiling circle of groundRadius at ceilingCheck; it blocks jumps, running, grabbing a
        // console and standing up.
        isCeiling = Physics2D.OverlapCircle(ceilingCheck.position, groundRadius, whatisCeiling);

        // A ceiling whose collisions with colStand are ignored does not count, so geometry the
        // hero passes through does not force a crouch.
        if(isCeiling)
        {
            if(Physics2D.GetIgnoreCollision(instance.colStand, Physics2D.OverlapCircle(ceilingCheck.position, groundRadius, whatisCeiling)))
            {
                isCeiling = false;
            }
        }

        // Animator ground flag updated every frame from the fresh probe.
        anim.SetBool("ground", isGrounded);                                 //а от этой хуйни все мои беды
        // Stair box, 0.1 deep and 1.4 wide like the ground box, on the stair layers.
        isStandOnStairs = Physics2D.OverlapArea                             //чел на лестнице? Без него ведет себя неадекватно
            (
                new Vector2(groundCheck.position.x - 0.7f, groundCheck.position.y), 
                new Vector2(groundCheck.position.x + 0.7f, groundCheck.position.y - 0.1f), whatIsStairs
            );

        // On stairs and not just after takeoff: idle or pressing only up zeroes vertical speed and
        // gravity so the hero does not slide. Walking uses gravity 10, crawling while moving uses
        // 4. When scrStairWalk reports isFallingDown, gravity stays 10 so the hero drops with the
        // stair; both branches are otherwise the same.
        if (isStandOnStairs && startJumpFrameCount <= 0)
        {
            if (scrStairWalk)
            {
                if(!scrStairWalk.isFallingDown)
                {
                    if (moveHor == 0f && moveVer == 0f)
                    {
                        rb.velocity = new Vector2(rb.velocity.x, 0);
                        rb.gravityScale = 0;
                    }
                    else if(moveHor == 0f && moveVer > 0f)
                    {
                        rb.velocity = new Vector2(rb.velocity.x, 0);
                        rb.gravityScale = 0;
                    }
                    else if(!isCrawling)
                    {
                        rb.gravityScale = 10;
                    }
                    else if (isCrawling)
                    {
                        if (moveHor == 0f)
                        {
                            rb.velocity = new Vector2(rb.velocity.x, 0);
                            rb.gravityScale = 0;
                        }
                        else
                        {
                            rb.gravityScale = 4;
                        }
                    }
                }
                else
                {
                    rb.gravityScale = 10;
                }
            }
            else
            {
                if (moveHor == 0f && moveVer == 0f)
                {
                    rb.velocity = new Vector2(rb.velocity.x, 0);
                    rb.gravityScale = 0;
                }
                else if (moveHor == 0f && moveVer > 0f)
                {
                    rb.velocity = new Vector2(rb.velocity.x, 0);
                    rb.gravityScale = 0;
                }
                else if (!isCrawling)
                {
                    rb.gravityScale = 10;
                }
                else if (isCrawling)
                {
                    if (moveHor == 0f)
                    {
                        rb.velocity = new Vector2(rb.velocity.x, 0);
                        rb.gravityScale = 0;
                    }
                    else
                    {
                        rb.gravityScale = 4;
                    }
                }
            }
        }
        else if(!ledding)
        {
            // Off stairs, gravity goes back to 10 every frame except while climbing, where the
            // ladder code keeps it at 0.
            rb.gravityScale = 10;
        }

        // Jump is ignored while climbing, because the ladder block has its own jump, and while
        // time is frozen.
        if (Input.GetButtonDown("Jump") && ledding == false && Time.timeScale != 0f)//pause game === father!!!
        {
            // Allowed when grounded under open space, or within the grace window if no jump was
            // made since leaving ground.
            if ((isGrounded && !isCeiling) || (graceTime && !isCeiling && !isHaveJumped))                               //---если на грунте
            {
                
                if (pulling == false)                                       //---если не тягачит
                {
                    // Refuses to jump off a StairStandingScript body whose vertical speed differs
                    // from the hero's, that is while the stair is moving relative to the hero.
                    if(groundRB != null && 
                       groundRB.velocity.y != rb.velocity.y && 
                       groundRB.GetComponent<StairStandingScript>())
                    {
                        Debug.Log("Do Not Jump");
                    }
                    else {
                        // On stairs or in grace, vertical speed is zeroed first so the jump force
                        // always starts from rest and gives the same height.
                        if (isStandOnStairs)
                        {
                            rb.velocity = new Vector2(rb.velocity.x, 0);
                        }
                        if (graceTime)
                        {
                            rb.velocity = new Vector2(rb.velocity.x, 0);
                        }
                        rb.AddForce(new Vector2(0f, jumpForce));                    //---прыжок
                        HeroSound.instHeroSound.SoundJump();                        //-----звук ПРЫЖОК!

                        // Ground and konveer speeds at takeoff are stored as magnitudes and signed
                        // values; air steering widens its cap by them.
                        if (groundRB != null)
                        {
                            groundSpeedBeforeJump = Mathf.Abs(groundRB.velocity.x);
                            groundSpeedBeforeJump_signed = groundRB.velocity.x;
                        }
                        else
                        {
                            groundSpeedBeforeJump = 0f;
                            groundSpeedBeforeJump_signed = 0f;
                        }

                        if (konveerSpeed != 0f)
                        {
                            konveerSpeedBeforeJump = Mathf.Abs(konveerSpeed);
                            konveerSpeedBeforeJump_signed = konveerSpeed;
                        }
                        else
                        {
                            konveerSpeedBeforeJump = 0f;
                            konveerSpeedBeforeJump_signed = 0f;
                        }

                        // In grace the hero is no longer on the ground, so the values latched
                        // while still grounded (konveerSpeedGT, groundRB_GT) replace the live
                        // ones.
                        if(graceTime)
                        {
                            if (konveerSpeedGT != 0f)
                            {
                                konveerSpeedBeforeJump = Mathf.Abs(konveerSpeedGT);
                                konveerSpeedBeforeJump_signed = konveerSpeedGT;
                            }
                            else
                            {
                                konveerSpeedBeforeJump = 0f;
                                konveerSpeedBeforeJump_signed = 0f;
                            }

                            if(groundRB_GT != 0f)
                            {
                                groundSpeedBeforeJump = Mathf.Abs(groundRB_GT);
                                groundSpeedBeforeJump_signed = groundRB_GT;
                            }
                            else
                            {
                                groundSpeedBeforeJump = 0f;
                                groundSpeedBeforeJump_signed = 0f;
                            }
                        }

                        // Air speed starts from the current horizontal velocity. The 10-step lock
                        // stops grounded walking from overwriting the launch before the hero
                        // leaves the probe.
                        jumpFlySpeed = rb.velocity.x;
                        startJumpFrameCount = 10;

                        isHaveJumped = true;
                        firstJumpIsDone = true;

                        // The jump side follows facing, and calmSpeed later slides the hero that
                        // way after landing.
                        if (isFacingRight)
                        {
                            jumpSideRight = true;
                            jumpSideLeft = false;
                        }
                        else
                        {
                            jumpSideRight = false;
                            jumpSideLeft = true;
                        }
                        shadow.SetActive(false);
                    }
                }
            }
            else if (jet == true)                          //---иначе проверяем, летит ли
            {
                // Jet start in the air: motion stops, the effects and sound start, and the fall
                // countdown refills so a jet flight is not judged as a lethal fall. Thrust lasts
                // while Jump is held.
                rb.velocity = Vector2.zero;
                psSmokeOnce.Play();
                psJet.Play();
                _tmrFall = tmrFall;
                sorJet.Play();
                sorJet.PlayOneShot(sndJetStart);
                fly = true;
            }
        }
        // Releasing Jump ends thrust, and FixedUpdate stops overriding velocity.
        if (Input.GetButtonUp("Jump") && jet == true)              //---кончаем лететь (или нет)
        {
            psJet.Stop();
            sorJet.Stop();
            fly = false;
        }
        //              ==========УПРАВЛЕНИЕ===ЛЕСТНИЦЕЙ===РАЗДЕЛение из мозговыков========
        if (ledder == true && ledding == false && jumpFromLedderCount == 0)
        {
            // Grab test; it runs only at a ladder, when not climbing and with no ladder jump
            // lockout. Example with ledlimDown.y 0 and ledlimUp.y 20: up grabs for y between -5
            // and 14. Down grabs when airborne in that range, when grounded near the top of an
            // enableUpJump ladder, or when grounded more than 6 above the lower limit.
            if (moveVer > 0f && transform.position.y < ledlimUp.position.y - 6f && transform.position.y > ledlimDown.position.y - 5f ||  //---есть нажатие вверх, не во всей верхней точке, не во всей нижней
                (!isGrounded && moveVer < 0f && transform.position.y > ledlimDown.position.y - 5f &&
                transform.position.y < ledlimUp.position.y - 6f && scrled.enableUpJump == false) ||                               //---в прыжке, есть нажатие вниз, не во нижней точке, не в верхней точке, не в прыжке с поднятой лестницы
                (isGrounded && moveVer < 0f && transform.position.y > ledlimUp.position.y - 6f && scrled.enableUpJump == true) ||//---на земле, есть нажатие вниз, лестница в нижней точке, в прыжке с поднятой лестницей
                (isGrounded && moveVer < 0f && transform.position.y > ledlimDown.position.y - 5f &&                                //---на земле, есть нажатие вниз, лестница не в нижней точке, не во всей нижней 
                Mathf.Abs(ledlimDown.position.y - transform.position.y) > 6f) ||                                                   //остаток не путать
                (!isGrounded && moveVer < 0f && transform.position.y > ledlimDown.position.y - 5f &&                               //---в прыжке, есть нажатие вниз, во всей нижней точке
                transform.position.y < ledlimUp.position.y - 6f))                                                                   //---не в прыжке, есть нажатие вниз, не во всей верхней точке


            {
                // Grabbing: walk speed, the ladder's floor collider off so the hero can pass it,
                // gravity and velocity zero, the fall countdown refilled and x snapped to the
                // ladder. isGrounded is cleared so the release-on-ground check below does not drop
                // the hero in the same frame.
                speed = speedWalk;
                ledding = true;                                                 //---все в порядке, включаем лестничку
                ledjump = false;
                scrled.TurnOnOffFloorCol(false);
                rb.gravityScale = 0;
                rb.velocity = Vector2.zero;
                anim.SetBool("ledding", true);
                _tmrFall = tmrFall;
                transform.position = new Vector3(targetMain.position.x, transform.position.y, transform.position.z);
                isGrounded = false;
                //=========какой-то нехуй такой, но нужный код=======
                if (right && isFacingRight == false || right == false && isFacingRight == true)
                {
                    // Turns the hero to the facing the ladder requires.
                    Flip();
                }
            }
        }
        // While climbing, horizontal speed is the parent body's, so a moving ladder carries the
        // hero.
        if (ledding == true)
        {
            if(scrled.parentRB){
                ledderParentSpeed = scrled.parentRB.velocity.x;
                ledderParentSpeedY = scrled.parentRB.velocity.y;
            }else{
                ledderParentSpeed = 0f;
                ledderParentSpeedY = 0f;
            }

            rb.velocity = new Vector2(ledderParentSpeed, rb.velocity.y);
            // Pressing up at the top: an enableUpJump ladder throws the hero off sideways at
            // speedWalk/1.5 with a normal jump. An enableVertUpJump ladder jumps straight up with
            // 1.25 times the force. With neither flag, the hero waits at the top.
            if (transform.position.y >= ledlimUp.position.y - 6f && moveVer > 0f)           //---есть нажатие вверх и упор в лестницу?
            {
                if (scrled.enableUpJump)                                                    //---видит прыжок или нет
                {
                    if (isFacingRight)
                    {
                        rb.velocity = new Vector2(ledderParentSpeed + (speedWalk/1.5f), rb.velocity.y);
                    }
                    else
                    {
                        rb.velocity = new Vector2(ledderParentSpeed - (speedWalk / 1.5f), rb.velocity.y);
                    }
                    Debug.Log("jumpForce");
                    rb.AddForce(new Vector2(0f, jumpForce));                                //---вспоминаем красоту с 13:57, вот оно здесь
                    HeroSound.instHeroSound.SoundJump();                                    //-----вспоминаем красоту с 13:57, вот оно здесь-----
                    if (isFacingRight)
                    {
                        jumpSideRight = true;
                        jumpSideLeft = false;
                    }
                    else
                    {
                        jumpSideRight = false;
                        jumpSideLeft = true;
                    }

                    ledjump = true;
                    ledding = false;
                    anim.SetBool("ledding", false);
                    rb.gravityScale = 10;
                    scrled.TurnOnOffFloorCol(true);
                }
                else if(scrled.enableVertUpJump)
                {
                    Debug.Log("jumpForce * 1.25f");
                    rb.AddForce(new Vector2(0f, jumpForce * 1.25f));                        //---вспоминаем красоту с 13:57, вот оно здесь
                    HeroSound.instHeroSound.SoundJump();                                    //-----вспоминаем красоту с 13:57, вот оно здесь-----
                    ledjump = true;
                    if(isFacingRight)
                    {
                        jumpSideRight = true;
                        jumpSideLeft = false;
                    }
                    else
                    {
                        jumpSideRight = false;
                        jumpSideLeft = true;
                    }
                    ledding = false;
                    anim.SetBool("ledding", false);
                    rb.gravityScale = 10;
                    scrled.TurnOnOffFloorCol(true);
                }
            }
            // Pressing down releases the ladder when the hero is below the lower limit in the air,
            // or at any height once grounded.
            if (transform.position.y <= ledlimDown.position.y - 5f && moveVer < 0f && isGrounded == false)  //---есть нажатие вниз и упор в лестницу, нет контакта с землей?
            {
                ledding = false;
                anim.SetBool("ledding", false);
                rb.gravityScale = 10;
                scrled.TurnOnOffFloorCol(true);
            }
            else if (isGrounded == true && moveVer < 0f)                                                //---есть нажатие вниз и контакт с землей?
            {
                ledding = false;
                anim.SetBool("ledding", false);
                rb.gravityScale = 10;
                scrled.TurnOnOffFloorCol(true);
            }
            // Jump from a ladder always releases it. A sideways push happens only in the air with
            // horizontal input: parent speed plus (speedRun-4) times the input sign, so speedRun
            // 17 pressing left gives -13. Holding down halves the jump force. Without horizontal
            // input the hero just lets go.
            if (Input.GetButtonDown("Jump") && ledjump == false)                                  //---сам прыг, только не поторопился еще с нажображением
            {
                ledjump = true;
                ledding = false;
                anim.SetBool("ledding", false);
                rb.gravityScale = 10;
                if (moveVer >= 0)                                                                  //---обалдеть, это типа если головка направлена в горизонтальном положении и выше
                {
                    if (isGrounded == false && moveHor != 0)                                                   //---нет контакта с землей (изначально задумано не должно быть произнесения кода с наличием
                    {                                                                                           //контакта с землей так как есть настройка для запрета при переходе в горизонтальное положение на земле
                        // The 20-step lockout keeps the grab test from catching the hero again
                        // straight after the jump.
                        jumpFromLedderCount = 20;
                        rb.velocity = new Vector2(ledderParentSpeed + (speedRun-4f) * Mathf.Round(Input.GetAxisRaw("Horizontal")), rb.velocity.y);       //---корда косоногой, прыгать из-за сбитой осевой
                        Debug.Log("TUT");
                        rb.AddForce(new Vector2(0f, jumpForce));                                 //---прыг уже, а сикла ниже снова указания с нажображением
                        HeroSound.instHeroSound.SoundJump();                                     //-----прыг уже, а сикла ниже снова указания с нажображением-----
                        isHaveJumped = true;
                        if (Input.GetAxisRaw("Horizontal") > 0) { jumpSideRight = true; jumpSideLeft = false; }
                        else { jumpSideRight = false; jumpSideLeft = true; }
                    }//спрыгиваем с лестницы
                }
                else
                {
                    if (!isGrounded && moveHor != 0)
                    {
                        jumpFromLedderCount = 20;
                        rb.velocity = new Vector2(ledderParentSpeed + (speedRun-4f) * Mathf.Round(Input.GetAxisRaw("Horizontal")), rb.velocity.y);
                        Debug.Log("TUT2");
                        rb.AddForce(new Vector2(0f, jumpForce/2f));
                        isHaveJumped = true;
                        if (Input.GetAxisRaw("Horizontal") > 0) { jumpSideRight = true; jumpSideLeft = false; }
                        else { jumpSideRight = false; jumpSideLeft = true; }
                    }
                }
                // The ladder's floor collider comes back however the hero left the ladder.
                scrled.TurnOnOffFloorCol(true);
            }
        }
        //==========УПРАВЛЕНИЕ=============ВЗАИМОДЕЙТВИЕ=СЪЕМ=С=СОБРАТЬ==============
        if (Input.GetButtonDown("Action") && ledding == false && Time.timeScale != 0f)    //--------только на контакте с грунтом-------
        {
            // Away from a console, Action starts the action animation when grounded and standing.
            // While crawling with run held at full run speed, it raises speedRun to 20; release
            // sets it back to 17.
            if (onPult == false)        //----общий скрипт, может быть в действии если только не осведомлены о нормальной их деятельности-----------
            {
                if (isCrawling == true)                //--------подготовка для бегунка-----------
                {
                    if (b_runBtnDown == true && isGrounded == true && speed == speedRun)
                    {
                        speedRun = 20f;
                    }
                }
                else if (isGrounded == true)
                {
                    anim.SetBool("action", true);
                    act = true;
                }
                //---------начало--------проверка на пулинг-------------
                if (push == true && state == 0) //-------пулинг в этом и создается; регулируются следующие моменты: 
                {                               //---------1) изначально рука должна быть в своем состоянии
                    // A pull may start only with the bare hand, the pushable in front of the
                    // facing direction, grounded and standing. The joint itself is created later
                    // in this Update.
                    if (curpushRB.gameObject.transform.position.x > transform.position.x && isFacingRight == true ||   //---на нормальной строне пушбокса (справа при флате линии персонажа вправо)
                        curpushRB.gameObject.transform.position.x < transform.position.x && isFacingRight == false)
                    {
                        if (isGrounded == true && isCrawling == false)                         //----2) при контакте с грунтом
                        {
                            isEnableCreateJoint = true;
                        }
                        else isEnableCreateJoint = false;   //--------для всяких если path=break
                    }
                    else isEnableCreateJoint = false;   //--------для всяких если path=break
                }
                // The half blink is hidden while the action runs and shown again on release.
                halfblink.SetActive(false); //-------короче гаврошка моргает в такие моменты
            }
            // Grabbing a console needs headroom and no pushable contact. Each console kind present
            // snaps the hero to targetMain, zeroes vertical speed (keeping ground carry when
            // grounded) and turns to the required facing.
            if (onPult == true && push == false)    //-------в случае если оказался возле пульта, причем не возле двигаемого объекта--------------
            {
                if (onPulting == false && isCeiling == false)
                {
                    if(zavodPult != null)
                    {
                        onPulting = true;
                        anim.SetBool("button", true);
                        if(isGrounded)
                        {
                            rb.velocity = new Vector2(groundSpeed + konveerSpeed + airForceSpeed, 0);
                        }else {
                            rb.velocity = Vector2.zero;
                        }

                        transform.position = targetMain.position;
                        if (right == true && isFacingRight == false ||
                               right == false && isFacingRight == true)        //---для спокойствия, вдруг не те пульты и кнопки
                        {
                            Flip();                                                 //----то же описание, что и выше
                        }
                    }
                    if (lever != null)
                    {
                        // Fixed levers hold the hand 25 counts and smooth levers 15; FixedUpdate
                        // only reads direction input once enableHandPositionCount is 0.
                        if(lever.isFixLever)
                        {
                            lever.enableHandPositionCount = 25;
                        }
                        else
                        {
                            lever.enableHandPositionCount = 15;     //--------ручка готова в движение, на ней фиксируется рука пару секунд
                        }
                        onPulting = true;
                        anim.SetBool("onpulting", true);
                        if (isGrounded)
                        {
                            rb.velocity = new Vector2(groundSpeed + konveerSpeed + airForceSpeed, 0);
                        }
                        else
                        {
                            rb.velocity = Vector2.zero;
                        }
                        transform.position = targetMain.position;                     //---фиксируется на точке для прикола с фиксированием монтируемой штуки на том месте чтобы было уже понятнее куда прикрутить
                        if (right == true && isFacingRight == false ||
                               right == false && isFacingRight == true)        //---для спокойствия, вдруг не те пульты и кнопки
                        {
                            Flip();                                                 //---то же описание, что и выше
                        }
                    }
                    if (controlPult != null)
                    {
                        // The pult starts from a neutral button value with the same 25-count hand
                        // hold.
                        controlPult.enableHandPositionCount = 25;   
                        buttonParameter = 0;
                        onPulting = true;
                        anim.SetBool("button", true);
                        if (isGrounded)
                        {
                            rb.velocity = new Vector2(groundSpeed + konveerSpeed + airForceSpeed, 0);
                        }
                        else
                        {
                            rb.velocity = Vector2.zero;
                        }
                        transform.position = targetMain.position;                     //---фиксируется на точке для прикола с фиксированием монтируемой штуки на том месте чтобы было уже понятнее куда прикрутить
                        if (right == true && isFacingRight == false ||
                               right == false && isFacingRight == true)        //---для спокойствия, вдруг не те пульты и кнопки
                        {
                            Flip();                                                 //---то же описание, что и выше
                        }
                    }
                }
            }
            else if (onPult == true && push == true)
            {
                // Next to both a console and a pushable, Action only prepares a pull.
                if (push == true && state == 0) //-------пулинг в этом и создается; регулируются следующие моменты: 
                {                               //---------1) изначально рука должна быть в своем состоянии
                    if (curpushRB.gameObject.transform.position.x > transform.position.x && isFacingRight == true ||   //---на нормальной строне пушбокса (справа при флате линии персонажа вправо)
                        curpushRB.gameObject.transform.position.x < transform.position.x && isFacingRight == false)
                    {
                        if (isGrounded == true && isCrawling == false)                         //----2) при контакте с грунтом
                        {
                            isEnableCreateJoint = true;
                        }
                        else isEnableCreateJoint = false;   //--------для всяких если path=break
                    }
                    else isEnableCreateJoint = false;   //--------для всяких если path=break
                }
                //---------конец--------проверка на пулинг-------------
                halfblink.SetActive(false); //-------короче гаврошка моргает в такие моменты
            }
        }
        //==========УПРАВЛЕНИЕ===ВЗАИМОДЕЙТВИЕ============================= ОТМЕНА==СЪЕМА============================
        if (Input.GetButtonUp("Action"))
        {
            // Release undoes the action in the same way as DoNotOnPulting: animator speed, console
            // use, run speed and joint.
            NormalSpeed();
            leverSidePush = 0f;

            if (onPulting == true)
            {
                onPulting = false; //---------при любом случае можно было б включать это в класс-----------
                anim.SetBool("onpulting", false);
                anim.SetBool("button", false);
            }
            speedRun = 17f;
            isEnableCreateJoint = false;
            anim.SetBool("action", false);
            act = false;
            // Only tool colliders are switched off here; the hand collider keeps its state.
            if (state != 0) // <----- так как иначе руки вылазят и нефигово мешают процессу
                curCol.enabled = false;
            if (pulling == true)
            {
                hjPull.enabled = false;
                anim.SetBool("pulling", false);
                pulling = false;
            }
            halfblink.SetActive(true);
        }
        //==========УПРАВЛЕНИЕ===ЗА=ПУЛЬТОМ=== ледность==============
        if (onPulting == true && isFixedOnPulting == true)
        {
            // Keeps the hero on the console point even if physics pushes it.
            transform.position = targetMain.position;
            //отбрыкается при разной ширине пультов
        }
        //==========УПРАВЛЕНИЕ===ОТ=ГРУНТА== ледность==============
        if (isGrounded == false)                             //---вкл ледность грунта. Отменяем выше всё. 
        {                                                   //---Только не знаю почему просто не взять сразу isGrounded
            // Any airborne frame cancels the action and drops a pull, so the joint never drags the
            // box through the air.
            anim.SetBool("action", false);
            act = false;
            curCol.enabled = false;
            if (pulling == true)
            {
                hjPull.enabled = false;
                anim.SetBool("pulling", false);
                pulling = false;
            }
            halfblink.SetActive(true);
        }
        //==========УПРАВЛЕНИЕ===ПУЛИНГ=====================ledness===
        if (isEnableCreateJoint == true && isGrounded == true && push == true && pulling == false) //---жмем большого туза в пуллинг с бампом(от соударения и далее)
        {
            // The joint connects at the box's centerOfMass, a local point, which matches
            // connectedAnchor's local frame. The pull side is set opposite to the facing, so
            // walking away pulls and walking toward the box releases.
            act = true;
            anim.SetBool("pulling", true);
            pulling = true;
            hjPull.enabled = true;
            hjPull.connectedBody = curpushRB;
            hjPull.connectedAnchor = curpushRB.centerOfMass;

            if (isFacingRight) { pullingSideRight = false; pullingSideLeft = true; }        //---только что вспомнил - это флаг для ледности косоножки контактировавшей 
            else { pullingSideRight = true; pullingSideLeft = false; };                     //---с сиськой, и нихуя она не отлипнет если будет бег с физдой

            halfblink.SetActive(false);
        }
        //==========УПРАВЛЕНИЕ===ПУЛИНГ=====ОТПУСТИТЬ===ledness===//===ОТСОЕДИНИТЬ=========те что выше про первый флаг==========
        if (isGrounded == true && pulling == true)
        {
            // Input toward the box side releases the pull with the same cleanup as takeoff.
            if (pullingSideLeft == true && moveHor > 0f)
            {
                pullingSideLeft = false;

                anim.SetBool("action", false);
                act = false;
                curCol.enabled = false;
                if (pulling == true)
                {
                    hjPull.enabled = false;
                    anim.SetBool("pulling", false);
                    pulling = false;
                }
                halfblink.SetActive(true);
            }
            if (pullingSideRight == true && moveHor < 0f)
            {
                pullingSideLeft = false;

                anim.SetBool("action", false);
                act = false;
                curCol.enabled = false;
                if (pulling == true)
                {
                    hjPull.enabled = false;
                    anim.SetBool("pulling", false);
                    pulling = false;
                }
                halfblink.SetActive(true);
            }
        }
        //==========УПРАВЛЕНИЕ===ПУШИСЬ=========ledness=======
        if (Input.GetButtonDown("Run") && Time.timeScale != 0f)     //-------бегун хачу-с--- стоит ведь но не побежал-----
        {
            // The run flags feed FixedUpdate's speed ramp; the fast animation starts only under
            // open space.
            b_runBtnDown = true;
            b_runBtnUp = false;
            if (isCeiling == false)
            {
                anim.SetBool("fast", true);
            }
        }                              //---хозяюшки компы
        if (Input.GetButtonUp("Run"))                               //не присел? сбежищь, и теперь сам пидарюга присидит там где бежал. 
        {
            b_runBtnDown = false;
            b_runBtnUp = true;
            anim.SetBool("fast", false);
        }
        //==============СМЕНА=ТТПА=РУКИ====================ledness======================
        if (Input.GetButtonDown("Change") && Input.GetButton("Action") == false && Time.timeScale != 0f)//рука меняется 
        {
            // Tool change is ignored while Action is held, so the tool cannot swap during an
            // action.
            StateChange();
        }
        // Blink timer: morg shows for shuttime, then stays hidden for a random 1 to 4 seconds.
        if (timer <= 0)                                     //<-морг визуальный. Именно визуальный!
        {
            if (mig == false)
            {
                morg.SetActive(true);
                mig = true;
                timer = shuttime;
            }
            else
            {
                morg.SetActive(false);
                mig = false;
                timer = Random.Range(1, 5);
            }
        }
        else
        {
            timer -= Time.deltaTime;
        }

        // The push sound plays while pushing at 1 or more horizontal speed and stops below that or
        // when contact ends; sndPushPull stops it restarting every frame.
        if (sndPushPull == true)
        {
            if (push == true)
            {
                if (Mathf.Abs(rb.velocity.x) < 1f)
                {
                    sorPushPull.Stop();
                    sndPushPull = false;
                }
            }
            else
            {
                sorPushPull.Stop();
                sndPushPull = false;
            }
        }
        else if (push == true && Mathf.Abs(rb.velocity.x) >= 1f)
        {
            sorPushPull.Play();
            sndPushPull = true;
        }

        // Eye glances: from rest, a random pose is held 0.4 to 2.2 seconds, and with even odds the
        // next expiry picks another pose instead of returning. Rest lasts 3.9 to 7.9 seconds.
        if (tmrLook <= 0f)
        {
            if (lookstright == true)
            {

                switch (Random.Range(0, 3))
                {
                    case 0:
                        eye1.transform.localPosition = epos1A;
                        eye2.transform.localPosition = epos2A;
                        break;
                    case 1:
                        eye1.transform.localPosition = epos1B;
                        eye2.transform.localPosition = epos2B;
                        break;
                    case 2:
                        eye1.transform.localPosition = epos1C;
                        eye2.transform.localPosition = epos2C;
                        break;
                    default:
                        break;
                }

                if (Random.Range(0, 2) == 0)
                    lookstright = false;
                else
                    lookstright = true;
                tmrLook = Random.Range(0.4f, 2.2f);
            }
            else
            {
                eye1.transform.localPosition = startPos1;
                eye2.transform.localPosition = startPos2;
                tmrLook = Random.Range(3.9f, 7.9f);
                lookstright = true;
            }
            
        }
        else
        {
            tmrLook -= Time.deltaTime;
        }


    }

    /// <summary>
    /// Makes the next ground sample's movement zero. Without it, the first difference after
    /// groundRB changes would compare positions of two different bodies.
    /// </summary>
    public void resetGroundPosition()
    {
        if(groundRB != null)
        {
            groundPosXnow = groundRB.position.x;
            groundPosXbefore = groundPosXnow;
        }
    }

    /// <summary>
    /// Physics step: health, ground speed, run ramp, grace and fall counting, console animation,
    /// crouch, inertia and finally velocity. Console and walking velocity both depend on values
    /// Update set in the frames before.
    /// </summary>
    private void FixedUpdate()
    {
        
        healthUpdate();


        // hSpeed is set here and may be overwritten by calmSpeed later in the same step while
        // sliding.
        anim.SetFloat("hSpeed", (Mathf.Abs(moveHor)));

        if(groundRB != null)
        {
            // The latch freezes once grace starts, so a grace jump uses the ground speed from
            // before the hero left.
            if(graceTime == false)
            {
                groundRB_GT = groundRB.velocity.x;
            }
            groundPosXnow = groundRB.position.x;
            if (groundRB.velocity.x < 0f)
            {
                // Movement is measured per step and multiplied by 60, a per-step rate assumed as
                // 60 per second. It replaces the velocity when the body moved less than its
                // velocity predicts: velocity -6 predicts -0.1, an actual -0.05 gives -3. A
                // blocked platform therefore does not push the hero.
                if (groundPosXnow - groundPosXbefore > groundRB.velocity.x / 60)
                {
                    groundSpeed = (groundPosXnow - groundPosXbefore) * 60;
                    groundYSpeed = groundRB.velocity.y;
                }
                else
                {
                    groundSpeed = groundRB.velocity.x;
                    groundYSpeed = groundRB.velocity.y;
                }
            }
            else if(groundRB.velocity.x > 0f)
            {
                if (groundPosXnow - groundPosXbefore < groundRB.velocity.x / 60)
                {
                    groundSpeed = (groundPosXnow - groundPosXbefore) * 60;
                    groundYSpeed = groundRB.velocity.y;
                }
                else
                {
                    groundSpeed = groundRB.velocity.x;
                    groundYSpeed = groundRB.velocity.y;
                }
            }
            else
            {
                groundSpeed = groundRB.velocity.x;
                groundYSpeed = groundRB.velocity.y;
            }

            // Speeds above 20 grow at a quarter rate, so 28 becomes 20 + 8/4 = 22, and -28 becomes
            // -22.
            if (Mathf.Abs(groundSpeed) > 20f)
            {
                groundSpeed = Mathf.Sign(groundSpeed) * (20f + (Mathf.Abs(groundSpeed) - 20f) / 4);
            }

            // The current position becomes the base for the next step's difference.
            groundPosXbefore = groundPosXnow;
        }
        else
        {
            groundSpeed = 0f;
            groundYSpeed = 0f;
        }

        if(isGrounded)
        {
            // Grounded contact closes any grace window.
            graceTimer = 0;
            graceTime = false;
            //==========+аниматор спринта======движение===================//===Аниматорчик========
            if (b_runBtnDown && moveHor != 0f && !isCeiling && !pulling && !push)
            {
                // Running accelerates 0.5 per step up to speedRun, or slows 0.3 per step if speed
                // is above it, as after speedRun falls from 20 back to 17.
                anim.SetBool("fast", true);
                if (speed < speedRun)
                {
                    speed += 0.5f;
                    if (speed > speedRun)
                    {
                        speed = speedRun;
                    }
                }
                if (speed > speedRun)
                {
                    speed -= 0.3f;
                    if (speed < speedRun)
                    {
                        speed = speedRun;
                    }
                }
                anim.SetFloat("RunParameter", (speed / speedRun));
            }
            //============-аниматор спринта===движение======//===Аниматорчик========
            //===========+аниматор ходьбы=============движение=================//===Аниматорчик========
                if (b_runBtnUp)
                {
                    // Without the run button, speed slows 0.3 per step to speedWalk; from 17 to a
                    // speedWalk of 8 takes 30 steps.
                    if (speed > speedWalk)
                    {
                        speed -= 0.3f;
                        if (speed < speedWalk)
                        {
                            speed = speedWalk;
                        }
                    }
                    anim.SetFloat("WalkParameter", (speed / speedWalk));
                }
                // Pushing or pulling forces the same slowdown even if run is held.
                if (pulling || push)
                {
                    if (speed > speedWalk)
                    {
                        speed -= 0.3f;
                        if (speed < speedWalk)
                        {
                            speed = speedWalk;
                        }
                    }
                    anim.SetFloat("WalkParameter", (speed / speedWalk));
                }

                // Standing still also drains run speed, so the next step starts at walking pace.
                if (moveHor == 0f && speed > speedWalk) {
                    speed -= 0.3f;
                    if (speed < speedWalk)
                    {
                        speed = speedWalk;
                    }
                }
            //===========-аниматор ходьбы=============движение=================//===Аниматорчик========
        }
        else
        {
            // Counts grace steps; on the last one the latched ground and konveer speeds clear, so
            // a late grace jump has no carry.
            if(graceTimer < graceLimit)
            {
                graceTime = true;

                graceTimer++;
                if(graceTimer == graceLimit)
                {
                    groundRB_GT = 0f;
                    konveerSpeedGT = 0f;
                    graceTime = false;
                }
            }
            if(isSlowJumpPick)
            {
                if(isHaveJumped && ledding == false)
                {
                    if(rb.velocity.y > -1.5f && rb.velocity.y < 1.5f)
                    {
                        rb.gravityScale = 4;
                    }
                    else
                    {
                        rb.gravityScale = 10;
                    }
                }
            }
            // The first downward step records where the fall began, and the countdown runs only
            // while moving down and not climbing.
            if(rb.velocity.y < 0f && ledding == false)
            {
                if (!isFalling)
                {
                    isFalling = true;
                    startFallingPoint = transform.position;
                }
                _tmrFall -= Time.fixedDeltaTime;
            }
        }

        // Both lockouts count physics steps, not frames.
        if (startJumpFrameCount > 0)
        {
            startJumpFrameCount--;
        }

        if (jumpFromLedderCount > 0)
        {
            jumpFromLedderCount--;
        }

        //==========УПРАВЛЕНИЕ===ЗА=ПУЛЬТОМ=ОСВОБОДИТЬ==Анимация переключения кнопочек пультовых====
        if (onPulting == true)                                                                  //---уже заехал за пульт
        {
            // Fixed lever: once the hand hold ends, input sets leverSidePush, which stays until
            // release or until the hero leaves the lever. During the hold, leverFixParameter
            // tracks the lever so motion starts from its current value.
            if (lever != null)                                                                  //---есть если рычаг
            {
                if(lever.isFixLever == true)
                {
                    leverParameter = lever.leverParameter;                                        //---передаем от клавиш A и D параметры для параметра *** аниматора за пультом

                    if (lever.enableHandPositionCount == 0)                                         //если таймер меньше двух секунд
                    {
                        if (moveHor > 0f)
                        {
                            leverSidePush = 1f;
                        }
                        else
                        if (moveHor < 0f)
                        {
                            leverSidePush = -1f;
                        }
                    }
                    else
                    {
                        leverFixParameter = leverParameter;
                    }

                    if (leverSidePush == 1f)                                                            //направление на туды (см. выше)   
                    { 
                                                                                                        //соглашения по правилам для дальнейших действий
                        if (leverParameter == -1f || (leverParameter == 0f && lever._3xPositionLever))                      //если состояние рычага 1) влево 2) середине и эта середина 3х позиционна 
                        {
                            // Leaving an end position, or the middle of a three-position lever,
                            // moves at 0.02 per step; otherwise at 0.1.
                            leverFixParameter += 0.02f;
                        }
                        else
                        {
                            leverFixParameter += 0.1f;                                                  //в ином случае другая скорость
                        }
                        // Snaps to the middle within 0.25 on a three-position lever and to an end
                        // within 0.25 of it, so the lever settles on a stop.
                        if ((leverFixParameter < 0) && leverFixParameter > -0.25f && lever._3xPositionLever)      //настройки для середины 3х позиционного рычага
                        {
                            leverFixParameter = 0f;                                                     //подвод к 0 рычага
                        }
                        if (leverFixParameter > 0f && 1f - leverFixParameter < 0.25f)                       //чтобы ближе к True-состоянию вдруг чего
                        {
                            leverFixParameter = 1f;
                        }
                        if (leverFixParameter > 1f)
                        {                                                           //возвращается в логическую зону 0 - 1 
                            leverFixParameter = 1f;
                        }
                    }
                    if (leverSidePush == -1f)
                    {
                        if (leverParameter == 1f || (leverParameter == 0f && lever._3xPositionLever))
                        {
                            leverFixParameter -= 0.02f;
                        }
                        else
                        {
                            leverFixParameter -= 0.1f;
                        }
                        if (leverFixParameter > 0f && leverFixParameter < 0.25f && lever._3xPositionLever)      //настройки для середины 3х позиционного рычага
                        {
                            leverFixParameter = 0f;                                                     //подвод к 0 рычага
                        }
                        if (leverFixParameter < 0f && 1f - Mathf.Abs(leverFixParameter) < 0.25f)
                        {
                            leverFixParameter = -1f;
                        }
                        if (leverFixParameter < -1f)
                        {
                            leverFixParameter = -1f;
                        }
                    }//всё описание ключевых слов выше


                    // An end position holds until the moving value is more than 0.25 away: from 1
                    // pushing left at 0.02 per step that takes 13 steps. A three-position middle
                    // switches only past ±0.25 in the pressed direction; other values follow
                    // directly.
                    if (leverParameter == 1f)                                                           //возвращение сосотояния рычага в тренде, так как мы asinхронно ( без шваррра ) изменяем значение рычага
                    {                                                                                   //аниматор + код == дает ацинхронность Unity по расчетам
                        if (leverParameter - leverFixParameter > 0.25f)                                 //однако, просто заменим асинхронность на синхронность выравниванием состояния рычага
                        {
                            leverParameter = leverFixParameter;                                         //доп. описание
                        }
                    }
                    else if (leverParameter == -1f)                                                     //всё описание ключевых слов выше
                    {
                        if ((Mathf.Abs(leverParameter) - Mathf.Abs(leverFixParameter)) > 0.25f)
                        {
                            leverParameter = leverFixParameter;
                        }
                    }
                    else if (leverParameter == 0f && lever._3xPositionLever)                     //если состояние рычага 3х позиционного 
                    {
                        if (moveHor > 0f && leverFixParameter > 0.25f)                                  //соглашения синхронности чем зажатых кнопок
                        {
                            leverParameter = leverFixParameter;
                        }
                        if (moveHor < 0f && leverFixParameter < -0.25f)
                        {
                            leverParameter = leverFixParameter;
                        }
                    }
                    else
                    {
                        leverParameter = leverFixParameter;
                    }
                }
                else //рычаг гладкий движок
                {
                    // Smooth lever: moves 0.05 per step while pushed, clamped to ±1. Without input
                    // it springs to 0 at 0.075 per step, so 1 returns in 14 steps.
                    leverParameter = lever.leverParameter;

                    if (lever.enableHandPositionCount == 0)
                    {
                        if (moveHor > 0f)
                        {
                            leverSidePush = 1f;
                        }
                        else
                        if (moveHor < 0f)
                        {
                            leverSidePush = -1f;
                        }
                        else
                        {
                            leverSidePush = 0f;
                        }
                    }

                    if (leverSidePush == 1f)
                    {
                        leverParameter += 0.05f;
                        if (leverParameter > 1f)
                        {
                            leverParameter = 1f;
                        }
                    }
                    else if (leverSidePush == -1f)
                    {
                        leverParameter -= 0.05f;
                        if (leverParameter < -1f)
                        {
                            leverParameter = -1f;
                        }
                    }
                    else
                    {
                        if (leverParameter < 0f)
                        {
                            leverParameter += 0.075f;
                            if (leverParameter > 0f)
                            {
                                leverParameter = 0f;
                            }
                        }

                        if (leverParameter > 0f)
                        {
                            leverParameter -= 0.075f;
                            if (leverParameter < 0f)
                            {
                                leverParameter = 0f;
                            }
                        }
                    }
                }
                // The result goes to the animator and back to the lever, so the lever and the hand
                // stay in step.
                anim.SetFloat("LeverParameter", leverParameter);                                  //отправка лоповости в аниматор
                lever.leverParameter = leverParameter;
            }
            else if (controlPult != null)                                                       //если пульт
            {
                // Vertical input picks the pult direction after the hand hold; like the lever
                // push, it stays set until the next input.
                if (controlPult.enableHandPositionCount == 0)
                {
                    if (moveVer > 0f)
                    {
                        leverSidePush = 1f;
                    }
                    else
                    if (moveVer < 0f)
                    {
                        leverSidePush = -1f;
                    }
                }

                // The button moves 0.075 per step until the pult reports it pressed or at its
                // limit.
                if (leverSidePush > 0f && controlPult.upPushed == false && controlPult.isUpLimPosition == false)
                {
                    buttonParameter += 0.075f;
                    if (buttonParameter > 1f)
                    {
                        buttonParameter = 1f;
                    }
                }
                else if (leverSidePush < 0f && controlPult.downPushed == false && controlPult.isDownLimPosition == false)
                {
                    buttonParameter -= 0.075f;
                    if (buttonParameter < -1f)
                    {
                        buttonParameter = -1f;
                    }
                }

                // Once pressed, the button returns to 0 and clears the push, so each input makes
                // one press.
                if (leverSidePush > 0f && controlPult.upPushed == true)
                {
                    if (buttonParameter <= 1f && buttonParameter > 0f)
                    {
                        buttonParameter -= 0.075f;
                        if (buttonParameter < 0f)
                        {
                            buttonParameter = 0f;
                            leverSidePush = 0f;
                        }
                    }
                }
                else if (leverSidePush < 0f && controlPult.downPushed == true)
                {
                    if (buttonParameter >= -1f && buttonParameter < 0f)
                    {
                        buttonParameter += 0.075f;
                        if (buttonParameter > 0f)
                        {
                            buttonParameter = 0f;
                            leverSidePush = 0f;
                        }
                    }
                }

                 anim.SetFloat("buttonParameter", buttonParameter);
                 // The value is written back through the pult's buttonParaneter field.
                 controlPult.buttonParaneter = buttonParameter;
            }

        }

        //==========УПРАВЛЕНИЕ===ПРИСЕДАЕМ===определ ударчики  322============
        if (moveVer < 0f && isGrounded == true)
        {
            // In the open, crouch follows moveVer directly. Under a ceiling it deepens 0.1 per
            // step to -1 so the animation fully crouches.
            if (!isCeiling)
            {
                crawlParameter = moveVer;
            }
            if (isCeiling && crawlParameter > -1f)
            {
                crawlParameter -= 0.1f;
                if (crawlParameter < -1f)
                {
                    crawlParameter = -1f;
                }
            }
            // Switches to the crawl collider unless a console, pull or ladder is active; while
            // pushing, only when not moving sideways.
            if(colCrawl.enabled == false && onPulting == false && pulling == false && ledding == false)
            {
                if(!push || moveHor == 0f)
                {
                    isCrawling = true;
                    colCrawl.enabled = true;
                    colStand.enabled = false;
                    
                }
            }
            // Running with horizontal input under open space stands the hero up even while down is
            // held.
            if (b_runBtnDown && moveHor != 0f && isCeiling == false && colStand.enabled == false)
            {
                isCrawling = false;
                colStand.enabled = true;
                colCrawl.enabled = false;
            }
        }
        else
        {
            // Crouch eases back to 0 by 0.1 per step when the input rises, so the stand-up is
            // animated.
            if (!isCeiling)
            {
                //==========+==========
                
                if (crawlParameter < 0f && moveVer >= 0f)
                {
                    crawlParameter += 0.1f;
                    if (crawlParameter > 0f)
                    {
                        crawlParameter = 0f;
                    }
                }
                else
                {
                crawlParameter = moveVer;
                }
                //==========-==========
            }

            if (isCeiling && crawlParameter > -1f)
            {
                crawlParameter -= 0.1f;
                if (crawlParameter < -1f)
                {
                    crawlParameter = -1f;
                }
            }

            // Stands up only with headroom; under a ceiling the crawl collider stays so the hero
            // does not stand into geometry.
            if(colStand.enabled == false && !isCeiling)
            {
                    isCrawling = false;
                    colStand.enabled = true;
                    colCrawl.enabled = false;
            }
        }
        anim.SetFloat("CrawlParameter", crawlParameter);
        //==========УПРАВЛЕНИЕ===ХОДИМ===ГОРИЗОНТАЛЬ================

        //инерция ходьбы. Слепляет кадр до прекращения боли в пальцах!

        if (isGrounded)
        {
            // Ease rate falls from 0.17 at walking speed to 0.12 at running speed; halfway between
            // gives 0.145.
            aInertion = 0.17f - 0.05f * (speed - speedWalk)/(speedRun - speedWalk);
            // On the ground, inertia follows input at that rate and decays to 0 at the same rate.
            if (Input.GetAxis("Horizontal") > 0f)
            {
                moveInertionHor += aInertion;
                if (moveInertionHor > 1f)
                    moveInertionHor = 1f;
            }
            else if (Input.GetAxis("Horizontal") < 0f)
            {
                moveInertionHor -= aInertion;
                if (moveInertionHor < -1f)
                    moveInertionHor = -1f;
            }
            else if (Input.GetAxis("Horizontal") == 0f)
            {
                if (moveInertionHor > 0f)
                {
                    moveInertionHor -= aInertion;
                    if (moveInertionHor < 0f)
                        moveInertionHor = 0f;
                }
                if (moveInertionHor < 0f)
                {
                    moveInertionHor += aInertion;
                    if (moveInertionHor > 0f)
                        moveInertionHor = 0f;
                }
            }
        }
        else
        {
            // In the air, releasing input drops inertia to 0 at once, and input moves it by 0.35
            // per step.
            if (Input.GetAxis("Horizontal") == 0f)
            {
                moveInertionHor = 0f;
            }
            if (Input.GetAxis("Horizontal") > 0f)
            {
                moveInertionHor += 0.35f;
                if (moveInertionHor > 1f)
                    moveInertionHor = 1f;
            }
            else if (Input.GetAxis("Horizontal") < 0f)
            {
                moveInertionHor -= 0.35f;
                if (moveInertionHor < -1f)
                    moveInertionHor = -1f;
            }
        }


        //рычаг НЕ
        if (onPulting == false)                             //---не должен быть в режиме тыка в пульт
        {
            // Horizontal control only runs off ladders; every grounded velocity below adds the
            // carrier speed konveerSpeed + airForceSpeed + groundSpeed.
            if(ledding == false && animCount>35)
            {
                if (pulling == true)                            //---при тягаче статически значения 0
                {
                    // Pulling moves at walk speed; pushHor is mirrored by facing, so a positive
                    // value means moving the way the hero faces.
                    calmSpeed = 0f;
                    rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed) + moveHor * speedWalk, rb.velocity.y);
                    if (isFacingRight)
                    {
                        anim.SetFloat("pushHor", moveHor);
                    }
                    else
                    {
                        anim.SetFloat("pushHor", -moveHor);
                    }
                }
                else
                {
                    // Pushing also moves at walk speed plus the carrier speed, without inertia.
                    if (push == true)                               //--------при завязанности вокруг двиганомой вещи------статически «значения»
                    {
                        rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed) + moveHor * speedWalk, rb.velocity.y);
                    }
                    else
                    {
                        // A change of direction resets speed to speedWalk and cancels the landing
                        // slide.
                        if (moveHor > 0f)
                        {
                            if(isRightSideWalk == false)
                            {
                                isRightSideWalk = true;
                                isLeftSideWalk = false;
                                speed = speedWalk;
                            }
                            calmSpeed = 0f;
                        }
                        if (moveHor < 0f)
                        {
                            if(isLeftSideWalk == false)
                            {
                                isRightSideWalk = false;
                                isLeftSideWalk = true;
                                speed = speedWalk;
                            }
                            calmSpeed = 0f;
                        }

                        // Grounded walking waits for the jump lock, so the launch velocity is not
                        // overwritten right after takeoff.
                        if (isGrounded && startJumpFrameCount == 0)                             //---при контакте с грунтом     change over---trigger Jump
                        {
                            if (moveHor != 0f)
                            {
                                if(isCrawling)
                                {
                                    crawlSpeed = 3f;
                                }
                                else
                                {
                                    crawlSpeed = 0f;
                                }

                                // Velocity is carrier plus inertia times speed less crawlSpeed:
                                // speed 8 while crawling at full inertia gives 5.
                                rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed) + (moveInertionHor) * (speed - crawlSpeed), rb.velocity.y);
                            }
                            else
                            {
                                // With no input, leftover jump momentum decays 0.5 per step.
                                anim.SetBool("fast", false);
                                
                                // On the first idle step on moving ground after landing from still
                                // ground, the ground speed is subtracted once, and
                                // groundSpeedBeforeJump is set to 1 so it is not subtracted again.
                                if(groundSpeedBeforeJump == 0f)
                                {
                                    if (groundSpeed != 0f)
                                    {
                                        groundSpeedBeforeJump = 1f;
                                        calmSpeed -= Mathf.Abs(groundSpeed);
                                    }
                                }

                                calmSpeed -= 0.5f;
                                if (calmSpeed < 0)
                                    calmSpeed = 0f;

                                // The slide drives hSpeed only when facing the jump direction;
                                // facing away divides it by 1.4 per step so it dies faster.
                                if (jumpSideRight == true && isFacingRight == true)
                                {
                                    anim.SetFloat("hSpeed", calmSpeed);
                                }
                                else if (jumpSideLeft == true && isFacingRight == false)
                                {
                                    anim.SetFloat("hSpeed", calmSpeed);
                                }
                                else
                                {
                                    calmSpeed /= 1.4f;
                                }

                                // The carrier speed is set first and the slide is added in the
                                // jump direction.
                                rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed), rb.velocity.y);
                                if (jumpSideRight == true) { rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed) + calmSpeed, rb.velocity.y); }
                                else if (jumpSideLeft == true ) { rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed) - calmSpeed, rb.velocity.y); }
                            }
                        }
                    }
                    if (isGrounded == false)                        //---при отсутствии контакта, сука. падла. На
                    {
                        // Air steering starts from the current velocity, so collisions that
                        // stopped the hero are kept.
                        jumpFlySpeed = rb.velocity.x;
                        // Each step adds 1.75 toward the input while under the cap: speedWalk, or
                        // speedWalk plus the signed takeoff speeds. With speedWalk 8 and a
                        // platform moving +4 at takeoff, rightward steering stops at 12. Steering
                        // against the current motion is not capped.
                        if(moveHor < 0)
                        {

                            if (groundSpeedBeforeJump == 0f && konveerSpeedBeforeJump == 0f)
                            {
                                if (jumpFlySpeed < 0f)
                                {
                                    if (jumpFlySpeed > -speedWalk / 1f)
                                    {
                                        jumpFlySpeed -= 1.75f;
                                    }
                                }
                                else
                                {
                                    jumpFlySpeed -= 1.75f;
                                }
                            }

                            else if (groundSpeedBeforeJump != 0f || konveerSpeedBeforeJump != 0f)       //есть скорость. До прыжка
                            {
                                if (jumpFlySpeed < 0f)                      //при беге вправо
                                {
                                    if (jumpFlySpeed > -speedWalk + groundSpeedBeforeJump_signed + konveerSpeedBeforeJump_signed)   //если скорость прыжка не меньше скорости хотьбы 
                                                                            //в соответствии со скоростью грунта на момент прыжка
                                    {        
                                        jumpFlySpeed -= 1.75f;
                                    }
                                }
                                else
                                {
                                    jumpFlySpeed -= 1.75f;
                                }
                            }
                        }
                        if(moveHor > 0)
                        { 
                            if (groundSpeedBeforeJump == 0f && konveerSpeedBeforeJump == 0f)
                            {
                                if (jumpFlySpeed > 0f)
                                {
                                    if (jumpFlySpeed < speedWalk / 1f)
                                    {
                                        jumpFlySpeed += 1.75f;
                                    }
                                }
                                else
                                {
                                    jumpFlySpeed += 1.75f;
                                }
                            }

                            else if (groundSpeedBeforeJump != 0f || konveerSpeedBeforeJump != 0f)
                            {
                                if (jumpFlySpeed > 0f)
                                {
                                    if (jumpFlySpeed < speedWalk + groundSpeedBeforeJump_signed + konveerSpeedBeforeJump_signed)      //если скорость прыжка не меньше скорости хотьбы в соответствии со скоростью грунта на момент прыжка
                                    {
                                        jumpFlySpeed += 1.75f;
                                    }
                                }
                                else
                                {
                                    jumpFlySpeed += 1.75f;
                                }
                            }
                        }

                        // Airborne while still touching a pushable, the air speed is divided by 8.
                        if (push == true)
                        {
                            jumpFlySpeed /= 8f;
                        }
                        rb.velocity = new Vector2(jumpFlySpeed, rb.velocity.y);
                        // The landing slide is the air speed in steering steps less the takeoff
                        // speeds; 14 in the air with still ground gives 8.
                        calmSpeed = Mathf.Abs(jumpFlySpeed/1.75f) - (groundSpeedBeforeJump)-(konveerSpeedBeforeJump);

                        // Jet thrust replaces velocity entirely: current speed times the raw
                        // horizontal axis, and forceJet upward.
                        if (fly == true && Input.GetButton("Jump") == true)
                        {
                            rb.velocity = new Vector2((speed) * Input.GetAxisRaw("Horizontal"), forceJet);
                        }
                    }
                }
            }else if (ledding == false)
            {
                calmSpeed -= 0.8f;
                if (calmSpeed < 0)
                calmSpeed = 0f;

                if (jumpSideRight == true && isFacingRight == true)
                {
                    anim.SetFloat("hSpeed", calmSpeed);
                }
                else if (jumpSideLeft == true && isFacingRight == false)
                {
                    anim.SetFloat("hSpeed", calmSpeed);
                }
                else
                {
                    calmSpeed /= 1.4f;
                }

                rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed), rb.velocity.y);
                if(calmSpeed > 0f)
                {
                    if (jumpSideRight == true) { rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed) + calmSpeed, rb.velocity.y); }
                    else if (jumpSideLeft == true) { rb.velocity = new Vector2((konveerSpeed + airForceSpeed + groundSpeed) - calmSpeed, rb.velocity.y); }
                }
                else
                {
                    jumpSideRight = false;
                    jumpSideLeft = false;
                }
            }
            if (ledding == true)                                               //---при включенной лестнице
            {
                // Simple ladder: vertical speed is the rounded raw axis times speedLedder plus the
                // parent's; at the top only downward input moves. Other ladders ignore the parent.
                if(scrled.isSimple == true)
                {
                    if (transform.position.y < ledlimUp.position.y - 6)
                    {
                        rb.velocity = new Vector2(ledderParentSpeed, Mathf.Round(Input.GetAxisRaw("Vertical")) * speedLedder + ledderParentSpeedY);         //---1) двигаемся ввверх вниз если не достигли потолков лестницы 
                    }
                    else
                    if (moveVer < 0f)
                    {
                        rb.velocity = new Vector2(ledderParentSpeed, Mathf.Round(Input.GetAxisRaw("Vertical")) * speedLedder + ledderParentSpeedY);         //---2) или двигаемся в низ если мы были там изначально
                    }
                    else
                    {
                        rb.velocity = new Vector2(ledderParentSpeed, ledderParentSpeedY);
                    }
                }
                else
                {
                    rb.velocity = new Vector2(0f, Mathf.Round(Input.GetAxisRaw("Vertical")) * speedLedder);
                }

                // Keeps the shadow matching ground contact while climbing.
                if ((isGrounded && !shadow.activeInHierarchy) || (!isGrounded && shadow.activeInHierarchy))                      //---ну и тень так же. Ее место как бы одно из важных
                    shadow.SetActive(!shadow.activeInHierarchy);
            }
            // Turns the hero when input opposes the facing, except while climbing.
            if (moveHor < 0f && isFacingRight == true && ledding == false || moveHor > 0f && isFacingRight == false && ledding == false)                  //---ну как мы до сюда без этих переворотов, посмотрите на эту логику, так что Flip придумал (реализовал вернее)!
            {
                
                Flip();
            }
        }
        else                                                //---остановка персонажа при взгляде в пульт
        {
            // Working a console stops any landing slide.
            calmSpeed = 0f;
            if(lever != null)
            {
                // Leaving the lever by more than 0.5 in absolute x ends the lever use and clears
                // the push.
                if(Mathf.Abs(Mathf.Abs(transform.position.x) - Mathf.Abs(targetMain.position.x)) > 0.5f)
                {
                    leverSidePush = 0f;
                    if(onPulting == true)
                    {
                        onPulting = false;
                        anim.SetBool("onpulting", false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing while pulling, so a pull cannot turn the hero around. Mirrors the hero by
    /// negating localScale.x, which Death reads to pick a corpse.
    /// </summary>
    public void Flip()
    {
        if (pulling == false)
        {
            // Turning away from a pushable in front ends the push contact.
            if (push == true)//---если вправо и пульинг мимо, то отлипнет.    то же самое с левым таргетом
            {
                if (curpushRB.gameObject.transform.position.x > transform.position.x && isFacingRight == true ||        //<это описание есть выше в пулинг
                    curpushRB.gameObject.transform.position.x < transform.position.x && isFacingRight == false)         //<это описание есть выше в пулинг
                {
                    PullOff();
                }
            }
            // The spring parameters are updated on both sides of the scale change.
            sprMan.UpdateParameters();                          //---разворачивает тусы (тропа) и косы (сторона)
            isFacingRight = !isFacingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
            sprMan.UpdateParameters();
        }
    }

    /// <summary>
    /// Set when a falling body on layer 12 touches the hero in the air; OnCollisionStay2D kills
    /// once the hero is grounded under it, and leaving the contact clears it. The door flag does
    /// the same for layer 11.
    /// </summary>
    bool haveCollusionNotToGround;                          //<--решение проблемы --КОЛЛИЗИЮ С ОБЪЕКТОМ-- за два часа сука блять отыскать как
    bool haveDoorCollusionNotToGround;
    /// <summary>
    /// Scratch reference for the layer 11 bounds tests.
    /// </summary>
    Collider2D colliderCollision;
    /// <summary>
    /// Kills a hero pinned to the ground by a body that landed on them while airborne. The killer's
    /// collisions with both corpses are then ignored so they do not push each other.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 12 && haveCollusionNotToGround == true && isGrounded)
        {
            ignoreCollider2D = collision.gameObject.GetComponent<Collider2D>();
            Death();

            foreach (Collider2D col in deathHero.GetComponentsInChildren<Collider2D>())
            {
                Physics2D.IgnoreCollision(ignoreCollider2D, col);
            }
            foreach (Collider2D col in deathHeroLeft.GetComponentsInChildren<Collider2D>())
            {
                Physics2D.IgnoreCollision(ignoreCollider2D, col);
            }
        }

        //================для логического головоломки с дверями====тригеры и прочая фигнюшка
        if (collision.gameObject.layer == 11 && haveDoorCollusionNotToGround == true && isGrounded)
        {
            ignoreCollider2D = collision.gameObject.GetComponent<Collider2D>();
            Death();
            foreach (Collider2D col in deathHero.GetComponentsInChildren<Collider2D>())
            {
                Physics2D.IgnoreCollision(ignoreCollider2D, col);
            }
            foreach (Collider2D col in deathHeroLeft.GetComponentsInChildren<Collider2D>())
            {
                Physics2D.IgnoreCollision(ignoreCollider2D, col);
            }
        }
    }
    /// <summary>
    /// Kills on tag razor or layer 21 at once. Grounded hits from layer 11 or 12 kill in two cases:
    /// a layer 11 door moving down faster than 1 whose bottom is above the hero's and whose x span
    /// holds one edge of the hero, or any such body whose bottom is above the top of both hero
    /// colliders while moving down.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //-----------короче логика смерти при факающем столбе еще скромнее... наджется
        if (collision.gameObject.CompareTag("razor") == true || collision.gameObject.layer == 21)//обрезание колоннами
        {
            Death();
        }

        //=============Тригер для смерти о решетку если контакт по высоте сооставетствует макушке персонажа, сбоку китайские тосты===========
        if (collision.gameObject.layer == 12 && isGrounded == true || collision.gameObject.layer == 11 && isGrounded)
        {
            if(collision.gameObject.layer == 11)                        //для дверей
            {
                colliderCollision = collision.gameObject.GetComponent<Collider2D>();
                    if (colliderCollision.bounds.min.y > colStand.bounds.min.y && 
                        colStand.bounds.max.x > colliderCollision.bounds.min.x &&
                        colStand.bounds.max.x < colliderCollision.bounds.max.x ||

                        colliderCollision.bounds.min.y > colStand.bounds.min.y &&
                        colStand.bounds.min.x > colliderCollision.bounds.min.x &&
                        colStand.bounds.min.x < colliderCollision.bounds.max.x)
                {
                
                    if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.y < -1f)
                    {
                        ignoreCollider2D = collision.gameObject.GetComponent<Collider2D>();
                        Death();
                        Debug.Log("Death");
                        foreach (Collider2D col in deathHero.GetComponentsInChildren<Collider2D>())
                        {
                            Physics2D.IgnoreCollision(ignoreCollider2D, col);
                        }
                        foreach (Collider2D col in deathHeroLeft.GetComponentsInChildren<Collider2D>())
                        {
                            Physics2D.IgnoreCollision(ignoreCollider2D, col);
                        }
                    }
                }
            
            }

            if (collision.gameObject.GetComponent<Collider2D>().bounds.min.y > colStand.bounds.max.y)
            {
                if (collision.gameObject.GetComponent<Collider2D>().bounds.min.y > colCrawl.bounds.max.y)
                {
                    if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0f)
                    {
                        ignoreCollider2D = collision.gameObject.GetComponent<Collider2D>();
                        Death();
                        foreach (Collider2D col in deathHero.GetComponentsInChildren<Collider2D>())
                        {                                   //<--игнорит деревянный (кривой) фриз после смерти, чтобы не валялся и не мешается
                            Physics2D.IgnoreCollision(ignoreCollider2D, col);
                        }
                        foreach (Collider2D col in deathHeroLeft.GetComponentsInChildren<Collider2D>())
                        {                                   //<--игнорит деревянный (кривой) фриз после смерти, чтобы не валялся и не мешается
                            Physics2D.IgnoreCollision(ignoreCollider2D, col);
                        }
                    }
                }
            }

        }

        // Airborne contacts do not kill; they only set the flags that OnCollisionStay2D checks
        // once the hero lands.
        if(collision.gameObject.layer == 12 && isGrounded == false)
        {
            if (collision.gameObject.GetComponent<Collider2D>().bounds.min.y > colStand.bounds.max.y)
            {
                if (collision.gameObject.GetComponent<Collider2D>().bounds.min.y > colCrawl.bounds.max.y)
                {
                    if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0f)                           //---и все таки скорости в минуса разрешается проторговка контакта
                    {
                        haveCollusionNotToGround = true;
                    }
                }
            }
        }
        if(collision.gameObject.layer == 11 && isGrounded == false)
        {
            colliderCollision = collision.gameObject.GetComponent<Collider2D>();
            if (colliderCollision.bounds.min.y > colStand.bounds.min.y && 
                colStand.bounds.max.x > colliderCollision.bounds.min.x &&
                colStand.bounds.max.x < colliderCollision.bounds.max.x ||

                colliderCollision.bounds.min.y > colStand.bounds.min.y &&
                colStand.bounds.min.x > colliderCollision.bounds.min.x &&
                colStand.bounds.min.x < colliderCollision.bounds.max.x )
            {
                if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0f)
                {
                    haveDoorCollusionNotToGround = true;
                }
            }
        }
    }

    /// <summary>
    /// Leaving any body on the layer clears its flag.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 12)
        {
            haveCollusionNotToGround = false;
        }
        if (collision.gameObject.layer == 11)
        {
            haveDoorCollusionNotToGround = false;
        }
    }

    /// <summary>
    /// Set to 3 on each physics step spent inside a deathcol trigger. healthUpdate decrements
    /// before checking, so one setting gives two damaging steps.
    /// </summary>
    public int deathDanger = 0;
    /// <summary>
    /// Counts down danger, drains 10 health per step while it lasts and otherwise regains 1 per
    /// step. From 100, death comes in 10 damaging steps, and a full refill from 0 takes 100 steps.
    /// At 0 it calls Death and resets health to 100 for the next life.
    /// </summary>
    private void healthUpdate()
    {
        if(deathDanger > 0)
        {
            deathDanger--;
        }

        if(deathDanger > 0)
        {
            healthPoint -= 10;
            if(healthPoint < 0)
            {
                healthPoint = 0;
            }
        }
        else
        {
            if(healthPoint < 100)
            {
                healthPoint++;
                if(healthPoint > 100)
                {
                    healthPoint = 100;
                }
            }
        }

        if(healthPoint <= 0)
        {
            Death();
            healthPoint = 100;
        }
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "deathcol")
        {
            deathDanger = 3;
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
    }
    public void OnTriggerExit2D(Collider2D collision)
    {

    }
    /// <summary>
    /// Cycles the hand: bare hand, then key in hand with the hammer on the back, then hammer in
    /// hand with the key on the back, then back. The animator and the UI tool display get the new
    /// state, and nothing happens when noTools is set.
    /// </summary>
    public void StateChange()                               //<--смена (кнопкой)
    {
        if (noTools != true)
        {
            anim.SetTrigger("change");
            switch (state)
            {
                case 0:
                    ham.SetActive(true);                                //<--НА СПИНЕ:
                    key.SetActive(false);
                    hamINHAND.SetActive(false);                         //<--в руке:
                    keyINHAND.SetActive(true);
                    state = 1;                                          //<--КЛЮЧ ;then CurCol
                    curCol = colKey;
                    break;
                case 1:
                    ham.SetActive(false);
                    key.SetActive(true);
                    hamINHAND.SetActive(true);
                    keyINHAND.SetActive(false);
                    state = 2;                                            //<--МОЛОТОК ;then CurCol
                    curCol = colHam;
                    break;
                case 2:
                    ham.SetActive(true);
                    key.SetActive(true);
                    hamINHAND.SetActive(false);
                    keyINHAND.SetActive(false);
                    state = 0;                                          //<--РУКА ДЕФОЛТ
                    curCol = colHand;
                    break;
            }
            animUI.SetInteger("toolstate", state);
            anim.SetFloat("actionNum", state);
        }
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Ends push contact and the pushing animation and clears curpushRB, which the action code must
    /// not read afterwards.
    /// </summary>
    public void PullOff()
    {
        push = false;
        anim.SetBool("pushing", false);
        curpushRB = null;
    }
    public void NormalSpeed()
    {
        anim.speed = 1;
    }
    /// <summary>
    /// Freezes the animator by setting its speed to 0; NormalSpeed and StartActionAnimation set it
    /// back to 1.
    /// </summary>
    public void StopActionAnimation()
    {
        anim.speed = 0;
    }
    public void StartActionAnimation()
    {
        anim.speed = 1;
        anim.SetBool("action", true);
    }
    /// <summary>
    /// Leaves any console first, plays the jet death effect if flying, then shows the death panel
    /// and music. The corpse is chosen by localScale.x being exactly 1 or -1; it inherits twice the
    /// horizontal speed and takes the camera. Deactivating this object stops Update and
    /// FixedUpdate, and re-enabling runs OnEnable as the respawn.
    /// </summary>
    public void Death()
    {
        DoNotOnPulting();
        if(jet == true && psJetDeath != null)
        {
            psJetDeath.transform.position = transform.position;
            fly = false;
            psJetDeath.Play();
        }

        deathmusicanim.SetBool("dead", true);
        isDeath = true;
        pnlDeath.SetActive(true);
        if(this.transform.localScale.x == 1f)
        {
            deathHero.SetActive(true);
            scrCam.target = deathHero.transform;

            deathKey.SetActive(true);
            deathHammer.SetActive(true);
            rbdeathHero.velocity = new Vector2(rb.velocity.x*2, rb.velocity.y);
            this.gameObject.SetActive(false);

            deathHero.transform.position = deathPos.position;
            deathKey.transform.position = deathPos.position;
            deathHammer.transform.position = deathPos.position;
        }
        else if(this.transform.localScale.x == -1f)
        {
            deathHeroLeft.SetActive(true);
            scrCam.target = deathHeroLeft.transform;

            deathKey.SetActive(true);
            deathHammer.SetActive(true);
            rbdeathHeroLeft.velocity = new Vector2(rb.velocity.x * 2, rb.velocity.y);
            this.gameObject.SetActive(false);

            deathHeroLeft.transform.position = deathPos.position;
            deathKey.transform.position = deathPos.position;
            deathHammer.transform.position = deathPos.position;
        }
    }

    //======
    public void ActionTriggerSetOnn()
    {
        // With the key, the collider turns on only if the action is still held; other tools and
        // the hand turn on unconditionally.
        if (state == 1)
        {
            if (act == true)
                curCol.enabled = true;

        }
        else
            curCol.enabled = true;
    }

    //------
    public void DoNotOnPulting()
    {

        // Same cleanup as releasing Action; Death calls it so no console, pull or frozen animator
        // survives into the next life.
        NormalSpeed();
        leverSidePush = 0f;

        if (onPulting == true)
        {
            onPulting = false; //---------при любом случае можно было б включать это в класс-----------
            anim.SetBool("onpulting", false);
            anim.SetBool("button", false);
        }
        speedRun = 17f;
        isEnableCreateJoint = false;
        anim.SetBool("action", false);
        act = false;
        if (state != 0) // <----- так как иначе руки вылазят и нефигово мешают процессу
            curCol.enabled = false;
        if (pulling == true)
        {
            hjPull.enabled = false;
            anim.SetBool("pulling", false);
            pulling = false;
        }
        halfblink.SetActive(true);
    }
}
