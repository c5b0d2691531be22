/*
 * Steps a cabinet through states on each hand touch. In state 0 it opens only if the hero holds
 * key scrinobj.numKey, taking that key away and showing the open sprite with a relay and a coil;
 * without the key it shows a cloud for 1.5 seconds and plays the sndtrktrk clip. State 1 hands the
 * relay to the hero as item 1 and state 2 hands the coil as item 2. From state 3 on, touches do
 * nothing. OnEnable restores the closed cabinet and removes items 1 and 2 from the hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class WashShkaf : MonoBehaviour
{
    public bool touched, opened, getted;
    public AudioSource sor;
    public AudioClip sndtrktrk, sndopen;
    public GameObject cross, spropened;
    public GameObject katushka, rele;
    public GameObject cloud;
    public Hero scrHero;
    public float tmr;
    bool cloudon;
    public int state;
    public InterObj scrinobj;
    public Sprite sprRele, sprKatushka;

    private void OnEnable()
    {
        touched = false;
        opened = false;
        state = 0;
        cloudon = false;
        cross.SetActive(true);
        spropened.SetActive(false);
        katushka.SetActive(false);
        rele.SetActive(false);
        cloud.SetActive(false);
        scrHero.GetOFFInterObj(1);
        scrHero.GetOFFInterObj(2);
    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand"))
        {
            switch (state)
            {
                case 0:
                    if (scrHero.keys[scrinobj.numKey])
                    {
                        cross.SetActive(false);
                        spropened.SetActive(true);
                        katushka.SetActive(true);
                        rele.SetActive(true);
                        sor.PlayOneShot(sndopen);
                       
                        opened = true;
                        scrHero.GetOFFInterObj(scrinobj.numKey);
                        state = 1;
                    }
                    else
                    {
                        cloud.SetActive(true);
                        cloudon = true;
                        tmr = 1.5f;
                        touched = true;
                        sor.PlayOneShot(sndtrktrk);
                    }
                    break;
                case 1:
                    rele.SetActive(false);
                    // The item is given at the relay's position, after the relay is hidden in the
                    // cabinet.
                    scrHero.GetInterObj(1, sprRele, rele.transform.position);
                   
                    HeroSound.instHeroSound.RingMyBell();
                    state = 2;
                    break;
                case 2:
                    katushka.SetActive(false);
                    scrHero.GetInterObj(2, sprKatushka, katushka.transform.position);
                   
                    HeroSound.instHeroSound.RingMyBell();
                    state = 3;
                    break;
            }
        }

    }
    void Update()
    {
        if (cloudon)
        {
            // tmr counts down by frame time; the cloud hides on the first frame it is zero or
            // less.
            if (tmr <= 0)
            {
                cloud.SetActive(false);
                cloudon = false;
            }
            else
            {
                tmr -= Time.deltaTime;
            }
        }

    }
}
