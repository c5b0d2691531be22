/*
 * Manages battery sockets on a cabin panel, moving items 17 and 18 between Hero.instance.keys and
 * the bat1 and bat2 objects. In two-socket mode, CabinePanelAdds calls CheckLEFT or CheckRIGHT,
 * which count filled sockets in fullness and then call Check. Check turns the panel on when both
 * sockets are filled and tells scrPult to light or go dark. With ledder set, touching the panel
 * itself works as a single socket that toggles onn directly. UpPanel and DownPanel raise or lower
 * the panel and enable the optional colliders only while it is raised.
 */
using UnityEngine;

public class CabinePanel : MonoBehaviour
{
    /// <summary>
    /// Powered flag, read by CabineLever; Check overwrites it from fullness.
    /// </summary>
    public bool onn;
    public Animator anim;
    public AudioSource sor;
    public AudioSource sorPult;
    public AudioClip sndShelkIn;
    public AudioClip sndShelkOut;
    public bool ledder;
    /// <summary>
    /// Number of filled sockets, from 0 to 2; Check treats exactly 2 as powered.
    /// </summary>
    public int fullness;
    public BoxCollider2D colid;
    public GameObject collPack;
    public GameObject bat1;
    public GameObject bat2;
    /// <summary>
    /// havebat1 marks an item-17 battery and havebat2 an item-18 battery, in whichever socket it
    /// sits, not which socket is filled.
    /// </summary>
    public bool havebat1;
    public bool havebat2;
    public InterObj scrIObat1;
    public InterObj scrIObat2;
    public Sprite spR;
    public CabinePULT scrPult;
    public int pultColorInt;
    /// <summary>
    /// The cabin state this panel serves; the pult is lit only when scrMainCab.state equals it.
    /// </summary>
    public int forstate;
    public CABIN_GUN scrMainCab;
    public CabineTVPerfokarta scrCabPerf;

    private void OnEnable()
    {
        anim.SetBool("up", false);
        if (colid != null)
            colid.enabled = false;
        if (collPack != null)
            collPack.SetActive(false);
        fullness = 0;
        bat1.SetActive(false);
        if (bat2!= null)
            bat2.SetActive(false);
        havebat1 = false;
        havebat2 = false;
        onn = false;
    }

    public void UpPanel()
    {
        anim.SetBool("up", true);
        sor.Play();
        if (colid != null)
            colid.enabled = true;
        if (collPack != null)
            collPack.SetActive(true);
    }

    public void DownPanel()
    {
        anim.SetBool("up", false);
        sor.Play();
        if (colid != null)
            colid.enabled = false;
        if (collPack != null)
            collPack.SetActive(false);
    }

    public void CheckLEFT()
    {
        // An empty socket takes item 17 first, then item 18. If the hero holds neither, nothing
        // changes, but Check still runs.
        if (!bat1.activeInHierarchy)
        {
            if (Hero.instance.keys[17])
            {
                bat1.SetActive(true);
                havebat1 = true;
                Hero.instance.GetOFFInterObj(17);
                sor.PlayOneShot(sndShelkIn);
                fullness++;
            }
            else if (Hero.instance.keys[18])
            {
                bat1.SetActive(true);
                havebat2 = true;
                Hero.instance.GetOFFInterObj(18);
                sor.PlayOneShot(sndShelkIn);
                fullness++;
            }
        }
        else if (havebat1)
        {
            havebat1 = false;
            Hero.instance.GetInterObj(17, spR, bat1.transform.position);
            bat1.SetActive(false);
            sor.PlayOneShot(sndShelkOut);
            fullness--;
        }
        else if (havebat2)
        {
            havebat2 = false;
            Hero.instance.GetInterObj(18, spR, bat1.transform.position);
            bat1.SetActive(false);
            sor.PlayOneShot(sndShelkOut);
            fullness--;
        }
        // Check runs after every touch, so removing a battery turns the pult lamp off at once
        // through OffLight.
        Check();
    }

    public void CheckRIGHT()
    {
        if (!bat2.activeInHierarchy)
        {
            if (Hero.instance.keys[17])
            {
                bat2.SetActive(true);
                havebat1 = true;
                Hero.instance.GetOFFInterObj(17);
                sor.PlayOneShot(sndShelkIn);
                fullness++;
            }
            else if (Hero.instance.keys[18])
            {
                bat2.SetActive(true);
                havebat2 = true;
                Hero.instance.GetOFFInterObj(18);
                sor.PlayOneShot(sndShelkIn);
                fullness++;
            }
        }
        else if (havebat1)
        {
            havebat1 = false;
            Hero.instance.GetInterObj(17, spR, bat2.transform.position);
            bat2.SetActive(false);
            sor.PlayOneShot(sndShelkOut);
            fullness--;
        }
        else if (havebat2)
        {
            havebat2 = false;
            Hero.instance.GetInterObj(18, spR, bat2.transform.position);
            bat2.SetActive(false);
            sor.PlayOneShot(sndShelkOut);
            fullness--;
        }
        Check();
    }

    public void CheckTWO()
    {
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        // Ledder mode uses bat1 alone and sets onn without fullness or Check, so the pult is not
        // notified from here.
        if (ledder && coll.CompareTag("hand"))
        {
            if (!onn)
            {
                if (Hero.instance.keys[17])
                {
                    bat1.SetActive(true);
                    havebat1 = true;
                    Hero.instance.GetOFFInterObj(17);
                    sor.PlayOneShot(sndShelkIn);
                    onn = true;
                }
                else if (Hero.instance.keys[18])
                {
                    bat1.SetActive(true);
                    havebat2 = true;
                    Hero.instance.GetOFFInterObj(18);
                    sor.PlayOneShot(sndShelkIn);
                    onn = true;
                }
            }
            else
            {
                if (havebat1)
                {
                    onn = false;
                    havebat1 = false;
                    Hero.instance.GetInterObj(17, spR, bat1.transform.position);
                    bat1.SetActive(false);
                    sor.PlayOneShot(sndShelkOut);
                }
                else if (havebat2)
                {
                    onn = false;
                    havebat2 = false;
                    Hero.instance.GetInterObj(18, spR, bat1.transform.position);
                    bat1.SetActive(false);
                    sor.PlayOneShot(sndShelkOut);
                }
            }

        }
    }

    public void Check()
    {
        // Example: one battery gives fullness 1, so onn is false and OffLight runs; a second
        // battery gives 2, so onn is true.
        onn = (fullness == 2);
        if (onn)
        {
            if (forstate == scrMainCab.state)
            {
                // State 4 also needs the punched card in scrCabPerf. CabineTVPerfokarta calls
                // Check again after inserting it, so the card and the batteries can go in in
                // either order.
                if (forstate == 4)
                {
                    if (scrCabPerf.kartIN)
                    {
                        scrPult.Cheking(forstate);
                    }
                }
                else
                {
                    scrPult.Cheking(forstate);
                }
            }
        }
        else
        {
            scrPult.OffLight();
        }
    }
}
