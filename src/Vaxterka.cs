/*
 * Sets the animator bool "alert" when the hero's x lies strictly inside boxcol's x span and the
 * hero is not crawling. Alert clears only once the hero is more than 12 units left of the box's
 * left edge, so moving right past the box keeps it. Sleep and WakeUp toggle "sleep", the collider
 * and the looping sound.
 */
using UnityEngine;

public class Vaxterka : MonoBehaviour
{
    public Animator anim;
    public Hero scrHero;
    public bool alert;
    public BoxCollider2D boxcol;
    public AudioSource sorHrrr;
    private void OnEnable()
    {
        alert = false;
        boxcol.enabled = true;
    }
    private void FixedUpdate()
    {
        if (!alert)
        {
            if (Hero.instance.transform.position.x > boxcol.bounds.min.x)
            {
                if (Hero.instance.transform.position.x < boxcol.bounds.max.x)
                {
                    if (!Hero.instance.isCrawling)
                    {
                        anim.SetBool("alert", true);
                        alert = true;
                    }
                }
            }
        }
        if (alert)
        {
            // For example, with the box's left edge at 40, alert clears once the hero's x drops
            // below 28.
            if (Hero.instance.transform.position.x < boxcol.bounds.min.x - 12)
            {
                anim.SetBool("alert", false);
                alert = false;
            }
        }
    }
    public void Sleep()
    {
        anim.SetBool("sleep", true);
        boxcol.enabled = false;
        sorHrrr.Play();
    }
    public void WakeUp()
    {
        anim.SetBool("sleep", false);
        boxcol.enabled = true;
        sorHrrr.Stop();
    }
}
