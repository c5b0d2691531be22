/*
 * Toggles a radio's loudness on hand contact while its audio source keeps playing. On means volume
 * vol, a flickering visible sprite and the on object shown. Off means volume 0, a hidden sprite
 * and the off object shown.
 */
using UnityEngine;

public class RadioPlaying : MonoBehaviour
{
    public SpriteRenderer spr;
    public int everyframe;
    private int evrfrm;
    public AudioSource sor;
    public bool on;
    public GameObject goON, goOFF;
    public float vol;

    private void OnEnable()
    {
        on = false;
        spr.enabled = false;
        sor.Play();
        sor.volume = 0;
        goON.SetActive(false);
        goOFF.SetActive(true);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand"))
        {
            if (on)
            {
                spr.enabled = false;
                sor.volume = 0f;
                goON.SetActive(false);
                goOFF.SetActive(true);
                on = false;
            }
            else
            {
                sor.volume = vol;
                spr.enabled = true;
                goON.SetActive(true);
                goOFF.SetActive(false);
                on = true;
            }
        }
    }

    /// <summary>
    /// While on, this counts fixed steps and sets a random alpha in [0.65, 1] each time the count
    /// reaches everyframe, so an everyframe of 3 changes the sprite every third step. The counter
    /// starts at 1 after its first increment, so an everyframe of 0 or less is never matched.
    /// </summary>
    void FixedUpdate()
    {
        if(on)
        {
            evrfrm++;
            if(evrfrm==everyframe)
            {
                spr.color = new Color(1, 1, 1, Random.Range(0.65f, 1f));
                evrfrm = 0;
            }
        }
    }
}
