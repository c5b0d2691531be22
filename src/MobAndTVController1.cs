/*
 * Runs a lever-driven timed toggle in which the countdown drains whenever timerSwitchLever is
 * positive, whatever the lever reads, and is never refilled while the lever is at 1. Lever
 * changes, detected against lastLeverParameter, toggle the TVs, send each NPC to its target or
 * start position, and start or stop the timer animation and sound. When the countdown reaches
 * zero, it releases the hero and forces the lever back to 1.
 */
using UnityEngine;

public class MobAndTVController1 : MonoBehaviour
{

    public GameObject[] tvArr;
    Lever lever;
    public NPC_A[] npcControlled;

    bool movingToTarget;
    bool movingToStartPosition;


    public float startTimerVar;

    public Animator animTimer;
    public AudioSource sor;
    public AudioClip sndStopTimer;

    public GameObject arrowGameObj;

    bool timerSwitchedLever;
    public float timerSwitchLever;

    int lastLeverParameter = 1;

    void Awake()
    {
        lever = GetComponent<Lever>();
    }

    private void OnEnable()
    {
        // Starting at 0 keeps the countdown idle until the first pull sets it.
        timerSwitchLever = 0f;
        lastLeverParameter = 1;

        movingToTarget = false;
        movingToStartPosition = false;
        timerSwitchedLever = false;
    }

    void Start()
    {
        // Animator speed falls as startTimerVar grows: 5 gives 2, so startTimerVar must be
        // nonzero.
        animTimer.SetFloat("speed", 10f / startTimerVar);
    }

    // Update is called once per frame
    void Update()
    {

    }


    void FixedUpdate()
    {


        //lifting 
        if(timerSwitchLever > 0f)
        {
            timerSwitchLever -= Time.fixedDeltaTime;





            // Timeout forces the lever back to 1, which the block below handles in the same step.
            if (timerSwitchLever <= 0f)
            {

                if (Hero.instance.enabled == true)
                {
                    Hero.instance.DoNotOnPulting();
                }


                lever.SetLeverParameter(1);
                timerSwitchedLever = true;
            }



        }



        if (lever.leverParameter == 1f && lastLeverParameter != 1)
        {
            StopTimerCount();
            lastLeverParameter = 1;


            foreach (NPC_A npc in npcControlled)
            {
                npc.StartMoveToStartPosition();
            }

            foreach (GameObject tv in tvArr)
            {
                tv.SetActive(true);
            }
           
        }
        // Only on the step the lever first reads -1, guarded by lastLeverParameter.
        if (lever.leverParameter == -1f && lastLeverParameter != -1)
        {

            StartTimerCount();

            // A pull with the first NPC within 0.5 of its start x gets a full startTimerVar;
            // farther away, it gets 10 only right after a timeout, and otherwise keeps whatever
            // remains from before.
            if (Mathf.Abs(npcControlled[0].transform.position.x - npcControlled[0].startPosition.x) < 0.5f)
            {
                timerSwitchLever = startTimerVar;

            }
            else
            {
                if (timerSwitchedLever)
                {
                    timerSwitchLever = 10f;
                }
            }

            lastLeverParameter = -1;
            




            foreach (NPC_A npc in npcControlled)
            {
                npc.StartMoveToTarget();
            }
            foreach (GameObject tv in tvArr)
            {
                tv.SetActive(false);
            }

           // Cleared on every pull, so the case that sets 10 needs a fresh timeout.
           timerSwitchedLever = false;


           

        }
    }


    
    public void StartTimerCount()
    {
        animTimer.SetTrigger("go");
        sor.Play();
    }
    public void StopTimerCount()
    {
        animTimer.SetTrigger("stop");
        sor.Stop();
        sor.PlayOneShot(sndStopTimer);
    }

   
}
