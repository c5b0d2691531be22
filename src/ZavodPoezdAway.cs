/*
 * On the player's first entry, either shuts the door or starts the train, depending on doors.
 */
using UnityEngine;

public class ZavodPoezdAway : MonoBehaviour {
    public bool doors, done;
    public Animator animMain, animTonel, animDoor;
    public AudioSource sor;
    public AudioSource[] sorses;
    public AudioClip chuhchuh, tutuuu, doorshut;
    public ParticleSystem psSmoke;
    public Animator[] anim;

    void OnEnable()
    {
        done = false;
        animTonel.SetBool("go", false);
        psSmoke.Play();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !done)
        {
            if (doors) { DoorShut(); }
            else { TrainGo(); }
            
            done = true;
        }
    }
    public void DoorShut()
    {
        animDoor.enabled = true;
        // Needs at least one entry in sorses; the door animation runs once its Animator is
        // enabled.
        sorses[0].PlayOneShot(doorshut);
    }
    public void TrainGo()
    {
        // Starting the train triggers the main animation, sets the tunnel flag, sounds the horn,
        // and enables and plays every extra animator and audio source.
        animMain.SetTrigger("go");
        animTonel.SetBool("go", true);
        sor.PlayOneShot(tutuuu);
        foreach(Animator a in anim)
        {
            a.enabled = true;
        }
        foreach (AudioSource s in sorses)
        {
            s.Play();
        }
    }
    public void PSstop()
    {
        psSmoke.Stop();
    }
}
