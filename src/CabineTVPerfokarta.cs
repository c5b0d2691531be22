/*
 * A card slot that takes item 19 from the hero on a "hand" touch. It shows the inserted card, sets
 * kartIN and has scrPan run Check again, which lets cabin state 4 light the pult once both
 * batteries are in.
 */
using UnityEngine;

public class CabineTVPerfokarta : MonoBehaviour
{
    public GameObject goKartaIn;
    public bool kartIN;
    public Animator anim;
    public CabinePanel scrPan;
    public AudioSource sor;
    public AudioClip sndKart;

    private void OnEnable()
    {
        kartIN = false;
        goKartaIn.SetActive(false);
        anim.SetInteger("ekran", 0);
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("hand")&& Hero.instance.keys[19])
        {
            kartIN = true;
            Hero.instance.GetOFFInterObj(19);
            goKartaIn.SetActive(true);
            sor.PlayOneShot(sndKart);
            scrPan.Check();
        }
    }
}
