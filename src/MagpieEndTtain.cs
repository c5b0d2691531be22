/*
 * Runs a magpie that idles and keeps facing the hero until a "hand" collider touches it. It then
 * gives the hero an object with sprToTransf, rings the bell and opens story entry letternum. Next
 * it flies to trTarget and deactivates itself once within 0.5 units. done switches Update from the
 * idle branch to the flight branch and blocks any further handover.
 */
using UnityEngine;

public class MagpieEndTtain : MonoBehaviour
{

    public AudioSource sor;
    public AudioClip[]  sndMagpie;

    public Hero scrHero;
    public Transform trHero;
    public Transform trTarget;

    /// <summary>
    /// The first idle call comes after 100 seconds; later gaps are drawn in Update.
    /// </summary>
    private float tmr = 100;

    public Animator animMagpie;
    private bool faceleft;
    private bool done;
    public int letternum;
    public float speed;
    public Sprite sprToTransf;
    public GameObject goBodyIdle;
    public GameObject goBodyFly;
    private void OnEnable()
    {
        // faceleft is set true without touching the scale, so it matches only while the object
        // starts unflipped.
        faceleft = true;
        goBodyIdle.SetActive(true);
        goBodyFly.SetActive(false);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!done)
        {
            if (collision.CompareTag("hand"))
            {
                sor.Play();
                sor.PlayOneShot(sndMagpie[Random.Range(0, sndMagpie.Length)]);

                animMagpie.SetBool("ground", false);
                goBodyIdle.SetActive(false);
                goBodyFly.SetActive(true);
                scrHero.GetInterObj(0, sprToTransf, this.transform.position);
                HeroSound.instHeroSound.RingMyBell();
                MainScriptUI.mainInst.StoryON(letternum);
                done = true;
                // Checked case by case, the two flips always leave faceleft false: at x > 0 facing
                // left one flip, at x > 0 facing right two, at x ≤ 0 facing left one, otherwise
                // none.
                if (this.transform.position.x>0)
                {
                    Flip();
                }
                if (faceleft)
                {
                    Flip();
                }

            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
        if (done)
        {
            // Once done, it moves at speed units per second and is switched off within 0.5 units
            // of trTarget.
            if (Vector2.Distance(transform.position, trTarget.position) <= 0.5f)
            {
                gameObject.SetActive(false);
            }
            else
            {
                transform.position = Vector2.MoveTowards(transform.position, trTarget.position, speed * Time.deltaTime);
            }
        }
        else
        {
            if (tmr <= 0)
            {

                sor.PlayOneShot(sndMagpie[Random.Range(0, sndMagpie.Length)]);
                // The integer overload gives whole seconds from 0 to 49.
                tmr = Random.Range(0, 50);
            }
            else
            {
                tmr -= Time.deltaTime;
            }

            if (faceleft)
            {
                if (trHero.position.x > transform.position.x)
                {
                    Flip();
                }
            }
            else
            {
                if (trHero.position.x < transform.position.x)
                {
                    Flip();
                }
            }

        }
    }

    public void Flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

        faceleft = !faceleft;
    }
}
