/*
 * Runs the boss character as a five-step state machine (0 to 4) driven by the player's trigger
 * contacts and a timer. OnEnable resets everything to state 0. The first player entry starts state
 * 1, which plays a sound and a crytime countdown. Update moves to state 2 when the countdown ends.
 * Solved, or the Y key in state 2, moves to state 3, and a later player entry moves to state 4,
 * which swaps the pictures and opens the door. Separately, Update blinks the morg object on and
 * off at random intervals.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class BossOffice : MonoBehaviour
{
    /// <summary>
    /// The last instance to wake wins, since each Awake overwrites it.
    /// </summary>
    public static BossOffice scrBossInnst;
    public MainOffice scrMainOffice;
    public Animator anim;
    public Animator animdoor;
    public BoxCollider2D cldr;
    public SortingGroup sg;
    public AudioSource sor;
    public AudioSource sordoor;
    public AudioClip sndPricaz;
    public AudioClip sndPicButtn;

    public int state;
    bool getted;
    public GameObject cloud;   
    public GameObject pic1;
    public GameObject pic2;
    public Transform pos1;
    public Transform pos2;
    public Transform cloudpos1;
    public Transform cloudpos2;
    public GameObject morg;
    public float timer;
    bool mig;
    public bool entered;
    public bool tmrOn;
    public bool questONEgived;
    public float crytime;
    /// <summary>
    /// Countdown loaded from crytime in state 1. Update lowers it by frame time while tmrOn is set.
    /// </summary>
    float tmr;
    public InterObj scrInOb;

    private void Awake()
    {
        scrBossInnst = this;
    }
    private void OnEnable()
    {
        // Both resets run on every re-enable, so the scene replays from state 0 each time the
        // object is switched on.
        sg.sortingOrder = 0;
        getted = false;        
        SetState(0);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Only state 0 clears entered, so only the first entry after a reset starts state 1.
            // In state 1 the switch below matches no case.
            if (!entered)
            {
                SetState(1);
                entered = true;
            }
            switch (state)
            {
                // Only SetState(2) puts the boss in state 2, and it also sets questONEgived, so
                // this undoes what OnTriggerExit2D did on the player's way out.
                case 2:
                    if (questONEgived)
                    {
                        cloud.SetActive(true);
                        anim.SetBool("toidle", false);
                    }
                    break;
                case 3:
                    SetState(4);
                    break;
                case 4:
                    cloud.SetActive(true);
                    anim.SetBool("toidle", false);
                    break;
            }
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            cloud.SetActive(false);
            // The idle flag is raised only in states 2 and 4, the states whose entry branch clears
            // it again.
            if (state == 2 || state == 4) anim.SetBool("toidle", true);

        }
    }
    /// <summary>
    /// The state is stored before the switch, so anim.SetInteger reads the new value. A value
    /// outside 0 to 4 is stored with no side effects.
    /// </summary>
    public void SetState(int st)
    {
        state = st;
        switch (state)
        {
            case 0:
                anim.SetInteger("state", state);
                transform.position = pos1.position;
                cloud.transform.position = cloudpos1.position;
                cloud.SetActive(false);
                pic1.SetActive(true);
                pic2.SetActive(false);
                entered = false;
                tmrOn = false;
                questONEgived = false;
                anim.SetBool("given1", false);
                // The interactive object is shown again, and the hero is told to let go of it by
                // its key number.
                scrInOb.gameObject.SetActive(true);
                scrInOb.scrHero.GetOFFInterObj(scrInOb.numKey);
                cldr.enabled = true;
                break;
            case 1:
                anim.SetInteger("state", state);
                scrMainOffice.SetState(0);
                sor.Play();
                tmrOn = true;
                tmr = crytime;
                break;            
            case 2:
                cloud.SetActive(true);
                sor.Stop();
                anim.SetInteger("state", state);
                questONEgived = true;
                sor.PlayOneShot(sndPricaz);
                anim.SetTrigger("mus");
                break;            
            case 3:
                scrMainOffice.SetState(2);
                transform.position = pos2.position;
                cloud.transform.position = cloudpos2.position;
                // The collider stays off from here until state 0 turns it back on.
                cldr.enabled = false;
                anim.SetInteger("state", state);
                break;
            case 4:
                anim.SetBool("toidle", false);
                pic1.SetActive(false);
                pic2.SetActive(true);
                cloud.SetActive(true);
                anim.SetTrigger("mus");
                anim.SetInteger("state", state);
                OpenDoor();
                break;
        }

    }
    public void Solved()
    {
        SetState(3);
    }
    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Y))
        {
            if(state == 2) SetState(3);
        }

        if (tmrOn)
        {
            // The transition fires once. With crytime 3, state 2 starts on the first frame after
            // about 3 seconds, and tmrOn is then cleared.
            if (tmr <= 0)
            {
                SetState(2);
                tmrOn = false;
            }
            else tmr -= Time.deltaTime;
        }
        // The morg blink: at zero it switches on for 0.2 seconds, then off for a random 1 to 5.2
        // seconds (float overload, because 5.2f is a float).
        if (timer <= 0)
        {
            if (!mig)
            {
                morg.SetActive(true);
                mig = true;
                timer = 0.2f;
            }
            else
            {
                morg.SetActive(false);
                mig = false;
                timer = Random.Range(1, 5.2f);
            }
        }
        else timer -= Time.deltaTime;
    }

    public void OpenDoor()
    {
        // The "go" bool guards the door, so repeated calls play the door sound only once while it
        // stays true.
        if (!animdoor.GetBool("go"))
        {
            animdoor.SetBool("go", true);
            sordoor.Play();
        }
            
    }
    public void SoundButton()
    {
        sor.PlayOneShot(sndPicButtn);
    }
    public void SoundOrder()
    {
        sor.PlayOneShot(sndPricaz);
    }
    public void SetOrder(int layer)
    {
        sg.sortingOrder = layer;
    }

    public void CloudOn()
    {
        cloud.SetActive(true);
    }    
}
