/*
 * Starts the "go" animation the first time the player enters the trigger; particles and sounds
 * come from the event methods below.
 */
using UnityEngine;

public class WheelBurning : MonoBehaviour {
    public Animator anim;
    public bool done;
    public ParticleSystem ps;
    public AudioSource sor;
    public AudioClip sndJump1;
    public AudioClip sndJump2;

    void OnEnable () {
        done = false;
        StopSoundPS();
    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") && !done)
        {           
            anim.SetBool("go", true);
            // done blocks later entries until the object is enabled again, when OnEnable also
            // stops particles and sound.
            done = true;
        }
    }
    /// <summary>
    /// StartSoundPS, SoundJump and StopSoundPS are animation events; OnEnable also calls StopSoundPS.
    /// </summary>
    public void StartSoundPS()
    {
        ps.Play();
        sor.Play();
    }
    public void SoundJump_1()
    {
        sor.PlayOneShot(sndJump1);
    }
    public void SoundJump_2()
    {
        sor.PlayOneShot(sndJump2);
    }
    public void StopSoundPS()
    {
        ps.Stop();
        sor.Stop();
    }
}
