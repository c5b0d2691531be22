/*
 * A repair spot that needs a key. While unfixed, the player entering shows a gear cloud with a
 * bubble sound. A hand touching it while the hero holds keys[numKey] fixes it once. Fixing
 * disables the box collider, activates goPult and the gear, enables the animator, calls
 * GetOFFInterObj with numKey and rings the bell. OnEnable restores the unfixed state.
 */
using UnityEngine;

public class LiftQuest : MonoBehaviour
{
    public GameObject goPult;
    public GameObject cloudGear;
    public GameObject gear;
    public Animator anim;
    private bool fixxxed;
    public int numKey;
    public Hero scrHero;
    public BoxCollider2D colBox;
    public AudioSource sor;
    public AudioClip bubl;
    public AudioClip bell;
    private void OnEnable()
    {
        gear.SetActive(false);
        colBox.enabled = true;
        fixxxed = false;
        cloudGear.SetActive(false);
        goPult.SetActive(false);
    }
    public void Start()
    {
        scrHero = Hero.instance;
    }
    public void OnTriggerEnter2D(Collider2D coll)
    {
        // The unbraced if covers only the player check. The hand check below tests fixxxed on its
        // own.
        if(!fixxxed)
        if (coll.CompareTag("Player"))
        {
            sor.PlayOneShot(bubl, 0.3f);
            cloudGear.SetActive(true);
        }
        if (!fixxxed && coll.CompareTag("hand") && scrHero.keys[numKey])
        {
            colBox.enabled = false;
            goPult.SetActive(true);
            cloudGear.SetActive(false);
            gear.SetActive(true);
            anim.enabled = true;
            scrHero.GetOFFInterObj(numKey);
            sor.PlayOneShot(bell);
            fixxxed = true;
        }
    }

    public void OnTriggerExit2D(Collider2D coll)
    {
        // Exit hides the cloud and plays the bubble again even after the spot is fixed.
        if (coll.CompareTag("Player"))
        {
            sor.PlayOneShot(bubl, 0.3f);
            cloudGear.SetActive(false);
        }
    }
}
