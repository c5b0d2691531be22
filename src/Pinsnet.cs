/*
 * Plays an animation and a sound each time the player enters or leaves. On an entry while the hero
 * holds key numKey, it moves the mask from the hero onto the net and calls GetOFFInterObj with
 * that key.
 */
using UnityEngine;

public class Pinsnet : MonoBehaviour
{
    public GameObject maskonnet;
    public GameObject maskonHero;
    public Animator anim;
    public AudioSource sor;
    public bool triggered;
    public int numKey;

    public void OnEnable()
    {
        triggered = false;
        maskonnet.SetActive(false);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            anim.SetTrigger("go");
            sor.Play();
            // The swap happens once per enable; entering without the key leaves it available for a
            // later entry.
            if (!triggered)
            {
                if (Hero.instance.keys[numKey])
                {
                    maskonnet.SetActive(true);
                    maskonHero.SetActive(false);
                    Hero.instance.GetOFFInterObj(numKey);
                    triggered = true;
                }
            }
        }
    }
    public void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            anim.SetTrigger("go");
            sor.Play();
        }
    }
}
