/*
 * Drives a lever-timed sequence on each physics step. While the lever reads -1, a countdown runs;
 * when it reaches zero, it pushes the lever back to 1. While the lever reads 1, the countdown
 * refills toward startTimerVar. A dial arrow is rotated from the remaining fraction, and each
 * lever change, detected against lastLeverParameter, toggles the TV objects, sends every
 * controlled NPC to its target or start position, and starts or stops the timer animation and
 * sound. Only the first entry of npcControlled decides how fast the timer refills.
 */
using UnityEngine;

public class MobAndTVController : MonoBehaviour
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

    /// <summary>
    /// Starts at 1, so a lever already at 1 on the first step fires no stop sound or NPC return.
    /// </summary>
    int lastLeverParameter = 1;

    void Awake()
    {
        lever = GetComponent<Lever>();
    }

    private void OnEnable()
    {
        timerSwitchLever = 0f;

        // Enabling restarts with a full timer, so the first lever pull gets the whole
        // startTimerVar of countdown.
        timerSwitchLever = startTimerVar;



        lastLeverParameter = 1;

        movingToTarget = false;
        movingToStartPosition = false;
        timerSwitchedLever = false;
    }

    void Start()
    {

        // Animator speed is inversely proportional to startTimerVar: 5 gives 2 and 20 gives 0.5,
        // so startTimerVar must be nonzero here and in the arrow angle.
        animTimer.SetFloat("speed", 10f / startTimerVar);



    }

    // Update is called once per frame
    void Update()
    {


    }


    void FixedUpdate()
    {
        // Maps the remaining fraction onto a half turn: a full timer gives -90 degrees, half gives
        // 0, and empty gives 90.
        arrowGameObj.transform.rotation = Quaternion.Euler(0, 0, 90 - (timerSwitchLever / startTimerVar) * 180);


        if (lever.leverParameter == -1f)
        {
            //lifting 
            if(timerSwitchLever > 0f)
            {
                timerSwitchLever -= Time.fixedDeltaTime;





                // On timeout, the hero is released only if its component is enabled, the lever is
                // forced to 1, and timerSwitchedLever records that this timeout happened, for use
                // on the next pull.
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
           
        }
        else if(lever.leverParameter == 1f)
        {
            // Refill depends only on npcControlled[0]: farther than 0.5 from its start x it gains
            // one second per second, otherwise three; with fixedDeltaTime 0.02 that is 0.02 or
            // 0.06 per step, clamped to startTimerVar.
            if (Mathf.Abs(npcControlled[0].transform.position.x - npcControlled[0].startPosition.x) > 0.5f) {

                timerSwitchLever += Time.fixedDeltaTime;
                if(timerSwitchLever > startTimerVar)
                {
                    timerSwitchLever = startTimerVar;
                }
            }
            else if (Mathf.Abs(npcControlled[0].transform.position.x - npcControlled[0].startPosition.x) <= 0.5f) {

                timerSwitchLever += 3 *Time.fixedDeltaTime;
                if (timerSwitchLever > startTimerVar) {
                    timerSwitchLever = startTimerVar;
                }
            }
        }






        // lastLeverParameter keeps the last handled lever state, so each block runs once per lever
        // change rather than every physics step.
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
        if (lever.leverParameter == -1f && lastLeverParameter != -1)
        {

            StartTimerCount();

            // If the first NPC is at least 0.5 from its start x and a timeout happened since the
            // previous pull, the countdown is set to 10 instead of keeping the refilled value.
            if (!(Mathf.Abs(npcControlled[0].transform.position.x - npcControlled[0].startPosition.x) < 0.5f))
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

           // Cleared on every pull, so the override to 10 applies only to the pull right after a
           // timeout.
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
