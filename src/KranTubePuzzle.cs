/*
 * Runs a valve puzzle in which the linked roll mechanism's solved flag changes what a hand touch
 * does. Before it is solved, a hand only plays the valve animation. After it is solved, the first
 * touch runs a one-time finale and later touches set the "done" bool. A timer fires the "maggo"
 * trigger every 10.2 to 15 seconds of physics time. SoundPlay, SndValveOff, SndValve and the crow
 * attack setters are public hooks for sounds and the crow attack flag. OnEnable restores the
 * unsolved setup: done cleared, the three vor objects shown, the letter hidden and the main
 * animator at state 0.
 */
using UnityEngine;

public class KranTubePuzzle : MonoBehaviour
{
    public RollTybeMechanism scrRoll;
    public Animator anim;
    public Animator animMain;
    public ParticleSystem psSteamSmall;
    public ParticleSystem psSteamBig;
    public ParticleSystem psCrows;
    public AudioSource sorPS;
    public AudioSource sorValve;
    public AudioSource sorCrow;
    public AudioClip sndValveSkrip;
    public AudioClip sndpshSmall;
    public AudioClip sndpshBig;
    public AudioClip sndValveOFF;
    public AudioClip sndValveHit;
    public AudioClip sndCrowOut;
    public bool done;
    public Magpie scrMag;
    public Animator animCrow;
    public GameObject vor1;
    public GameObject vor2;
    public GameObject vor3;
    public GameObject letterinbox;
    public MagpieTrigger scrMagTr;

    private float timer;
    public PostmanOld scrPostman;

    public void OnEnable()
    {
        anim.SetBool("done", false);
        done = false;
        vor1.SetActive(true);
        vor2.SetActive(true);
        vor3.SetActive(true);
        letterinbox.SetActive(false);
        animMain.SetInteger("state", 0);
    }
    public void FixedUpdate()
    {
        // The timer starts at 0, so the first physics step fires the trigger at once before the
        // random wait begins.
        if (timer <= 0)
        {
            anim.SetTrigger("maggo");
            timer = Random.Range(10.2f, 15.0f);
        }
        else
        {
            timer -= Time.fixedDeltaTime;
        }
    }
    public void SoundPlay()
    {
        // Before the roll mechanism is solved, the small steam puff and sound play. Afterwards the
        // big ones play. The valve creak plays either way.
        if (scrRoll.solved == false)
        {
            sorPS.PlayOneShot(sndpshSmall);
            psSteamSmall.Play();
        }
        else
        {
            sorPS.PlayOneShot(sndpshBig);
            psSteamBig.Play();
        }
        sorValve.PlayOneShot(sndValveSkrip);

    }
    public void SndValveOff()
    {
        sorValve.PlayOneShot(sndValveOFF);
    }

    public void SndValve()
    {
        sorValve.PlayOneShot(sndValveHit);
    }

    public void SetVoronAttackOn()
    {
        animCrow.SetBool("attack", true);
    }

    public void SetVoronAttackOff()
    {
        animCrow.SetBool("attack", false);
    }
    public void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("hand"))
        {
            if (scrRoll.solved == false)
            {
                anim.SetTrigger("go");
            }
            else
            {
                // done makes the finale run only once per enable. Later hand touches just set the
                // "done" bool on anim.
                if (done == false)
                {
                    anim.SetTrigger("go");
                    done = true;
                    anim.SetTrigger("maggo2");
                    psCrows.Play();
                    animCrow.SetBool("attack", false);
                    sorCrow.PlayOneShot(sndCrowOut);
                    // The finale hides the vor objects, sets the magpie trigger active, moves the
                    // main animator to state 1 and clears the postman's vorchanie flag.
                    vor1.SetActive(false);
                    vor2.SetActive(false);
                    vor3.SetActive(false);
                    scrMagTr.active = true;
                    animMain.SetInteger("state", 1);
                    scrPostman.vorchanie = false;
                }
                else
                {
                    anim.SetBool("done", true);
                }
            }
        }
    }
}
