/*
 * Drives a SurfaceEffector2D conveyor from a control panel or a lever, keeping its animator and
 * optional audio pitch in step with the belt speed. The speed found on the effector in Awake is
 * the base value that OnEnable restores and that lever settings scale. Each physics step the panel
 * is polled, then the lever. While the hero touches the belt, the belt speed scaled by 2.27/2.35
 * is copied to the hero.
 */
using UnityEngine;

public class KonveerScript : MonoBehaviour
{
    public int deltaSpeed = 3;

    public Animator anim;
    SurfaceEffector2D surEffector;

    public ControlPult controlPult;
    public Lever lever;
    public SimpleButtonScript button;

    float startSpeed;
    float speed;

    float timeUpButton = 0.5f;
    float timeDownButton = 0.5f;

    public AudioSource sor;

    bool plusSpeedBool;
    bool minusSpeedBool;

    void Awake()
    {
        anim = GetComponent<Animator>();
        surEffector = GetComponent<SurfaceEffector2D>();

        startSpeed = surEffector.speed;
        speed = surEffector.speed;
    }

    void OnEnable()
    {
        SetKonveerSpeed(startSpeed);
        timeUpButton = 0.5f;
        timeDownButton = 0.5f;
    }

    // Start is called before the first frame update
    void Start()
    {
        anim.SetFloat("speed", -1 * surEffector.speed / 2.35f);
    }

    void FixedUpdate()
    {
        ControlOfPult();
        ControlOfLever();
        ControlOfButton();
    }
    /// <summary>
    /// A press changes speed once, on the first step it is seen. The press then counts down 0.5
    /// seconds before the panel buttons are reset and another step can be taken. Example with
    /// deltaSpeed 3 from 6: one press gives 9, the next gives 12, which clamps and calls
    /// haveUpLimited, and a third stays at 12.
    /// </summary>
    void ControlOfPult()
    {
        if (controlPult)
        {
            if (controlPult.upPushed)
            {
                if (!plusSpeedBool)
                {
                    plusSpeedBool = true;
                    minusSpeedBool = false;

                    speed += deltaSpeed;
                    if (speed >= 12)
                    {
                        speed = 12;
                        controlPult.haveUpLimited();
                    }
                    else
                    {
                        controlPult.OutOfLimited();
                    }

                    SetKonveerSpeed(speed);

                }

                timeUpButton -= Time.deltaTime;
                if (timeUpButton <= 0)
                {
                    plusSpeedBool = false;
                    timeUpButton = 0.5f;
                    controlPult.buttonReset();
                }
            }
            else if (controlPult.downPushed)
            {
                if (!minusSpeedBool)
                {
                    minusSpeedBool = true;
                    plusSpeedBool = false;

                    speed -= deltaSpeed;
                    if (speed <= -12)
                    {
                        speed = -12;
                        controlPult.haveDownLimited();
                    }
                    else
                    {
                        controlPult.OutOfLimited();
                    }

                    SetKonveerSpeed(speed);
                }

                timeDownButton -= Time.deltaTime;
                if (timeDownButton <= 0)
                {
                    minusSpeedBool = false;
                    timeDownButton = 0.5f;
                    controlPult.buttonReset();
                }
            }
        }
    }
    /// <summary>
    /// A fixed lever only flips the direction at the base speed, setting -startSpeed for 1 and
    /// startSpeed for -1. A free lever sets the speed to leverParameter times the base size on
    /// every step.
    /// </summary>
    void ControlOfLever()
    {
        if (lever)
        {
            if (lever.isFixLever)
            {
                if(lever.leverParameter == 1)
                {
                    SetMoveSide(-1.0f);
                }
                else if(lever.leverParameter == -1)
                {
                    SetMoveSide(1.0f);
                }
            }
            else
            {
                SetKonveerSpeed(lever.leverParameter * Mathf.Abs(startSpeed));
            }
        }
    }
    void ControlOfButton()
    {
        if (button)
        {
        }
    }
    /// <summary>
    /// The animator parameter is minus the speed over 2.35, and the pitch is its size over 8; for
    /// example, speed 4.7 gives -2 and 0.5875.
    /// </summary>
    void SetKonveerSpeed(float sp)
    {
        surEffector.speed = sp;
        speed = sp;
        anim.SetFloat("speed", -1 * surEffector.speed / 2.35f);

        if (sor != null)
        {
            sor.pitch = Mathf.Abs(surEffector.speed / 8);
        }
    }
    /// <summary>
    /// Unlike SetKonveerSpeed, this leaves the speed field unchanged, so a later panel press steps
    /// from the last value set there.
    /// </summary>
    void SetMoveSide(float side)
    {
        if(side < 0)
        {
            surEffector.speed = -startSpeed;
            anim.SetFloat("speed", -1 * surEffector.speed / 2.35f);

            if (sor != null)
            {
                sor.pitch = Mathf.Abs(surEffector.speed / 8);
            }
        }
        else
        {
            surEffector.speed = startSpeed;
            anim.SetFloat("speed", -1 * surEffector.speed / 2.35f);

            if (sor != null)
            {
                sor.pitch = Mathf.Abs(surEffector.speed / 8);
            }
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Hero.instance.konveerSpeed = 2.27f * surEffector.speed / 2.35f;
            Hero.instance.konveerSpeedGT = 2.27f * surEffector.speed / 2.35f;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Hero.instance.konveerSpeed = 2.27f * surEffector.speed / 2.35f;
            Hero.instance.konveerSpeedGT = 2.27f * surEffector.speed / 2.35f;
        }
    }

    /// <summary>
    /// Only konveerSpeed is cleared on leaving; konveerSpeedGT keeps the last value written.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Hero.instance.konveerSpeed = 0;
        }
    }
}
