/*
 * One part of a multi-part puzzle, filled by holding a key in its trigger. A key entering while
 * the panel is opened starts the fill, and leaving drains it. A full strip sets this part's flag
 * in the main script for waittime seconds and asks it to check. Once that time runs out the flag
 * clears, so all parts must be full within overlapping windows. Finish, called by the main script
 * on success, freezes the part at full.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZavodPuzzlePart : MonoBehaviour
{
    public int numpuzzle;
    public ZavodPuzzleMain scrMain;
    public Image imgGreenStrip;
    public AudioSource sor;
    public AudioClip sndEnd;
    public float upspeed, downspeed, waittime;
    public bool done, zero, up, wait, act;
    float tmr;
    public Animator anim;
    public SpriteRenderer spren;
    public ZavodPult scrPult;

    public void OnEnable()
    {
        scrMain.full[numpuzzle] = false;
        spren.enabled = false;
        tmr = 0;
        imgGreenStrip.fillAmount = 0;
        zero = false;
        done = false;
        anim.SetBool("done", false);
        act = false;
        sor.Stop();
    }
    
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("key"))
        {
            if (scrPult.opened)
            {
                up = true;
                act = true;
                anim.SetBool("blink",true);
                sor.Play();
            }
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("key"))
        {
            up = false;        }
    }
    
   
    void FixedUpdate()
    {
        if (!done)
        {
            if (!wait)
            {
                if (act)
                {
                    if (up)
                    {
                        if (imgGreenStrip.fillAmount < 1)
                        {
                            // With upspeed 5 and a 0.02 s step the strip gains 0.01 per step and
                            // fills in 2 s; pitch follows it from 1 up to 2.
                            imgGreenStrip.fillAmount += (Time.fixedDeltaTime * upspeed * 0.1f);
                            sor.pitch = 1 + imgGreenStrip.fillAmount;
                        }
                        else
                        {
                            tmr = waittime;
                            spren.enabled = true;                            
                            // If the key is still inside when the wait ends, the strip is already
                            // full, so the next step sets the flag and checks again.
                            wait = true; scrMain.full[numpuzzle] = true;
                            scrMain.Check();
                        }
                    }
                    else
                    {
                        // Without the key the strip drains; at zero the part goes idle and stops
                        // the blink and sound until a key enters again.
                        if (imgGreenStrip.fillAmount > 0)
                        {
                            imgGreenStrip.fillAmount -= (Time.fixedDeltaTime * downspeed * 0.1f);
                            sor.pitch = 1 + imgGreenStrip.fillAmount;
                        }
                        else { act = false; anim.SetBool("blink", false); sor.Stop();}
                    }
                }
            }
            else
            {
                if (tmr < 0)
                {                    
                    scrMain.full[numpuzzle] = false;
                    wait = false;
                    spren.enabled = false;
                }
                else { tmr -= Time.fixedDeltaTime; }
            }
        }
    }
    public void Finish()
    {
        done = true;
        anim.SetBool("done", true);
        anim.SetBool("blink", true);
        imgGreenStrip.fillAmount = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
