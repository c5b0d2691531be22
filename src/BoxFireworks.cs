/*
 * Reacts to objects tagged "hand" until solved is set, checking the hero's keys array at the
 * numKey of two InterObj objects. If the hero holds scrIntObj's key and that object is inactive,
 * the object is reactivated and both alerts are cleared. Without that key, Takin is called. If the
 * hero also lacks the mask key, both animators go to alert. On either sound path, one source plays
 * sndTopot and the other plays a random sndAlertGreen clip.
 */
using UnityEngine;
public class BoxFireworks : MonoBehaviour
{   

    public InterObj scrIntObj;
    public InterObj scrIntObjMask;
    public Hero scrHero;
    public bool solved;
    public Animator animGreeSol1;
    public Animator animGreeSol2;
    public AudioSource sor1;
    public AudioSource sor2;
    public AudioClip[] sndAlertGreen;
    public AudioClip sndTopot;

    private void OnEnable()
    {
        animGreeSol1.SetBool("alert", false);
        animGreeSol2.SetBool("alert", false);
        solved = false;
    }
    public void OnTriggerEnter2D(Collider2D co)
    {       
        if (co.CompareTag("hand"))
        {
            if (!solved)
            {                
                // The keys array is indexed by each InterObj's numKey.
                if (scrHero.keys[scrIntObj.numKey])
                {                   
                    if (!scrIntObj.gameObject.activeInHierarchy)
                    {
                        scrIntObj.gameObject.SetActive(true);
                        animGreeSol1.SetBool("alert", false);
                        animGreeSol2.SetBool("alert", false);
                        // The int Random.Range(0, 2) returns 0 or 1, so each source gets the
                        // sndTopot clip half the time.
                        if (Random.Range(0, 2) == 0)
                        {
                            sor1.PlayOneShot(sndTopot);
                            sor2.PlayOneShot(sndAlertGreen[Random.Range(0, sndAlertGreen.Length)]);
                        }
                        else
                        {
                            sor2.PlayOneShot(sndTopot);
                            sor1.PlayOneShot(sndAlertGreen[Random.Range(0, sndAlertGreen.Length)]);
                        }
                        
                        
                    }
                }
                else
                {              
                    // Holding the mask key takes the object without raising the alerts.
                    if(scrHero.keys[scrIntObjMask.numKey])
                    {
                        scrIntObj.Takin();
                    }
                    else
                    {                       
                        scrIntObj.Takin();
                        animGreeSol1.SetBool("alert", true);
                        animGreeSol2.SetBool("alert", true);
                        if (Random.Range(0, 2) == 0)
                        {
                            sor1.PlayOneShot(sndTopot);
                            sor2.PlayOneShot(sndAlertGreen[Random.Range(0, sndAlertGreen.Length)]);
                        }
                        else
                        {
                            sor2.PlayOneShot(sndTopot);
                            sor1.PlayOneShot(sndAlertGreen[Random.Range(0, sndAlertGreen.Length)]);
                        }
                    }                    
                }
            }
        }
    }

}
