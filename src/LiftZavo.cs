/*
 * Runs a two-stop lift that carries the hero. The player's trigger stay calls GETINLIFT, which
 * parents the hero to the cabin, moves it into the cabin's sorting layer, closes the departure
 * doors and starts the "go" animation. Calls such as SetPitch, END_UP and END_DOWN then finish the
 * ride, and OUTOFLIFT gives the hero back its own sorting layer, fall timer and floor colliders.
 * The `up` flag is shared by DOORSCLOSE and DOORSOPEN and is flipped on each departure, so after
 * boarding it names the side the cabin is heading to.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class LiftZavo : MonoBehaviour
{

    public Animator animMain;
    public Animator animDoorUp;
    public Animator animDoorsDown;
    private SortingGroup sg;
    public AudioSource  sorLift;
    public AudioSource  sorUpDoor;
    public AudioSource  sorDownDoor;
    public AudioClip    sndBell;

    public GameObject lift_coll;
    public GameObject hero;
    public BoxCollider2D floorCol_A;
    public BoxCollider2D floorCol_B;
    public bool inlift;
    public bool up;
    public bool workOn;

    public Hero scrHero;
    // Start is called before the first frame update
    void Start()
    {
        // The hero comes from the Hero.instance singleton, so one must exist before Start; the
        // SortingGroup and Rigidbody2D cached here are used by every entry and exit.
        hero = Hero.instance.gameObject;
        sg = hero.GetComponent<SortingGroup>();
        rb = hero.GetComponent<Rigidbody2D>();
    }

    private Rigidbody2D rb;
    public float state;
    public void OnEnable()
    {
        // Pushes the inspector value of state into the animator each time the lift is enabled.
        animMain.SetFloat("state", state);
    }

    public void OUTOFLIFT()
    {
        // Copies tmrFall back into _tmrFall, replacing the value of 10 written on entry.
        scrHero._tmrFall=scrHero.tmrFall;
        // Unparenting stops the hero from following the cabin transform.
        hero.transform.parent = null;
        sg.sortingLayerName = "HERO";
        sorLift.PlayOneShot(sndBell);
        sorLift.Stop();
        lift_coll.SetActive(false);
        if (floorCol_A!=null) floorCol_A.enabled = true;
        if (floorCol_B != null) floorCol_B.enabled = true;
        inlift = false;
    }

    public void SetPitch(float _pitch)
    {
        sorLift.pitch = _pitch;
    }
    public void GETINLIFT()
    {
        
        if (!inlift)
        {
            // Held at 10 for the whole ride and restored from tmrFall in OUTOFLIFT.
            scrHero._tmrFall = 10;
            // Parenting makes the hero move with the cabin as the animation moves this transform.
            hero.transform.parent = transform;
            rb.AddForce(new Vector2(0, 100000));
            lift_coll.SetActive(true);
            // Layer "Default" with order 1 draws the hero inside the cabin's layer; OUTOFLIFT puts
            // it back on "HERO".
            sg.sortingLayerName = "Default";
            sg.sortingOrder = 1;
            // Closes the doors on the current side and then flips `up`: with up false the lower
            // doors close and up becomes true, so the DOORSOPEN at arrival opens the upper doors.
            DOORSCLOSE();
            // The floor colliders stay off until OUTOFLIFT re-enables them; either may be
            // unassigned and is then skipped.
            if (floorCol_A != null) floorCol_A.enabled = false;
            if (floorCol_B != null) floorCol_B.enabled = false;
            animMain.SetTrigger("go");
            sorLift.Play();
            inlift = true;

        }
    }

    public void END_UP()
    {
        // Opens the upper doors directly before OUTOFLIFT; DOORSOPEN afterwards picks its door
        // from `up`.
        animDoorUp.SetBool("open", true);
        sorUpDoor.Play();
        OUTOFLIFT();
        DOORSOPEN();
        SND_BELL();
        // Puts back the normal pitch after any SetPitch change during the ride.
        sorLift.pitch = 1;
    }
    public void END_DOWN()
    {
        animDoorsDown.SetBool("open", true);
        sorDownDoor.Play();
        OUTOFLIFT();
        DOORSOPEN();
        SND_BELL();
        sorLift.pitch = 1;
    }   

    public void DOORSOPEN()
    {
      
            if (up)
            {
                animDoorUp.SetBool("open", true);
                sorUpDoor.Play();
            }
            else
            {
                animDoorsDown.SetBool("open", true);
                sorDownDoor.Play();
            }
        }
    

    public void DOORSCLOSE()
    {

        if (up)
        {
            animDoorUp.SetBool("open", false);
            sorUpDoor.Play();
        }
        else 
        {
            animDoorsDown.SetBool("open", false);
            sorDownDoor.Play();
        }
        // The toggle runs after the door is chosen, so closing acts on the side being left.
        up =!up;
    }

    public void OnTriggerStay2D(Collider2D co)
    {
        if (co.CompareTag("Player"))
        {
            // Needs the vertical axis almost fully pressed, above 0.95, and entry only happens
            // while workOn is true and the hero is not already inside.
            if (Input.GetAxis("Vertical") > 0.95f)
            {
                if (!inlift)
                {
                    if (workOn)
                    {
                        GETINLIFT();
                    }
                    
                }
            }
        }
    } 

    public void LiftSND_ON()
    {
        sorLift.Play();
    }

    public void LiftSND_Off()
    {
        sorLift.Stop();
    }

    public void SND_BELL()
    {
        sorLift.PlayOneShot(sndBell);
    }
}
