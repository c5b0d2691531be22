/*
 * Runs a lift that the player calls with a button and rides only as a scripted event.
 * PushTheButtonDontPushTheButton sets the call, LIFTGETFLOOR opens the doors and starts a
 * seven-second wait, and standing in the trigger with up pressed during that wait runs GETINLIFT.
 * Update then drives the ride from tmrinlift: a camera flash, then either a repeated "away"
 * trigger for the rightlift variant or, otherwise, a "wrong" signal, reopened doors and an exit. A
 * separate NPC timer fires "npcgo" after a random delay while no call is pending, and NPC_Onn and
 * NPC_Off show and hide the passenger. The rightlift variant also owns the broken-lift visuals,
 * which OnEnable resets and OUTOFLIFTUP shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class LiftZavod : MonoBehaviour
{
    public bool rightlift;
    public Animator animMain;
    public Animator animDoor;
    public Animator animUpDoors;
    public GameObject npc;
    public GameObject lift_coll;
    public GameObject hero;
    public GameObject arrowbroken;
    public GameObject brokenhole;

    public NPC_A scrNPC;
    private float tmrNPC;
    private float tmrwait;
    private float tmrinlift;
    private bool tmrNPCON;

    private bool call;
    private bool onfloor;
    private bool inlift;
    private bool foto;
    private bool check;

    //звуки и анимация

    public AudioSource sorLift;
    public AudioSource sorDoor,sorUpDoor,sorCabine;
    public AudioClip sndBell, sndWrong, sndFotoclick, sndElectro;
    public SortingGroup sg;
    public BoxCollider2D upcollider;

    public ParticleSystem psBrokenLift;

    private Vector3 startpos;

    private void OnEnable()
    {
        // The NPC's local position is stored so NPC_Onn can put it back on each appearance.
        startpos = npc.transform.localPosition;
        rb = hero.GetComponent<Rigidbody2D>();
        // Range(0, 2) on ints gives 0 or 1, so the lift starts in the upper position half of the
        // time.
        animMain.SetBool("uppos", (Random.Range(0, 2) < 1));
        NPC_TimerSet();
        lift_coll.SetActive(false);
        // Each enable picks a random motor pitch between 0.6 and 1.05.
        sorLift.pitch = Random.Range(0.6f,1.05f);
        // Only the rightlift variant resets the broken state: the intact arrow shows, while the
        // hole, sparks and cabin loop are off until OUTOFLIFTUP.
        if (rightlift)
        {
            sorUpDoor.Stop();
            psBrokenLift.Stop();
            sorCabine.Stop();
            arrowbroken.SetActive(true);
            brokenhole.SetActive(false);
        }
    }

    public void NPC_Onn()
    {

        npc.SetActive(true);
        npc.transform.localPosition = startpos;
        // Half the time the NPC is turned the other way.
        if (Random.Range(0, 2) < 1)
        {
            scrNPC.Flip();
        }
        sorLift.Play();


    }

    public void NPC_Off()
    {
        npc.SetActive(false);
        sorLift.Stop();
    }

    public void NPC_TimerSet()
    {

        // Delay before the "npcgo" trigger, up to 14.55 seconds; Update counts it down only while
        // no call is pending.
        tmrNPC = Random.Range(0.00f, 14.55f);
        tmrNPCON = true;
    }

    public void SND_BELL()
    {
        sorLift.PlayOneShot(sndBell);
    }

    public void LiftSND_ON()
    {
        sorLift.Play();
    }

    public void LiftSND_Off()
    {
        sorLift.Stop();
    }

    public void DOORSOPEN()
    {

        animDoor.SetBool("open", true);
        sorDoor.Play();
    }
    public void DOORSCLOSE()
    {
        animDoor.SetBool("open", false);
        sorDoor.Play();
    }

    public void LIFTGETFLOOR()
    {
        sorLift.Stop();
        SND_BELL();
        DOORSOPEN();
        onfloor = true;
        // Seven seconds, counted in Update only while the hero is outside, before the call is
        // dropped.
        tmrwait = 7; // время ожидания
    }
    public void LIFTOUTFLOOR()
    {
        sorLift.Play();
        DOORSCLOSE();
        onfloor = false;
    }
    public void PushTheButtonDontPushTheButton()
    {
            // Repeated presses do nothing until the call is cleared by the wait timeout or by the
            // end of a ride.
            if (!call)
            {
                call = true;
                animMain.SetBool("call", true);
            }
        
    }

    public void ARROWSET(float state)
    {
        animMain.SetFloat("arrow", state);
    }

    private Rigidbody2D rb;
    public void GETINLIFT()
    {
        
        if (!inlift)
        {
            rb.AddForce(new Vector2(0,100000));
            lift_coll.SetActive(true);
            sg.sortingLayerName = "Default";
            // The ride lasts 2.5 seconds of counted time; Update fires the photo and exit events
            // at fixed points on the way down to zero.
            tmrinlift = 2.5f; // время на шахте
            // Clearing foto and check re-arms the one-time photo and "wrong" events for this ride.
            foto = false;
            check = false;
            DOORSCLOSE();
            // The upper collider stays off until OUTOFLIFTUP turns it back on.
            if (upcollider != null) upcollider.enabled = false;
            inlift = true;

        }
    }

    public void OUTOFLIFT()
    {
        sg.sortingLayerName = "HERO";
        sorLift.Stop();
        lift_coll.SetActive(false);
        inlift = false;
    }

    public void OUTOFLIFTUP()
    {
        sg.sortingLayerName = "HERO";
        sorLift.Stop();
        // Re-enables the upper collider that GETINLIFT switched off, then swaps the arrow for the
        // hole, sparks and electric sound of the broken lift.
        upcollider.enabled = true;
        lift_coll.SetActive(false);
        sorCabine.Play();
        sorCabine.PlayOneShot(sndElectro);
        arrowbroken.SetActive(false);
        brokenhole.SetActive(true);
        psBrokenLift.Play();
        inlift = false;
    }

    public void DOOROPENBROKEN()
    {
        animUpDoors.SetTrigger("broken");
        sorUpDoor.Play();
    }


    // Update is called once per frame
    void Update()
    {
        if (inlift)
        {
            if (rightlift)
            {
                // Once the timer runs out, "away" is set again every frame while inlift stays
                // true; OUTOFLIFTUP is what clears inlift.
                if (tmrinlift <= 0)
                {
                    animMain.SetTrigger("away");
                }
                else
                {
                    if (!foto)
                    {
                        // Before the photo the timer only runs while the hero's x scale is
                        // positive, so facing the other way pauses the ride. Example: from 2.5,
                        // one second facing the positive way reaches 1.5 and fires the photo; the
                        // remaining 1.5 seconds then run whatever the facing.
                        if (tmrinlift < 1.5f)
                        {
                            // звук фотоаппарата
                            animMain.SetTrigger("cam");
                            sorLift.PlayOneShot(sndFotoclick);
                            foto = true;
                        }
                    }
                    if (!foto)
                    {

                        if (hero.transform.localScale.x > 0)
                        {
                            tmrinlift -= Time.deltaTime;
                        }
                    }
                    else
                    {
                        tmrinlift -= Time.deltaTime;
                    }
                }
            }
            else
            {
                // At zero the hero leaves, the call is cleared in the script and the animator, and
                // the doors close, ready for the next call.
                if (tmrinlift <= 0)
                {
                    OUTOFLIFT();
                    inlift = false;
                    call = false;
                    animMain.SetBool("call", false);
                    DOORSCLOSE();
                }
                else
                {
                    // Same facing rule as the rightlift branch, with the photo at 1.7 and "wrong"
                    // at 0.5. Example: 0.8 seconds facing the positive way takes 2.5 to 1.7 for
                    // the photo, 1.2 more seconds reach 0.5 where the doors reopen, and the last
                    // 0.5 seconds end in OUTOFLIFT.
                    if (!foto)
                    {
                        if (tmrinlift < 1.7f)
                        {

                            animMain.SetTrigger("cam");
                            sorLift.PlayOneShot(sndFotoclick);
                            foto = true;
                        }
                    }
                    if (!check)
                    {
                        // The doors reopen here, half a second before the exit at zero.
                        if (tmrinlift < 0.5f)
                        {
                            animMain.SetTrigger("wrong");
                            sorLift.PlayOneShot(sndWrong);
                            DOORSOPEN();
                            check = true;
                        }
                    }
                    if (!foto)
                    {

                        if (hero.transform.localScale.x > 0)
                        {
                            tmrinlift -= Time.deltaTime;
                        }
                    }
                    else
                    {
 
                        tmrinlift -= Time.deltaTime;
                        
                    }
                }
            }
           
        }
        if (onfloor   )
        {


            if (!inlift)
            {
                // When the wait runs out, the call is dropped and the NPC timer switched off; this
                // branch keeps running every frame while onfloor stays true and the hero is
                // outside.
                if (tmrwait <= 0)
                {
                    animMain.SetBool("call", false);
                    tmrNPCON = false;
                    call = false;
                }
                else
                {
                    tmrwait -= Time.deltaTime;
                }
            }

        }
        if (tmrNPCON)
        {
            // The NPC countdown pauses while a call is pending and fires "npcgo" once, then stays
            // off until NPC_TimerSet re-arms it.
            if (!call)
            {
                if (tmrNPC <= 0)
                {
                    animMain.SetTrigger("npcgo");
                    tmrNPCON = false;
                }
                else
                {
                    tmrNPC -= Time.deltaTime;
                }
            }
        }
    }
    //вызов лифта
    public void OnTriggerStay2D(Collider2D co)
    {

        if (co.CompareTag("Player"))
        {
            // Any positive vertical input is enough here; entry also needs the cabin at the floor
            // and an active call.
            if (Input.GetAxis("Vertical") > 0)
            {
                if (!inlift)
                {
                    if (onfloor)
                    {
                        if (call)
                        {
                            GETINLIFT(); //вход в лифт
                        }

                    }

                }
            }
        }

    }

}
