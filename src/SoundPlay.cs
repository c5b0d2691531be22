/*
 * Gives one public method per clip, particle system and stop action so each can be triggered
 * separately. Every PlaySound variant pairs a fixed clip with its own volume field on sor, while
 * AnotherSorPlay uses the second source.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
    public AudioClip clip;
    public AudioClip clip2;
    public AudioClip clip3;
    public AudioClip anotherclip1;
    public AudioClip clip4;
    public AudioClip clip5;
    public AudioSource sor;
    public AudioSource sorAnother;
    public float volume;
    public float vol2;
    public float vol3;
    public float volAnoth;
    public float vol4;
    public float vol5;
    public ParticleSystem ps1;
    public ParticleSystem ps2;
    public ParticleSystem ps3;


    public void PlaySound()
    {
        // PlayOneShot lets several of these clips overlap on one source without touching sor.clip.
        sor.PlayOneShot(clip, volume);
    }
    public void PlaySound2()
    {
        sor.PlayOneShot(clip2, vol2);
    }
    public void PlaySound3()
    {
        sor.PlayOneShot(clip3, vol3);
    }
    public void PlaySound4()
    {
        sor.PlayOneShot(clip4, vol4);
    }
    public void PlaySound5()
    {
        sor.PlayOneShot(clip5, vol5);
    }
    public void AnotherSorPlay()
    {
        sorAnother.PlayOneShot(anotherclip1, volAnoth);
    }

    public void PlayParticles1()
    {
        ps1.Play();
    }
    public void PlayParticles2()
    {
        ps2.Play();
    }
    public void PlayParticles3()
    {
        ps3.Play();
    }
    public void StopSound()
    {
        sor.Stop();
    }
}
