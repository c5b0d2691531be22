/*
 * Lowers a cover while a key-tagged collider is in the trigger and raises it when the key leaves,
 * showing progress on a round image. Enter and exit use the key canvas being active as the "key
 * inside" flag, so each acts once per visit. FixedUpdate moves the cover each physics step toward
 * posDown, or back toward posUp five times faster. Reaching posDown calls Fix, which snaps the
 * cover down, opens the linked door, turns on the target object and sets fixxxed, ending all
 * movement and later key entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class WashMech : MonoBehaviour
{
    public Animator anim;
    public GameObject cloud, coverthing, posUp, posDown;
    public GameObject objtoact;
    public bool fixxxed;
    public Hero scrHero;
    public BoxCollider2D boxcol;
    public GameObject canvazKey;
    public Image imgRoundKey;
    public SpriteRenderer spRen;
    public Sprite spVal, spKey;
    public float speed;
    public AudioSource sor;
    public AudioClip sndMovin, sndEnd;
    public ZavodWashDoor scrWashDor;
    bool godown, goup, _checked;
    float maxdist;
    float curdist;
    public ParticleSystem ps;
    public void Awake()
    {
        // Full travel height, computed once and used as the fill ratio's denominator; with posUp
        // at y 3 and posDown at y 1 it is 2.
        maxdist = posUp.transform.position.y - posDown.transform.position.y;
    }
    public void OnEnable()
    {
        // Each enable resets the puzzle: empty key ring, hidden key canvas, cover raised and still,
        // target object off, not fixed.
        fixxxed = false;
        godown = false;
        goup = false;
        imgRoundKey.fillAmount = 0;
        canvazKey.SetActive(false);
        coverthing.transform.position = posUp.transform.position;
        objtoact.SetActive(false);
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("key") && !canvazKey.activeInHierarchy)
        {
            if (!fixxxed)
            {
                // Lowering cancels any rise in progress and restarts the movement sound at normal
                // pitch.
                canvazKey.SetActive(true);
                anim.SetBool("go", true);
                goup = false;
                sor.pitch = 1;
                sor.Play();
                godown = true;
            }
        }
    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.CompareTag("key") && canvazKey.activeInHierarchy)
        {
            canvazKey.SetActive(false);
            anim.SetBool("go", false);
            goup = true;
            // The rise plays the same sound at a higher pitch; after Fix the exit is silent.
            if (!fixxxed) { sor.pitch = 1.5f; sor.Play(); }
            godown = false;            
        }
    }
    void OnTriggerStay2D(Collider2D col)
    {        
    }
    public void Fix()
    {
        coverthing.transform.position = posDown.transform.position;       
        scrWashDor.OpenDor();
        objtoact.SetActive(true);
        if (ps != null)
        {
            ps.Play();
        }
        anim.SetBool("go", false);
        
        fixxxed = true;
        sor.Stop();
    }
    public void UpStop()
    {
        sor.Stop();     
        goup = false;
    }
    void FixedUpdate()
    {
        if (!fixxxed)
        {
            if (godown)
            {
                if (coverthing.transform.position.y > posDown.transform.position.y)
                {
                    coverthing.transform.Translate(0, -speed * Time.fixedDeltaTime,0);
                }
                else { Fix(); }
                curdist = posUp.transform.position.y - coverthing.transform.position.y;
                // With the numbers above and the cover at y 2, curdist is 1 and the fill 0.5.
                // Rising never updates the fill, so it keeps its last value.
                imgRoundKey.fillAmount = curdist / maxdist;
            }
            if (goup)
            {
                if (coverthing.transform.position.y < posUp.transform.position.y)
                {
                    coverthing.transform.Translate(0, speed * 5 * Time.fixedDeltaTime, 0);

                }
                else { UpStop(); }
            }
        }
    }
}
