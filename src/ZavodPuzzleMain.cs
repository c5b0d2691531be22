/*
 * Solves the puzzle when every flag in full is true at once: it finishes each part, sets the
 * animator bool, plays a sound and tells the boss office.
 */
using UnityEngine;

public class ZavodPuzzleMain : MonoBehaviour
{
    public bool[] full;
    public ZavodPuzzlePart[] scrPuzPart;
    public Animator anim;
    public string boolname;
    public AudioSource sor;

    public void OnEnable()
    {
        if (anim != null)
        {
            anim.SetBool(boolname, false);
        }
        for (int i = 0; i < scrPuzPart.Length; i++)
        {
            // Parts use this index into full, so full needs at least as many entries as
            // scrPuzPart.
            scrPuzPart[i].numpuzzle = i;
        }
    }
    public void Check()
    {
        bool trig = false;
        // A false flag stops the loop with trig false; an empty full also leaves it false.
        for (int i = 0; i< full.Length; i++)
        {
            if (full[i])
            {
                trig = true;
            }
            else
            {
                trig = false;
                break;
            }
        }
        if (trig)
        {
            foreach (ZavodPuzzlePart p in scrPuzPart)
            {
                p.Finish();
            }
           if (anim != null) { anim.SetBool(boolname, true); }
            sor.Play();
            BossOffice.scrBossInnst.Solved();
        }
    }
}
