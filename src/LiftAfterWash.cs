/*
 * A lift ride started by the player. Entry snaps the hero to the target point, parents it to the
 * lift so it rides along, shows cldrs, starts the loop sound and sets the animator to state 1.
 * Finish unparents the hero, hides cldrs, swaps the two cover objects, stops the loop and plays
 * the cover sound. OnEnable restores the state-0 setup.
 */
using UnityEngine;

public class LiftAfterWash : MonoBehaviour
{
    public Hero scrHero;
    public Animator anim;
    public GameObject hero;
    public GameObject cldrs;
    public GameObject coverdown;
    public GameObject coverdownC;
    public GameObject target;
    public bool inlift;
    public AudioSource sor;
    public AudioClip sndCoverOff;
    public Vector3 curpos;
    public Vector3 latepos;
    public Vector3 shift;
    public Transform lift;
    private void OnEnable()
    {
        anim.SetInteger("state", 0);
        cldrs.SetActive(false);
        coverdown.SetActive(true);
        coverdownC.SetActive(false);
        inlift = false;
    }



    public void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player"))
        {
            hero.transform.position = target.transform.position;
            inlift = true;
            cldrs.SetActive(true);
            sor.Play();
            // Parenting happens after the snap, so the hero starts at target and then moves with
            // the lift transform.
            hero.transform.SetParent(lift);
            anim.SetInteger("state", 1);
        }
    }

    public void Finish()
    {
        hero.transform.SetParent(null);
        cldrs.SetActive(false);
        coverdown.SetActive(false);
        coverdownC.SetActive(true);
        inlift = false;
        sor.Stop();
        sor.PlayOneShot(sndCoverOff);

    }
}
