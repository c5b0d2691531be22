/*
 * On the player's first entry, triggers the animation and switches the hero to skin skinnum; SND
 * starts the sound for 1 and stops it for any other value.
 */
using UnityEngine;

public class ZavodHandClothes : MonoBehaviour {
    public Animator anim;
    bool done;
    public AudioSource sor;
    public int skinnum;

    void OnEnable () {
        sor.Stop();
        done = false;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !done)
        {
            anim.SetTrigger("go");
            done = true;
            Hero.instance.SetSkins( skinnum);
        }
    }
    public void SND(int onoff)
    {
        if (onoff == 1)
        {
            sor.Play();            
        }
        else { sor.Stop(); }
    }
}
