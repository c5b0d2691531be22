/*
 * Collectable letter picked up by hand contact. Pickup hides the optional linked object, fires up
 * to two animator triggers, rings the hero sound, deactivates this object and opens story
 * letternum in the main UI. OnEnable clears getted and shows the linked object again.
 */
using UnityEngine;

public class Letter : MonoBehaviour
{
    public int letternum;
    public bool getted;
    public Animator anim;
    public Animator anim2;
    public string trigname;
    public string trigname2;
    public GameObject deactivatableGO;

    public void OnEnable()
    {
        getted = false;
        if (deactivatableGO != null)
        {
            deactivatableGO.SetActive(true);
        }
    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand") && getted == false)
        {
            LetterOn();
        }
    }

    public void LetterOn()
    {
        if (deactivatableGO != null)
        {
            deactivatableGO.SetActive(false);
        }
        if (anim != null)
        {
            anim.SetTrigger(trigname);
        }
        if (anim2 != null)
        {
            anim2.SetTrigger(trigname2);
        }
        HeroSound.instHeroSound.RingMyBell();
        // getted blocks further pickups until the next OnEnable resets it.
        getted = true;
        this.gameObject.SetActive(false);
        MainScriptUI.mainInst.StoryON(letternum);
    }
}
