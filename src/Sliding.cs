/*
 * While a collider tagged "pull" stays in the trigger, starts sor if it is idle, keeps it at the
 * hero's position and holds the hero's _tmrFall at 1 on every stay call; the sound stops when that
 * collider leaves.
 */
using UnityEngine;

public class Sliding : MonoBehaviour
{
    
    public Hero scrHero;
    public AudioSource sor;

    public void Start()
    {
        // Start overwrites any hero assigned in the inspector with Hero.instance.
        scrHero = Hero.instance;
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("pull"))
        {
            if (!sor.isPlaying)
            {
                sor.Play();
            }
            sor.transform.position = scrHero.transform.position;
            scrHero._tmrFall = 1;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("pull"))
        {
            sor.Stop();
        }
    }

}
