/*
 * Toggle switch triggered by a "hand" collider. It switches an animator flag and a floor collider,
 * plays sounds, and moves the Cat1scene tutorial from step 0 to step 1.
 */
using UnityEngine;

public class Alarm : MonoBehaviour
{
    public GameObject cloud;
    public Animator anim;
    public AudioSource sor;
    public AudioClip vjih1;
    public AudioClip vjih2;
    public AudioClip but;
    /// <summary>
    /// Tracks whether the alarm is on. OnEnable clears it but does not reset the animator or
    /// florcol.
    /// </summary>
    bool on;
    public BoxCollider2D florcol;
    void OnEnable() {
        on = false;
        cloud.SetActive(false);
    }
    public void HintCloudOn() {
        cloud.SetActive(true);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignored while the tutorial state is negative.
        if (collision.tag == "hand" && Cat1scene.inst.tutorstate >=0)
        {
            if (!on)
            {
                sor.Play();
                sor.PlayOneShot(vjih1, 1f);
                anim.SetBool("on", true);
                florcol.enabled = true;
                on = true;
            }
            else {
                sor.Stop();
                sor.PlayOneShot(vjih2, 1f);
                anim.SetBool("on", false);
                florcol.enabled = false;
                on = false;
            }
            // The button click plays on every press, whichever way the alarm turns.
            sor.PlayOneShot(but,1f);
            if (Cat1scene.inst.tutorstate == 0)
            {
                Cat1scene.inst.ChangeTutorState(1);
                cloud.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Only turns the alarm on and does nothing if it is already on. It plays no button sound and
    /// leaves the tutorial state alone.
    /// </summary>
    public void AlarmOn() {
        if (!on)
        {
            sor.Play();
            sor.PlayOneShot(vjih1, 1f);
            anim.SetBool("on", true);
            florcol.enabled = true;
            on = true;
        }

    }


}
