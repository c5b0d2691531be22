/*
 * Acts as a flickering lamp pickup. Every everyframe physics steps it sets a random sprite alpha
 * and light range. The player's first touch takes it, turning on flashlight and hiding this
 * object.
 */
using UnityEngine;

public class FlashDollFalling : MonoBehaviour
{
    public SpriteRenderer spRen;
    public int everyframe;
    int evrfrm;
    public float intensMax,intensMin;
    public Light _light;
    public AudioSource sor,sor2;
    public AudioClip [] sndLamp;
    public GameObject flashlight;
    public bool getted;

    public void Awake()
    {
        if (spRen == null)
        {
            spRen = GetComponent<SpriteRenderer>();
        }
        sor = GetComponent<AudioSource>();
        getted = false;
    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        // Any trigger plays a random lamp clip; sndLamp needs at least five clips for index 4.
        sor.PlayOneShot(sndLamp[Random.Range(0, sndLamp.Length)]);   
        if (col.CompareTag("Player")&&!getted)
        {
            sor2.PlayOneShot(sndLamp[4]);
            flashlight.SetActive(true);
            gameObject.SetActive(false);
            getted = true;
        }
    }

    void FixedUpdate()
    {
        evrfrm++;
        if (evrfrm == everyframe){
            spRen.color = new Color(1, 1, 1, Random.Range(0.5f, 1f));
            if (_light != null) { _light.range = Random.Range(intensMin, intensMax); }
            evrfrm = 0;
        }
    }
}
