/*
 * Holds helpers for an animated magpie. They play random or single calls and start or stop the
 * looping wing sound on one AudioSource. They swap between the horizontal and vertical body and
 * between the ground and flying body, and set which letter copies show, in the beak or in the
 * claws. None keeps state of its own; each sets a fixed combination of objects.
 */
using UnityEngine;

public class Magpie : MonoBehaviour
{
    public Animator anim;
    public Transform trHero;
    public GameObject letMouth1, letMouth2, letMouth3, letClaw1, letClaw2;
    public GameObject bodyHor, bodyVert, bodyGround, bodyFly;

    public AudioSource  sorMagpie;
    public AudioClip[]  sndMagpie;
    public AudioClip    sndMagpieSimple;

    public void SoundMagpieRandom()
    {
        // The integer Range excludes its upper bound, so every clip can be picked; the array needs
        // at least one entry.
        int rand = Random.Range(0, sndMagpie.Length);
        sorMagpie.PlayOneShot(sndMagpie[rand]);
    }

    public void SoundMagpieSingle()
    {
        sorMagpie.PlayOneShot(sndMagpieSimple);
    }

    public void SoundWingPlay()
    {
        sorMagpie.Play();
    }

    public void SoundWingStop()
    {
        sorMagpie.Stop();
    }

    public void SetVertBody()
    {
        bodyHor.SetActive(false);
        bodyVert.SetActive(true);
    }

    public void SetHorBody()
    {
        bodyHor.SetActive(true);
        bodyVert.SetActive(false);
    }


    /// <summary>
    /// Unlike SetGround, this On and Off pair also drives the wing loop: landing stops it and
    /// taking off starts it.
    /// </summary>
    public void SeteGroundOn()
    {

        anim.SetBool("ground",true);
        bodyGround.SetActive(true);
        bodyFly.SetActive(false);
        sorMagpie.Stop();
    }

    public void SetGroundOff()
    {

        anim.SetBool("ground", false);
        bodyGround.SetActive(false);
        bodyFly.SetActive(true);
        sorMagpie.Play();
    }

    /// <summary>
    /// Only the animator flag and the body objects change here; the wing sound is left as it is.
    /// </summary>
    public void SetGround(bool ground)
    {
        anim.SetBool("ground", ground);
        if (ground)
        {
            bodyGround.SetActive(true);
            bodyFly.SetActive(false);
        }
        else
        {
            bodyGround.SetActive(false);
            bodyFly.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the three beak copies and hides the two claw copies; LetterClaw is the reverse and
    /// NoLetter hides all five.
    /// </summary>
    public void LetterMouth()
    {
        letMouth1.SetActive(true);
        letMouth2.SetActive(true);
        letMouth3.SetActive(true);
        letClaw1.SetActive(false);
        letClaw2.SetActive(false);

    }

    public void LetterClaw()
    {
        letMouth1.SetActive(false);
        letMouth2.SetActive(false);
        letMouth3.SetActive(false);
        letClaw1.SetActive(true);
        letClaw2.SetActive(true);

    }

    public void NoLetter()
    {
        letMouth1.SetActive(false);
        letMouth2.SetActive(false);
        letMouth3.SetActive(false);
        letClaw1.SetActive(false);
        letClaw2.SetActive(false);
    }
}
