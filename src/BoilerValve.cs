/*
 * Repairs a boiler valve in two steps. A hand touching it while the hero holds key numKey installs
 * the part and calls GetOFFInterObj. After that, a collider tagged key must stay inside for
 * timerFixxKey seconds, filling imgRoundKey, after which the valve is shown and the trigger
 * disabled. The Player sees a hint cloud only until the part is installed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoilerValve : MonoBehaviour
{
    public GameObject valve;
    public GameObject cloud;
    public GameObject kran;
    public int numKey;
    public bool fixxxed;
    public bool haveValve;
    public Hero scrHero;
    public BoxCollider2D boxcol;
    public GameObject canvazKey;
    public Image imgRoundKey;
    public SpriteRenderer spRen;
    public Sprite spVal, spKey;

    public float timerFixxKey;
    private float _timerFixxKey;

    public AudioSource sor;
    public AudioClip bell, bubble;

    void OnEnable()
    {
        valve.SetActive(false);
        kran.SetActive(false);
        boxcol.enabled = true;
        fixxxed = false;
        haveValve = false;
        imgRoundKey.fillAmount = 0;
        canvazKey.SetActive(false);
        spRen.sprite = spVal;
        _timerFixxKey = 0;
        cloud.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (!fixxxed)
        {
            // Once the hand has placed the part, the Player check below no longer shows the hint
            // cloud.
            if (coll.CompareTag("hand") && scrHero.keys[numKey] && !haveValve)
            {
                spRen.sprite = spKey;
                kran.SetActive(true);
                sor.PlayOneShot(bell);
                scrHero.GetOFFInterObj(numKey);
                haveValve = true;
            }

            if (coll.CompareTag("Player") && !haveValve)
            {
                cloud.SetActive(true);
                sor.PlayOneShot(bubble, 0.2f);
            }
            
            if (coll.CompareTag("key") && haveValve)
            {
                canvazKey.SetActive(true);
            }
        }
    }
    
    private void OnTriggerExit2D(Collider2D coll)
    {
        // Leaving always hides the cloud and plays the bubble sound, even after the repair.
        if (coll.CompareTag("Player")) 
        { 
            cloud.SetActive(false);
                sor.PlayOneShot(bubble, 0.2f);
        }
        if (coll.tag == "key" && canvazKey.activeInHierarchy)
        {
            canvazKey.SetActive(false);
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // The hold time is not reset on exit, so time from separate visits adds up; a timerFixxKey
        // of 0 completes on the first stay frame without dividing.
        if (col.tag == "key" && !fixxxed && haveValve)
        {
            if (_timerFixxKey >= timerFixxKey)
            {
                valve.SetActive(true);
                kran.SetActive(false);
                sor.PlayOneShot(bell);
                boxcol.enabled = false;
                cloud.SetActive(false);
                canvazKey.SetActive(false);
                fixxxed = true;
            } else
            {
                // The fill is set before the increment, so it trails by one frame: with
                // timerFixxKey 2 and 0.5 s already held, the bar shows 0.25.
                imgRoundKey.fillAmount = _timerFixxKey / timerFixxKey;
                _timerFixxKey += Time.deltaTime;
            }
        }
    }
}
