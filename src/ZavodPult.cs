/*
 * Works a panel that takes and returns the hero's key and moves a gate. A hand touch while closed
 * does nothing unless the hero holds key scrinobj.numKey; if so, the key is taken, the electric
 * key shown, opened set, and the gate starts rising. A touch while opened gives the key back,
 * hides it and starts lowering. FixedUpdate moves the gate until it passes its end point, then
 * snaps it there and stops the gate sound. Puzzle parts read opened to decide whether a key may
 * start them.
 */
using UnityEngine;

public class ZavodPult : MonoBehaviour {
    public AudioSource sor, sorVorota;
    public AudioClip btn1, btn2;
    public InterObj scrinobj;
    public Hero scrHero;
    public Animator anim;
    public bool opened, movin;
    public GameObject electrickey;  
    public GameObject objtoactivate; 
    public Transform vorota, posdown, posup;
    public float speed;

	void OnEnable () {
        if (objtoactivate != null)
        {
            objtoactivate.SetActive(false);
        }
        opened = false;
        electrickey.SetActive(false);
        movin = false;
        vorota.gameObject.SetActive(true);
        vorota.position = new Vector3(vorota.position.x, posdown.position.y, vorota.position.z);
    }
    public void OpenClose()
    {
    }
    void FixedUpdate()
    {
        if (movin)
        {
            if (!opened)
            {
                if (vorota.position.y > posdown.position.y)
                {
                    // speed is distance per physics step and is not scaled by time, so changing
                    // the fixed timestep changes the gate's speed.
                    vorota.Translate(0, -speed, 0);
                }
                else { vorota.position = new Vector3(vorota.position.x, posdown.position.y, vorota.position.z); sorVorota.Stop(); movin = false; }
            }
            else
            {
                if (vorota.position.y < posup.position.y)
                {
                    vorota.Translate(0, speed, 0);

                }
                else { vorota.position = new Vector3(vorota.position.x, posup.position.y, vorota.position.z); sorVorota.Stop(); movin = false; }
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand"))
        {
            if (!opened)
            {
                if (scrHero.keys[scrinobj.numKey])
                {
                    scrHero.GetOFFInterObj(scrinobj.numKey);
                    electrickey.SetActive(true);
                    opened = true;
                    anim.SetBool("open", true);
                    if (objtoactivate != null)
                    {
                        objtoactivate.SetActive(true);
                    }
                    sorVorota.Play();
                    movin = true;

                }
            }
            else
            {
                // The key goes back to the hero with the interactive object's current sprite, at
                // this panel's position.
                scrHero.GetInterObj(scrinobj.numKey, scrinobj.spRen.sprite, transform.position);
                electrickey.SetActive(false);
                opened = false;
                anim.SetBool("open", false);
                if (objtoactivate != null)
                {
                    objtoactivate.SetActive(false);
                }
                sorVorota.Play();
                movin = true;
            }
        }
    }
}
