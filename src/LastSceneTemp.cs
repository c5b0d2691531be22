/*
 * Public hooks that start the gun and robot particle systems and play one-shot clips on a shared
 * audio source. Both gun methods play the same clip and differ only in which particle system they
 * start.
 */
using UnityEngine;

public class LastSceneTemp : MonoBehaviour
{
    public AudioSource sorTitan;
    public AudioClip sndRay;
    public AudioClip sndMonster;
    public AudioClip sndGun;

    public ParticleSystem psRob;

    public ParticleSystem psGun;
    public ParticleSystem psGun2;
    public void Gun1()
    {
        psGun.Play();
        sorTitan.PlayOneShot(sndGun);
    }
    public void Gun2()
    {
        psGun2.Play();
        sorTitan.PlayOneShot(sndGun);
    }

    public void PLAYsndRay()
    {
        sorTitan.PlayOneShot(sndRay);
    }

    public void PLAYsndMonster()
    {
        sorTitan.PlayOneShot(sndMonster);
    }

    public void StartPSRobot()
    {
        psRob.Play();
    }
}
