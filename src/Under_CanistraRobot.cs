/*
 * Runs a three-step canister sequence. A "hand" contact inserts the canister when the hero holds
 * key 1 and the flashlight is off. Update then fills a round progress image, and a later hand
 * contact hands item 2 to the hero. canistraIn, filled and getted track these steps, and OnEnable
 * resets them together with the hidden canister, the key canvas and the effect position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Under_CanistraRobot : MonoBehaviour
{
    public Transform trPS;
    public Transform trDown, trUp;
    public bool canistraIn, filled, getted;
    public Hero scrHero;
    public GameObject canistr, canvazKey;
    public Image imgRoundKey;
    public Sprite sprt;
    public AudioClip sndLiquid, sndCanistr;
    public AudioSource sor;
    public GameObject flashlight;
    void Start()
    {

    }
    public void OnEnable()
    {
        canistr.SetActive(false);
        canvazKey.SetActive(false);
        trPS.position = trDown.position;
        filled = false;
        canistraIn = false;
        getted = false;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand"))
        {
            if (!getted)
            {
                if (!filled)
                {
                    if (!canistraIn)
                    {
                        if (scrHero.keys[1])
                        {
                            // Insertion is blocked while the flashlight is active anywhere in the
                            // hierarchy.
                            if (!flashlight.activeInHierarchy)
                            {
                                scrHero.GetOFFInterObj(1);
                                sor.PlayOneShot(sndLiquid);
                                sor.PlayOneShot(sndCanistr);
                                canvazKey.SetActive(true);
                                imgRoundKey.fillAmount = 0;
                                canistr.SetActive(true);
                                // The effect rises while the canister is in place and returns to
                                // trDown once it is taken.
                                trPS.position = trUp.position;
                                canistraIn = true;
                            }
                        }
                    }
                }
                else
                {
                    sor.PlayOneShot(sndCanistr);
                    canistr.SetActive(false);
                    scrHero.GetInterObj(2, sprt, canistr.transform.position);
                    getted = true;
                    trPS.position = trDown.position;
                }
            }
        }
    }

    void Update()
    {
        if (!filled)
        {
            if (canistraIn)
            {
                if (imgRoundKey.fillAmount < 1)
                {
                    // Adding deltaTime/8 fills the image in about 8 seconds; at 60 fps, each frame
                    // adds roughly 0.002.
                    imgRoundKey.fillAmount += Time.deltaTime / 8;
                }
                else
                {
                    HeroSound.instHeroSound.RingMyBell();
                    canvazKey.SetActive(false);
                    // Setting filled stops this Update branch and makes the next hand contact hand
                    // over the canister.
                    filled = true;
                }
            }
        }
    }
}
