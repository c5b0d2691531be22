/*
 * A lever that turns the tram wire's loading on and off, but only once MolohMain.init.solved is
 * true and the wire is connected; otherwise it just plays the lever animation and sound.
 */
using UnityEngine;

public class ZavodTramBoxElectro : MonoBehaviour {
    public ZavorTramWire scrWire;
    public AudioSource sor;
    public AudioClip sndLever, sndElektrostart;
    public Animator anim;
    public bool on;

	void OnEnable () {
        on = false;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand"))
        {
            if (MolohMain.init.solved)
            {
                if (scrWire.connected)
                {
                    // on mirrors loading, so each hand touch flips both and picks the matching
                    // lever trigger.
                    if (!on)
                    {
                        anim.SetTrigger("gotrue");
                        sor.PlayOneShot(sndLever);
                        sor.PlayOneShot(sndElektrostart);
                        scrWire.loading = true;
                        on = true;
                    }
                    else
                    {
                        anim.SetTrigger("gofalse");
                        sor.PlayOneShot(sndLever);
                        scrWire.loading = false;
                        on = false;
                    }
                }
                else
                {
                    // When the wire is unconnected or the puzzle unsolved, the lever moves with
                    // the plain "go" trigger and leaves loading unchanged.
                    anim.SetTrigger("go");
                    sor.PlayOneShot(sndLever);
                }
            }
            else
            {
                anim.SetTrigger("go");
                sor.PlayOneShot(sndLever);
            }
        }
    }
}
