/*
 * Starts a running scene once, when the Player enters the trigger: it sets the main animator's go
 * flag and every runner's run flag and starts two sounds. The public SetOrder methods reverse the
 * sorting order of four sorting groups. The SetLay methods move one group at a time between the
 * NPC+1 and Default layers. OnEnable clears the main go flag and returns every group to NPC+1.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class RunnungMan : MonoBehaviour
{
    public Animator animMain;
    public Animator[] animRunman;
    public bool go;
    public SortingGroup[] sor;
    public AudioSource sor1, sor2;

    public void OnEnable()
    {
        animMain.SetBool("go", false);
        foreach (SortingGroup s in sor)
        {
            s.sortingLayerName = "NPC+1";
        }
    }
    /// <summary>
    /// go is not cleared in OnEnable, so after one run the trigger stays inert even if the object
    /// is enabled again.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player")&& !go)
        {
            animMain.SetBool("go", true);
            foreach (Animator a in animRunman)
            {
                a.SetBool("run", true);
            }
            sor1.Play();
            sor2.Play();
            go = true;
        }
    }

    /// <summary>
    /// These methods index 0 through 3, so sor needs at least four entries. SetOrderStart puts the
    /// last group on top at order 7, and SetOrderEnd puts the first group on top.
    /// </summary>
    public void SetOrderStart()
    {
        sor[0].sortingOrder = 4;
        sor[1].sortingOrder = 5;
        sor[2].sortingOrder = 6;
        sor[3].sortingOrder = 7;
    }
    public void SetOrderEnd()
    {
        sor[0].sortingOrder = 7;
        sor[1].sortingOrder = 6;
        sor[2].sortingOrder = 5;
        sor[3].sortingOrder = 4;
        
    }
    public void SetLayRunManNear()
    {
        sor[0].sortingLayerName = "NPC+1";
    }

    public void SetLayRunManFar()
    {
        sor[0].sortingLayerName = "Default";

    }
    public void SetLayMentNear1()
    {
        sor[1].sortingLayerName = "NPC+1";
    }

    public void SetLayMentFar1()
    {
        sor[1].sortingLayerName = "Default";

    }
    public void SetLayMentNear2()
    {
        sor[2].sortingLayerName = "NPC+1";
    }

    public void SetLayMentFar2()
    {
        sor[2].sortingLayerName = "Default";

    }
    public void SetLayMentNear3()
    {
        sor[3].sortingLayerName = "NPC+1";
    }

    public void SetLayMentFar3()
    {
        sor[3].sortingLayerName = "Default";

    }
}
