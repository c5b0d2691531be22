/*
 * Runs a TV switched by a "hand" press that cycles state 0 to 1 to 2 to 0, sends state to animTV
 * and plays a press sound and animation each time. State 1 turns the TV sound on, colours the
 * button green and shows the first screen. State 2 plays the switch sound again, colours the
 * button red and shows the second screen. State 0 stops the TV sound and whitens the button. While
 * state is above 0, the visible screen's alpha flickers between 0.75 and 1 every everyframe
 * physics steps.
 */
using UnityEngine;

public class TVZavodPuzzle : MonoBehaviour
{
    public Animator anim;
    public Animator animTV;
    public AudioSource sor;
    public AudioSource sorTV;
    public AudioClip sndOnn;
    public int state;
    public SpriteRenderer sprenEkran;
    public SpriteRenderer sprenEkran2;
    public SpriteRenderer curRen;
    public SpriteRenderer sprenButton;
    public int everyframe;
    int evrfrm;

    /// <summary>
    /// The state field is not reset here, so a re-enabled TV keeps its last state, and curRen is
    /// the screen left showing.
    /// </summary>
    void OnEnable()
    {
        // The second screen is checked first, so if both are enabled it becomes curRen.
        curRen = sprenEkran2.enabled ? sprenEkran2 : sprenEkran;
        sorTV.Stop();
    }

    public void FixedUpdate()
    {
        if (state > 0)
        {
            evrfrm++;
            if (evrfrm == everyframe)
            {
                curRen.color = new Color(1, 1, 1, Random.Range(0.75f, 1));
                evrfrm = 0;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand"))
        {
            sor.Play();
            anim.SetTrigger("go");
            switch (state)
            {
                case 0:
                    state = 1;
                    animTV.SetInteger("state", state);
                    // The looped TV sound starts here and keeps running through state 2; sndOnn
                    // plays over it as a one-shot.
                    sorTV.Play();
                    sorTV.PlayOneShot(sndOnn);
                    sprenButton.color = new Color(0, 1, 0);
                    curRen.enabled = false;
                    curRen = sprenEkran;
                    curRen.enabled = true;
                    break;
                case 1:
                    state = 2;
                    animTV.SetInteger("state", state);
                    sorTV.PlayOneShot(sndOnn);
                    sprenButton.color = new Color(1, 0, 0);
                    curRen.enabled = false;
                    curRen = sprenEkran2;
                    curRen.enabled = true;
                    break;
                case 2:
                    // The current screen stays enabled, and since flicker only runs above state 0
                    // it keeps its last random alpha.
                    state = 0;
                    animTV.SetInteger("state", state);
                    sorTV.Stop();
                    sprenButton.color = new Color(1, 1, 1);
                    break;
            }
        }
    }
}
