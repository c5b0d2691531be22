/*
 * Gives a conveyor-and-robot animation its sound and particle hooks. OnEnable sets a random
 * "speedmult" between 0.911 and 1.99 and disables the animator. In the methods that take an int, 0
 * stops the looping sound and any other value starts it.
 */
using UnityEngine;

public class ConstractYard : MonoBehaviour
{
    public Animator anim;
    
    public AudioSource sorLenta;
    public AudioSource sorRobot;
    public AudioSource sorRobot2;
    public AudioClip sndBrain;
    public AudioClip sndCover;
    public AudioClip sndSvarka;
    public AudioClip sndUpManip;
    public AudioClip sndLentaStart;
    public ParticleSystem[] psSvarka;

    void OnEnable()
    {
        anim.SetFloat("speedmult",Random.Range(0.911f,1.99f));
        anim.enabled=false;
    }

    public void StartStopLentaSound(int x)
    {
        if (x==0) {sorLenta.Stop();}
        else
        {
            sorLenta.Play();
            // Restarts the source's looping clip and layers the one-off start clip on the same
            // source.
            sorLenta.PlayOneShot(sndLentaStart);
        }
    }

    public void SNDUpManip(int x)
    {
       if (x==0) {sorRobot2.Stop();}
        else
        {
            sorRobot2.Play();
        } 
    }

    public void SNDVertBrain()
    {
       sorRobot.PlayOneShot(sndBrain);
    }
    public void SNDVertHead()
    {
       sorRobot.PlayOneShot(sndCover);
    }
    public void SNDSvarka()
    {
       sorRobot.PlayOneShot(sndSvarka);
    }
    public void LowManip()
    {
       sorRobot.PlayOneShot(sndUpManip);
    }

    public void A_PSSvarka(int num)
    {
        // num indexes psSvarka and must be within its length.
        psSvarka[num].Play();
    }
}
