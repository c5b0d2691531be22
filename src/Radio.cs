/*
 * Toggles a radio on hand contact: turning it off pauses the audio and wakes the Vaxterka, while
 * turning it on plays the audio and puts the Vaxterka to sleep.
 */
using UnityEngine;

public class Radio : MonoBehaviour
{
    public Animator anim;
    public bool on;
    public AudioSource sor;
    public Vaxterka scrVax;
    /// <summary>
    /// Setting on before toggling means every enable ends with the radio off, the audio paused and
    /// the animator's on flag false.
    /// </summary>
    private void OnEnable()
    {
        on = true;
        RadioOnOff();
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand"))
        {
            RadioOnOff();
        }
    }

    public void RadioOnOff()
    {
        if(on)
        {
            sor.Pause();
            scrVax.WakeUp();
        }
        else
        {
            sor.Play();
            scrVax.Sleep();
        }
        on = !on;
        anim.SetBool("on", on);
    }
}
