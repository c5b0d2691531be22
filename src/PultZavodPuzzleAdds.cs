/*
 * Turns a "hand" touch into a sound, the "go" animation and the mover's StartMove, and passes
 * Function calls on to the puzzle's AnimFunc.
 */
using UnityEngine;

public class PultZavodPuzzleAdds : MonoBehaviour
{
    public PultZavodPuzzle scrPZP;
    public MoverZavod scrMover;
    public Animator anim;
    public AudioSource sor;
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand"))
        {
            sor.Play();
            anim.SetTrigger("go");
            scrMover.StartMove();
        }
    }

    public void Function()
    {
        scrPZP.AnimFunc();
    }
}
