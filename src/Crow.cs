/*
 * Drives a crow in one of three modes chosen by numCrow. Modes 0 and 1 wait for the Player to
 * enter the trigger, repeat an idle animation trigger, and fly toward trEndPos once the hero comes
 * close. Mode 2 takes off as soon as it is enabled, flies to the potato, takes it with GetPotatoe
 * and carries it back to its start. In each mode the object deactivates itself when the flight
 * ends, and OnEnable puts it back at startPos.
 */
using UnityEngine;

public class Crow : MonoBehaviour
{
    [Header("0-на бомбе, 1-с котом, 2- картофельный вор")]
    public int numCrow;
    public Animator anim;
    public AudioSource sor;
    public AudioClip sndCarrr;
    public Vector2 startPos;
    public Vector2 endPos;
    public Transform trEndPos;
    public bool fly;
    public bool _start;
    public float speed;
    float timer;
    public bool changebledist;
    public float _disthero;
    public Transform trHero;
    public bool havepotato;
    public Transform tr;
    public Transform potato;
    public Transform trPotatoBNox;
    public Rigidbody2D rbPotato;
    public PolygonCollider2D colPotato;

    void Awake()
    {
        tr = GetComponent<Transform>();
        // Captured once as the world position at Awake; each OnEnable moves the crow back here,
        // and mode 2 flies back here.
        startPos = transform.position;
    }
    void OnEnable()
    {
        transform.position = startPos;
        sor.Stop();
        anim.SetBool("start", false);
        anim.SetBool("fly", false);
        fly = false;
        _start = false;
        endPos = trEndPos.position;
        if (numCrow == 2)
        {
            sor.Play();
            sor.PlayOneShot(sndCarrr);
            havepotato = false;
            anim.SetBool("fly", true);
            fly = true;
        }
    }

    void Start()
    {
        trHero = Hero.instance.transform;
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            if (!_start)
            {
                anim.SetBool("start", true);
                _start = true;
            }
        }
    }

    public void FlyAway()
    {
        sor.PlayOneShot(sndCarrr);
        sor.Play();
        anim.SetBool("fly", true);
        fly = true;
    }
    public void GetPotatoe()
    {
        potato.parent = trPotatoBNox;
        // Mirrors the crow horizontally by negating scale x, so it faces back the way it came.
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
        sor.PlayOneShot(sndCarrr);
        havepotato = true;
        // Stopping the potato's physics and collider lets it follow trPotatoBNox as a child
        // instead of falling.
        rbPotato.velocity = Vector2.zero;
        rbPotato.bodyType = RigidbodyType2D.Kinematic;
        colPotato.enabled = false;
    }

    void Update()
    {

        if (numCrow == 2)
        {
            if (havepotato)
            {
                // MoveTowards moves at a constant speed units per second, and the 0.1 tolerance
                // ends each leg.
                if (Vector2.Distance(tr.position, startPos) <= 0.1f)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    tr.position = Vector2.MoveTowards(tr.position, startPos, speed * Time.deltaTime);
                }
            }
            else
            {
                if (Vector2.Distance(tr.position, potato.position) <= 0.1f)
                {
                    GetPotatoe();
                }
                else
                {
                    tr.position = Vector2.MoveTowards(tr.position, potato.position, speed * Time.deltaTime);
                }
            }
        }
        else
        {
            if (fly)
            {
                // Lerp closes a fixed fraction of the remaining gap each frame, so the crow slows
                // and never quite arrives. That is why the exit test sits 5 units short in x: with
                // endPos.x at 20, the crow deactivates once x reaches 15.
                transform.position = Vector2.Lerp(transform.position, endPos, speed * Time.deltaTime);
                if (transform.position.x >= endPos.x - 5f)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                if (_start)
                {
                    float dist = Vector2.Distance(transform.position, trHero.position);
                    // Once FlyAway sets fly, Update takes the flight branch, so FlyAway runs only
                    // once per flight.
                    if (!changebledist)
                    {
                        if (dist < 5f)
                        {
                            FlyAway();
                        }
                    }
                    else
                    {
                        if (dist < _disthero)
                        {
                            FlyAway();
                        }
                    }
                    // timer starts at 0, so the first strike or car trigger fires on the first
                    // frame after _start, and later ones come 3.1 to 5.1 seconds apart. Values of
                    // numCrow other than 0 and 1 set no trigger.
                    if (timer <= 0f)
                    {
                        switch (numCrow)
                        {
                            case 0: anim.SetTrigger("strike"); break;
                            case 1: anim.SetTrigger("car"); break;
                        }
                        timer = Random.Range(3.1f, 5.1f);
                    }
                    else
                    {
                        timer -= Time.deltaTime;
                    }
                }
            }
        }
    }
}
