/*
 * Runs a lift repair puzzle triggered by the hero's hand. Touches move state from 0 to 1 when hero
 * key 1 is held (fitting the relay) and from 1 to 2 with key 2. After that, touches toggle between
 * 2 and 3, switching the lift animator, indicator lights and looping sound. A missing item shows
 * cloudPACK, which Update hides after two seconds.
 */
using UnityEngine;

public class WashLiftMech : MonoBehaviour
{
    /// <summary>
    /// Set by a touch in state 0 without key 1; WashMKF.Action reads it to advance its dialogue,
    /// and only OnEnable clears it here.
    /// </summary>
    public bool touched;
    public bool fixxxed;//если с кнопки фиксировали
    public bool onoff;//если кнопка пашет


    public Animator anim;
    public Animator animlift;

    public int state; //стадия ремонта

    bool visible;
    /// <summary>
    /// Seconds left before cloudPACK is hidden; Update counts it down only while visible is set.
    /// </summary>
    float tmr;

    public GameObject cloudKat;
    public GameObject cloudRel;
    public GameObject cloudPACK;
    public GameObject kat;
    public GameObject relegreen;
    public GameObject relered;
    public GameObject rele;

    public Hero scrHero;
    public AudioSource sor;

    public AudioClip click1;
    public AudioClip click2;
    public AudioClip clickon;
    public AudioClip clickoff;
    public AudioClip cloudappear;
    public AudioClip shutdown;

    public ParticleSystem ps;

    void OnEnable()
    {
        // Resets to the unrepaired state, with both hint clouds shown and the lift animator off.
        ps.Play();

        relegreen.SetActive(false);//все выкл
        relered.SetActive(false);
        cloudKat.SetActive(true);
        cloudRel.SetActive(true);
        cloudPACK.SetActive(false);
        kat.SetActive(false);
        rele.SetActive(false);
        touched = false;
        fixxxed = false;
        onoff = false;
        animlift.enabled = false;
        anim.SetBool("woking", false);
        anim.SetBool("fixed", false);

        state = 0;

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("hand"))
        {
            switch (state)
            {
                case 0:
                    // In state 0, cloudPACK appears on every touch, with or without key 1, because
                    // it comes after the if/else.
                    if (scrHero.keys[1])
                    {
                        rele.SetActive(true);
                        cloudRel.SetActive(false);
                        ps.Stop();
                        scrHero.GetOFFInterObj(1);
                        sor.PlayOneShot(click1);
                        state = 1;
                    }
                    else touched = true;

                    cloudPACK.SetActive(true);
                    sor.PlayOneShot(cloudappear);
                    tmr = 2;
                    visible = true;
                    break;
                case 1:
                    if (scrHero.keys[2])
                    {
                        kat.SetActive(true);
                        cloudKat.SetActive(false);
                        scrHero.GetOFFInterObj(2);
                        sor.PlayOneShot(click2);
                        state = 2;
                    }
                    else
                    {
                        cloudPACK.SetActive(true);
                        sor.PlayOneShot(cloudappear);
                        tmr = 2;
                        visible = true;
                    }
                    break;
                case 2:
                    // Turning on: the relay shows green, both animator flags are set, the lift
                    // animator is enabled, and sor starts its own clip as well as the click.
                    rele.SetActive(false);
                    relegreen.SetActive(true);
                    relered.SetActive(false);
                    anim.SetBool("fixed", true);
                    anim.SetBool("woking", true);
                    animlift.enabled = true;
                    sor.PlayOneShot(clickon);
                    sor.Play();
                    state = 3;
                    break;
                case 3:
                    relegreen.SetActive(false);
                    relered.SetActive(true);
                    anim.SetBool("fixed", false);
                    anim.SetBool("woking", false);
                    animlift.enabled = false;
                    sor.Stop();
                    sor.PlayOneShot(clickoff);
                    sor.PlayOneShot(shutdown);
                    state = 2;
                    break;
            }
        }

    }
    void Update()
    {
        if (visible)
        {
            // Each touch that shows the cloud resets tmr to 2, so the cloud stays up two seconds
            // after the latest touch.
            if (tmr <= 0)
            {
                cloudPACK.SetActive(false);
                visible = false;
            }
            else tmr -= Time.deltaTime;
        }
    }

}
