using UnityEngine;


public class Puz_A_Button : MonoBehaviour
{
    public bool reset;
    public PuzAMain scrPuzMain;

    public Animator anim;

    public AudioSource sor;
    public bool[] sets;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Presses are ignored once the puzzle is solved. The reset button plays the button
        // animation and sound too.
        if (collision.CompareTag("hand") && !scrPuzMain.solved)
        {
            sor.Play();
            anim.SetTrigger("go");
            if (reset)
            {
                scrPuzMain.Action(null);
            }
            else
            {
                scrPuzMain.Action(sets);
            }
        }
    }
}
