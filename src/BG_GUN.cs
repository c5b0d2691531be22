/*
 * Relays sound, particle and state cues: each public method starts, stops, re-pitches or plays a
 * one-shot on a fixed AudioSource index, so sor needs at least five entries and snd at least six.
 */
using UnityEngine;

public class BG_GUN : MonoBehaviour
{
    public Animator anim;
    public BigGunovoMAIN scrMain;
    //
    public AudioSource[] sor;
    public AudioClip[] snd;
    //
    public ParticleSystem ps;   //пар
    //

    public void LoaderStart()
    {
        sor[1].Play();
    }
    public void LoaderPitch(float ptch)
    {
        sor[1].pitch = ptch;
    }
    public void LoaderStop()
    {
        sor[1].Stop();
    }
    //
    public void LoaderShelk()
    {
        sor[3].PlayOneShot(snd[3]);
    }
    //
    public void CoverStart()
    {
        sor[0].Play();
    }
    public void CoverStop()
    {
        sor[0].Stop();
    }
    //
    public void HolderStart()
    {
        sor[2].Play();
    }
    public void HolderStop()
    {
        sor[2].Stop();
    }
    //
    public void GunStart()
    {
        sor[3].Play();
        sor[4].Play();
    }
    public void GunPitch(float ptch)
    {
        // sor[3] carries both its loop and the LoaderShelk and GunPshshshsh one-shots, so this
        // pitch also applies to those one-shots.
        sor[3].pitch = ptch;
        sor[4].pitch = ptch;
    }
    public void GunStop()
    {
        sor[3].Stop();
        sor[4].Stop();
    }

    public void GunPshshshsh()
    {
        sor[3].PlayOneShot(snd[5]);
        ps.Play();
    }
    //
    public void SetMainState(int stt)
    {
        scrMain.SetState(stt);
    }
}
