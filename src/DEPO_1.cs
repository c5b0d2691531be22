/*
 * Starts the animator's "go" trigger the first time a collider tagged "hand" enters, and not again
 * while started stays true. The other public methods each act on the AudioSource at index num of
 * sor, so num must be a valid index. SndCoal also plays both coal particle systems.
 */
using UnityEngine;

public class DEPO_1 : MonoBehaviour
{
    public AudioSource[] sor;
    public AudioClip sndInst_1;
    public AudioClip sndInst_2;
    public AudioClip sndInst_3;
    public AudioClip sndUnInst_1;
    public AudioClip sndUnInst_2;
    public AudioClip sndUnInst_3;
    public AudioClip sndAmmo;
    public AudioClip sndCoal;
    public ParticleSystem psCoal_1;
    public ParticleSystem psCoal_2;
    public bool started;
    public Animator anim;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand"))
        {
            if (!started)
            {
                anim.SetTrigger("go");
                started = true;
            }
        }
    }

    /// <summary>
    /// Play and Stop act on the source's own assigned clip, while the Snd methods use PlayOneShot,
    /// which layers a clip without stopping what is playing.
    /// </summary>
    public void PlaySor(int num)
    {
        sor[num].Play();
    }
    public void StopSor(int num)
    {
        sor[num].Stop();
    }

    public void SndInst1(int num)
    {
        sor[num].PlayOneShot(sndInst_1);
    }
    public void SndInst2(int num)
    {
        sor[num].PlayOneShot(sndInst_2);
    }
    public void SndInst3(int num)
    {
        sor[num].PlayOneShot(sndInst_3);
    }
    public void SndUNNNInst1(int num)
    {
        sor[num].PlayOneShot(sndUnInst_1);
    }
    public void SndUNNNInst2(int num)
    {
        sor[num].PlayOneShot(sndUnInst_2);
    }
    public void SndUNNNInst3(int num)
    {
        sor[num].PlayOneShot(sndUnInst_3);
    }
    public void SndAmmo(int num)
    {
        sor[num].PlayOneShot(sndAmmo);
    }
    public void SndCoal(int num)
    {
        sor[num].PlayOneShot(sndCoal);
        psCoal_1.Play();
        psCoal_2.Play();
    }
}
