/*
 * Runs a dog's states through its Animator. A collider tagged "pull" in the trigger sets
 * intrigger, and while the dog is not done, Update switches the rrrr growl flag at random
 * intervals. GetBone and Attack both set done. Attack and the trigger entry do nothing once done,
 * but GetBone has no such check. OnEnable clears done and resets the animator flags, the collider
 * and the bowl sprite.
 */
using UnityEngine;

public class Dog : MonoBehaviour
{
    public Animator anim;
    public AudioSource sor;
    public AudioClip[] sndGav;
    public AudioClip[] sndRrrrr;
    public AudioClip sndRise;
    public AudioClip sndGetBone;
    public AudioClip sndKus;
    public SpriteRenderer sprenMiska;
    public SpriteRenderer sprenDogInBudka;
    public Sprite miskaNOBONE;
    public Sprite miskaWITHBONE;
    bool intrigger;
    public BoxCollider2D col;
    public bool done; //выполнил 
    bool rrrr; //r r r r r

    private void OnEnable()
    {
        anim.SetTrigger("start");
        intrigger = false;
        done = false;
        anim.SetBool("intrigger", false);
        anim.SetBool("rrrr", false);
        anim.SetFloat("idle", 0f);
        col.enabled = true;
        sprenMiska.sprite = miskaNOBONE;
        anim.SetBool("boneEST", false);
    }

    /// <summary>
    /// Plays one clip picked at random from sndGav; Rrrr does the same from sndRrrrr.
    /// </summary>
    public void GavGav()
    {
        int r = Random.Range(0, sndGav.Length);
        sor.PlayOneShot(sndGav[r], 1f);
    }
    public void Rrrr()
    {
        int r = Random.Range(0, sndRrrrr.Length);
        sor.PlayOneShot(sndRrrrr[r], 1f);
    }
    public void GetBone()
    {
        anim.SetFloat("idle", 1f);
        // Turning the collider off ends further trigger events for this dog.
        col.enabled = false;
        sprenMiska.sprite = miskaWITHBONE;
        sor.PlayOneShot(sndGetBone, 1f);
        anim.SetBool("intrigger", false);
        anim.SetBool("boneEST", true);
        done = true;
    }
    public void GetBoneEnd()
    {
        sprenMiska.sprite = miskaNOBONE;
    }
    public void Attack()
    {
        if (!done)
        {
            anim.SetTrigger("attack");
            intrigger = false;
            anim.SetBool("intrigger", false);
            sor.PlayOneShot(sndKus, 0.4f);
            done = true;
        }
    }
    public void SndRise()
    {
        sor.PlayOneShot(sndRise, 1f);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("pull"))
        {
            if (!done)
            {
                intrigger = true;
                anim.SetBool("intrigger", true);
            }
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("pull"))
        {
            intrigger = false;
            anim.SetBool("intrigger", false);
        }
    }

    /// <summary>
    /// Set only here, not in OnEnable, so a later enable continues from the value left before.
    /// </summary>
    float tmr = 3f;
    private void Update()
    {
        if (!done)
        {
            if (intrigger)
            {
                if (tmr <= 0f)
                {
                    if (!rrrr)
                    {
                        // Growl phases last 0.7 to 3.1 seconds and quiet phases 0.7 to 4.1
                        // seconds. The first switch comes after 3 seconds of time with the pull
                        // collider inside, since tmr counts down only then.
                        anim.SetBool("rrrr", true);
                        rrrr = true;
                        tmr = Random.Range(0.7f, 3.1f);
                    }
                    else
                    {
                        anim.SetBool("rrrr", false);
                        rrrr = false;
                        tmr = Random.Range(0.7f, 4.1f);
                    }
                }
                else
                {
                    tmr -= Time.deltaTime;
                }
            }
        }
    }
}
