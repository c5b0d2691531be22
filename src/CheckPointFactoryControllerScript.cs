/*
 * Lets NPCs from a queue pass one at a time into a set of factory places, and drives a scene
 * camera while doing so. Update arms the controller once the hero comes close enough on the left
 * of this object. FixedUpdate then runs the collision timer and the pass logic only while works is
 * true. A pass happens after the front NPC of queueController has stood at the gate for 5 seconds.
 * That NPC is given a place from npcPlaceArr, sent there, added to npcList and removed from the
 * queue; the same step also starts and stops camera moves on scrAnimCamera as the hero nears the
 * gate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPointFactoryControllerScript : MonoBehaviour
{
    public Lever lever;
    public bool works;
    public ZavodStartCamera scrAnimCamera;

    public QueueControllerScript queueController;
    public GameObject[] npcPlaceArr;
    /// <summary>
    /// One flag per entry of npcPlaceArr, true once an NPC has been sent to that place; rebuilt all
    /// false on every enable.
    /// </summary>
    public bool[] nplPlaceBoolArr;
    List<QueuePlaceScript> npcPlaceList;

    public NPC_A[] npcQueque;
    public List<NPC_A> npcList;
    int placeNum =0;
    bool enablePassForNPC;
    [HideInInspector]
    public int NPCintoFactoryCount;
    bool startPassIntoNPC;
    bool breakeCheckPoint;
    public bool repairCheckPoint;
    /// <summary>
    /// Seconds left before the NPCs that have passed get HeroDontCollissing; set to 2 on each pass,
    /// so every new pass restarts the wait for all of them.
    /// </summary>
    float timeCollising;
    public bool startCameraShootingToHero;
    public bool stopCameraShootingToHero;
   /// <summary>
   /// Seconds the front NPC must keep standing at the gate before it passes; reset to 5 whenever
   /// the gate condition fails, so the wait must be unbroken.
   /// </summary>
   float time = 5f;
    bool startTimer2;
    float time2 = 5f;
    /// <summary>
    /// True while the camera is stopped, so the pass branch sends StartCameraMove and
    /// StopCameraMove only once per change.
    /// </summary>
    bool stopCameraMove =true;

    private void OnEnable()
    {
        //init Queue Place
        nplPlaceBoolArr = new bool[npcPlaceArr.Length];
        for (int i = 0; i < nplPlaceBoolArr.Length; i++)
        { 
                nplPlaceBoolArr[i] = false;
        }
            
        npcList = new List<NPC_A>();
        enablePassForNPC = false;
        placeNum = 0;

        NPCintoFactoryCount = 0;
        // Clearing these lets a re-enabled checkpoint be armed and broken again.
        startPassIntoNPC = false;
        breakeCheckPoint = false;
        repairCheckPoint = false;

        works = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        // NPC targets come from these captured positions, while the facing still comes from each
        // hidden place object's scale.
        IntializeQueuePlacePosition();

        foreach (GameObject p in npcPlaceArr)
        {
            p.SetActive(false);
        }

    }


    private void FixedUpdate()
    {
        if (works)
        {
            TimerPassNPC();
            EnablePassNPC();
        }
    }

    void TimerPassNPC()
    {
        if (timeCollising > 0)
        { timeCollising -= Time.fixedDeltaTime;
            // Fires once when the countdown crosses zero, and then every NPC that has passed so
            // far gets HeroDontCollissing, not only the newest.
            if (timeCollising <= 0)
            {
                foreach (NPC_A npc in npcList)
                {
                    npc.HeroDontCollissing();
                }
            }
        }
    }

    void EnablePassNPC()
    {
        if (queueController.npcQueueList.Count > 0 && queueController.isCollisigNPC)
        {
           // The front NPC must stand at its queue place within 0.5 units of queueController on x,
           // and either be right of the hero or have the hero less than 10 units left of
           // queueController. Example: gate at x 20, NPC at 20.3, hero at 15 satisfies both
           // clauses.
           if(queueController.npcQueueList[0].queuePlace.isStandingByNPC && queueController.npcQueueList[0].transform.position.x > Hero.instance.transform.position.x &&
                queueController.npcQueueList[0].transform.position.x >= queueController.transform.position.x - 0.5f &&
                queueController.npcQueueList[0].transform.position.x <= queueController.transform.position.x + 0.5f ||
                queueController.npcQueueList[0].queuePlace.isStandingByNPC && queueController.transform.position.x < Hero.instance.transform.position.x + 10f &&
               queueController.npcQueueList[0].transform.position.x >= queueController.transform.position.x - 0.5f &&
               queueController.npcQueueList[0].transform.position.x <= queueController.transform.position.x + 0.5f)
            {
                { 
                    if (stopCameraMove)
                    {
                        scrAnimCamera.StartCameraMove();
                        stopCameraMove = false;

                        Debug.Log("START CAMERA");
                    }

                    // Cleared on every step the gate condition holds, which lets the hero camera
                    // section below start again.
                    startCameraShootingToHero = false;

                    // Time.deltaTime read inside FixedUpdate gives the fixed step, so this counts
                    // 5 seconds of physics time.
                    time -= Time.deltaTime;
                    if (time <= 0)
                    {
                        time = 5f;
                        // -1 marks no free place. Example: with 3 places all flagged true, the
                        // loop finds none, so the NPC goes to place 2 and shares it; numPlace is
                        // only assigned when a free place is found.
                        placeNum = -1;
                        for (int i = 0; i < nplPlaceBoolArr.Length; i++)
                        {
                            if (!nplPlaceBoolArr[i])
                            {
                                nplPlaceBoolArr[i] = true;
                                placeNum = i;
                                queueController.npcQueueList[0].numPlace = placeNum;
                                break;
                            }
                        }
                        if (placeNum == -1)
                        {
                            placeNum = nplPlaceBoolArr.Length - 1;
                        }

                        queueController.npcQueueList[0].SetTargetPostion(npcPlaceList[placeNum].positionPlace);
                        // The facing comes from the sign of the place object's x scale.
                        queueController.npcQueueList[0].SetTargetStandSideInt(npcPlaceArr[placeNum].transform.localScale.x);

                        queueController.StartMoveToTarget();

                        npcList.Add(queueController.npcQueueList[0]);
                        timeCollising = 2f;

                        // Every line above reaches the NPC as npcQueueList[0], so all of them must
                        // run before this shifts the list.
                        queueController.RemoveFirstNPCinQueue();
                        // Any pass after the break raises repairCheckPoint.
                        if (breakeCheckPoint)
                        { repairCheckPoint = true; }

                        // The count is taken after removal. With more than 4 still waiting, the
                        // third and later counted passes break the checkpoint only if the hero
                        // stands on queue place 2, 3 or 4. With 4 or fewer, it breaks at once,
                        // without Queue_Breaking.
                        if (queueController.npcQueueList.Count > 4)
                        {
                            NPCintoFactoryCount++;

                            if (NPCintoFactoryCount >= 3 && !breakeCheckPoint)
                            {
                                for (int i = 0; i < queueController.queuePlaceList.Count; i++)
                                {
                                    if (queueController.queuePlaceList[i].isOccupiedByHero && i >= 2 && i <= 4)
                                    {
                                        breakeCheckPoint = true;
                                        scrAnimCamera.Queue_Breaking();
                                        // With works false, FixedUpdate stops both timers;
                                        // startPassIntoNPC stays true, so Update does not re-arm
                                        // the controller until the next OnEnable.
                                        works = false;
                                        Debug.Log("BREAKE CHEAK POINT!!!!");
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!breakeCheckPoint)
                            {
                                breakeCheckPoint = true;
                                works = false;
                                Debug.Log("BREAKE CHEAK POINT!!!!");
                            }
                        }
                    }
                }
            }
            else 
            {
                // Stops the camera once, then restarts the 5 second wait for the next NPC.
                if (!stopCameraMove)
                {
                    stopCameraMove = true;
                    scrAnimCamera.StopCameraMove();
                    
                    Debug.Log("STOP CAMERA");
                }
                time = 5f;
            }
        }
        else
        if(queueController.npcQueueList.Count <= 0 && queueController.isCollisigNPC)
        {
               // Unlike the branch above, this sends StopCameraMove on every fixed step while the
               // queue is empty and isCollisigNPC is true.
               stopCameraMove = true;
               scrAnimCamera.StopCameraMove();
           
        }

        //ShootingCameraToHero
        if (queueController.npcQueueList.Count > 0 && 
            Hero.instance.transform.position.x >= queueController.transform.position.x - 1.5f&&
            Hero.instance.transform.position.x <= queueController.transform.position.x + 2.5f && 
            queueController.npcQueueList[0].transform.position.x <= Hero.instance.transform.position.x &&
            Mathf.Abs(Hero.instance.transform.position.y - queueController.transform.position.y)<10 && !startCameraShootingToHero )
        {
              // Starts when the hero is between 1.5 units left and 2.5 units right of
              // queueController, within 10 units vertically and at or right of the front NPC;
              // startCameraShootingToHero blocks repeats.
              time2 = 4f;
            startCameraShootingToHero = true;
            
            scrAnimCamera.StartCameraMove();
            stopCameraMove = false;

         
            Debug.Log("START CAMERA HEROO");
        }
        // Leaving past 2.7 units right, or past 1.5 units left in the next block, stops the camera
        // and starts a 4 second cooldown; stopCameraShootingToHero allows one stop per start.
        if((Hero.instance.transform.position.x >= queueController.transform.position.x + 2.7f && startCameraShootingToHero&&
        Mathf.Abs(Hero.instance.transform.position.y - queueController.transform.position.y) < 10 && !stopCameraShootingToHero ))
        {
            startTimer2 = true;
            stopCameraShootingToHero = true;
            
            scrAnimCamera.StopCameraMove();
            stopCameraMove = true;

            Debug.Log("STOP CAMERA HEROO");
        }
        if (Hero.instance.transform.position.x < queueController.transform.position.x - 1.5f &&
            Mathf.Abs(Hero.instance.transform.position.y - queueController.transform.position.y) < 10 &&
            startCameraShootingToHero && !stopCameraShootingToHero)
        {
            startTimer2 = true;
            stopCameraShootingToHero = true;
            scrAnimCamera.StopCameraMove();
            stopCameraMove = true;

            Debug.Log("STOP CAMERA HEROO");
        }
        // After the cooldown both flags clear, so the hero shot can trigger again. Example: the
        // hero exits right, time2 runs from 4 to 0 over 4 seconds of fixed steps, and the next
        // entry restarts the camera.
        if (startTimer2)
        {
            time2 -= Time.fixedDeltaTime;
            if (time2 <= 0)
            { 
                scrAnimCamera.StopCameraMove();
                stopCameraMove = true;
                startTimer2 = false;
                

                startCameraShootingToHero = false;
                        stopCameraShootingToHero = false;
                        Debug.Log("startCameraShootingToHero = false");
            }
        }
        //ShootingCameraToHero
    }

    void IntializeQueuePlacePosition()
    {
        // Index i here matches npcPlaceArr[i] and nplPlaceBoolArr[i], which EnablePassNPC relies
        // on when it picks placeNum.
        npcPlaceList = new List<QueuePlaceScript>();
        for (int i = 0; i < npcPlaceArr.Length; i++)
        {
            QueuePlaceScript place = new QueuePlaceScript();
            place.positionPlace = new Vector2(npcPlaceArr[i].transform.position.x, npcPlaceArr[i].transform.position.y);
            npcPlaceList.Add(place);
        }
    }

    private void Update()
    {
        StartPassNPCUpdate();
    }

    void StartPassNPCUpdate()
    {
        // Example: with this object at x 100, a hero at 40 arms it, while a hero at 30 or 101 does
        // not; startPassIntoNPC keeps it from re-arming.
        if (!startPassIntoNPC && Hero.instance.transform.position.x < this.transform.position.x && Hero.instance.transform.position.x > this.transform.position.x - 65f)
        {
            startPassIntoNPC = true;
            works = true;
            
            Debug.Log("Start Pass In NPC");
        }
    }


}
