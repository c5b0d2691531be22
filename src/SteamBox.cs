/*
 * Runs a steam-powered lift box in three phases. A "key" collider staying in the trigger charges
 * _timerReady up to timerReady; at full charge the box becomes ready and plays its clock loop.
 * Once the key leaves, FixedUpdate drains the charge, and at zero a ready box starts rising for
 * timerFly seconds, pushed up or sideways. StopRising clears ready, so each flight needs a fresh
 * charge. OnEnable moves the box back to its Awake position and resets every phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamBox : MonoBehaviour
{
    public bool horizon;
    public bool vertical = true;

    [HideInInspector]
    public float startForce;
    public float constForce;
    public AudioSource sor;
    public AudioClip clockLoop;
    public AudioClip turnon;
    public AudioClip riseOnce;
    public AudioClip riseLoop;
    public bool slowBox;
    public bool horBox;
    public ParticleSystem psSteamOnce;
    public ParticleSystem psSteam;
    public ParticleSystem psHorizonSteam;
    bool fixing;
    bool go;
    bool count;
    bool ready;
    Vector2 startpos;
    public GameObject fullObj;
    public Rigidbody2D rb;
    public Image imgRound;
    public GameObject canvaz;
    public SpriteRenderer spArrow;
    public SpriteRenderer spBar;
    public Hero scrHero;
    public float timerReady;
    public float timerCount;
    public float timerFly;
    [HideInInspector]
    public float _timerReady;
    [HideInInspector]
    public float _timerCount;
    [HideInInspector]
    public float _timerFly;
    public Animator anim;
    public Transform upLim;
    float upPointY;
    float downPointY;

    public PhysicsMaterial2D _0;
    public PhysicsMaterial2D _04;
    public PolygonCollider2D col;

    Vector2 equilibriumForce;
    float equilibriumForceY;
    float forceY;

    private void Awake()
    {
        startpos = transform.position;
        equilibriumForce = Physics2D.gravity * rb.mass * rb.gravityScale;
        // Upward force that exactly cancels gravity; for example gravity -9.81, mass 2 and
        // gravityScale 1 give 19.62.
        equilibriumForceY = Physics2D.gravity.y * rb.mass * rb.gravityScale * -1;
        // The box always starts with the _04 material.
        col.sharedMaterial = _04;
    }

    private void OnEnable()
    {
        transform.position = startpos;
        spArrow.enabled = false;
        spBar.size = new Vector2(0, 0.2f);
        imgRound.fillAmount = 0;
        go = false;
        ready = false;
        fixing = false;
        _timerReady = 0;
        _timerCount = 0;
        _timerFly = 0;
        anim.SetBool("on", false);
    }

    void FixedUpdate()
    {
        if (go)
        {
            if (_timerFly <= 0)
            {
                StopRising();
            }
            else
            {
                if (vertical)
                {
                    // Dividing by 1.05 each step removes about 4.8% of the vertical speed, so the
                    // box settles near the top instead of bouncing around it.
                    rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y / 1.05f);

                    // Force fades linearly from constForce at the start height to the balancing
                    // force at upLim; with down 0, up 10, constForce 50 and equilibrium 20, y 0
                    // gives 50, y 5 gives 35 and y 10 gives 20. Above upLim the fraction goes
                    // negative, so the force drops below equilibrium and the box sinks back.
                    forceY = equilibriumForceY + (constForce - equilibriumForceY) * (1 - (transform.position.y - downPointY) / (upPointY - downPointY));
                    rb.AddRelativeForce(new Vector2(0, forceY));
                }
                else if (horizon)
                {
                    // AddRelativeForce uses local axes, so a rotated box is pushed along its own
                    // x.
                    rb.AddRelativeForce(new Vector2(constForce / 1.4f, 0));
                }
                _timerFly -= Time.fixedDeltaTime;
            }
        }
        else
        {
            // While the key is still in the trigger the charge neither drains nor triggers a
            // launch.
            if (!fixing)
            {
                if (_timerReady > 0)
                {
                    _timerReady -= Time.fixedDeltaTime;
                    // The bar shrinks with the remaining charge, acting as the launch countdown; a
                    // box that was not fully charged drains the same way but never launches.
                    spBar.size = new Vector2(_timerReady / timerReady, 0.2f);
                }
                else
                {
                    if (ready)
                    {
                        StartRising();
                    }
                }
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Touching the key stops the idle animation and shows the charge UI if the box is not
        // ready yet.
        if (collision.gameObject.tag == "key")
        {
            fixing = true;
            anim.SetBool("on", false);
            if (!ready)
            {
                // The round charge UI appears only for a box that is not yet ready.
                canvaz.SetActive(true);
            }
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "key")
        {
            if (_timerReady < timerReady)
            {
                // In a stay callback Time.deltaTime is the fixed step, so charging follows physics
                // time, not the frame rate.
                _timerReady += Time.deltaTime;
                spBar.size = new Vector2(_timerReady / timerReady, 0.2f);
            }
            else
            {
                if (!ready)
                {
                    spArrow.enabled = true;
                    anim.SetBool("on", true);
                    sor.PlayOneShot(turnon);
                    sor.clip = clockLoop;
                    sor.Play();
                    ready = true;
                }
            }
            if (!ready)
            {
                imgRound.fillAmount = _timerReady / timerReady;
            }
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "key")
        {
            fixing = false;
            canvaz.SetActive(false);
        }
    }
    public void StartRising()
    {
        _timerFly = timerFly;
        go = true;
        if (vertical)
        {
            psSteam.Play();
            psSteamOnce.Play();
        }
        else if (horizon)
        {
            psHorizonSteam.Play();
        }
        anim.SetBool("on", false);
        // Stopping first cuts the clock loop before the rise sounds replace it.
        sor.Stop();
        sor.PlayOneShot(riseOnce);
        sor.clip = riseLoop;
        sor.Play();

        upPointY = upLim.position.y;
        // The lower bound is wherever the box is when rising begins, so the force curve in
        // FixedUpdate is measured from that height.
        downPointY = transform.position.y;
    }
    public void StopRising()
    {
        go = false;
        ready = false;
        spArrow.enabled = false;
        if (vertical)
        {
            psSteam.Stop();
        }
        else if (horizon)
        {
            psHorizonSteam.Stop();
        }
        sor.Stop();
    }

}
