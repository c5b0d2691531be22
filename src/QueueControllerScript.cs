/*
 * Keeps a line of NPCs standing on fixed slots in front of a checkpoint and lets the hero cut into
 * that line. The controller builds 23 QueuePlaceScript slots spaced leftward from its own position
 * and sorts the NPCs front-first. On each fixed step it adds one NPC from the checkpoint
 * controller when the line is under seven and no repair is under way. Then it either clears every
 * slot or works out which slot the hero stands on, releases slots that no longer fit the hero's
 * position, refills free slots, pulls a waiting NPC forward into gaps and tells every NPC to move.
 * An NPC and a slot point at each other (npcAtThis and the NPC's queuePlace), and an NPC whose
 * queuePlace has x equal to 0 counts as having no slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QueueControllerScript : MonoBehaviour
{
    public CheckPointFactoryControllerScript checkPointController;
    int timer = 10;
    private QueueControllerScript instance;
    /// <summary>
    /// NPCs set up in the Inspector; Start copies them into npcQueueList ordered by x.
    /// </summary>
    public NPC_A[] npcQueque;
    /// <summary>
    /// Index 0 is the front of the line, which is the largest x after sorting; later arrivals are
    /// appended at the tail.
    /// </summary>
    [HideInInspector] public List<NPC_A> npcQueueList;
    [HideInInspector] public List<QueuePlaceScript> queuePlaceList;
    [HideInInspector] public bool isCollisigNPC = false;
    private int countNPC = 0;
    /// <summary>
    /// Index of the slot the hero is standing on, or -1 when the hero is on none; recomputed every
    /// fixed step by IsHeroOnQueuePlace.
    /// </summary>
    private int indexHeroPlace = -1;
    private int indexHeroPlaceBeforeFrame = -1;
    /// <summary>
    /// Free slots ahead of the hero, counted by UpdateNPCQueuePlace and read by SetSpecialPosForNPC
    /// in the same step.
    /// </summary>
    private int notOccupiedPlaceCount = 0;
    /// <summary>
    /// Fixed-step countdown before an NPC behind the hero is pulled into a gap: 180 after enabling,
    /// 120 after each pull, 30 while fewer than two gaps exist.
    /// </summary>
    private int waitingTime = 180;
    public void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Resets per-activation state so a re-enabled queue starts with the hero outside it; the slot
    /// list itself is only built once, in Start.
    /// </summary>
    void OnEnable()
    {
        isCollisigNPC= false;
        indexHeroPlace = -1;
        indexHeroPlaceBeforeFrame = -1;
        countNPC = 0;
        waitingTime = 180;
    }
    /// <summary>
    /// Slots must exist and NPCs must be sorted before the first assignment, because
    /// SetNewPositionForNPC walks both lists front to back.
    /// </summary>
    void Start()
    {
        IntializeQueuePlacePosition();
        SortingNPC();
        SetNewPositionForNPC();
        foreach (NPC_A npc in npcQueueList)
        {
            npc.HeroDontCollissing();
        }
    }
    void FixedUpdate()
    {
        QunatityNPFrontOfFactory();
        // While the camera is shooting the hero, all NPC slots are cleared on every step instead
        // of being assigned.
        if (!checkPointController.startCameraShootingToHero)
        {
            IsHeroOnQueuePlace();
         }
        else
        {
            ResetNPCPlaces();
        }
    }
    private void Update()
    {
        // Between 100 and 75 units left of the controller neither branch runs, so the last
        // collision state is kept; this gap stops the flag flickering near one threshold.
        if (Hero.instance.transform.position.x > transform.position.x - 75) // Условие, при котором герой заходит в очередь
        {
            isCollisigNPC= true;
            
            foreach (NPC_A npc in npcQueueList)
            {
                npc.HeroDontCollissing();
                // Every NPC is first set to ignore the hero, and then only those more than 1.3
                // units to the hero's right collide with the hero again.
                if (npc.transform.position.x > Hero.instance.gameObject.transform.position.x + 1.3f) // 1.3f - коэффициент показывающий, когда NPC должен перестать учитывать героя, как коллизию
                {
                    npc.HeroDoCollissing();
                }
            }
        }
        else if (Hero.instance.transform.position.x < transform.position.x - 100)
        {
            isCollisigNPC = false;
            foreach (NPC_A npc in npcQueueList)
            {
                npc.HeroDontCollissing();
            }
        }

    }
    /// <summary>
    /// Each NPC in list order that has no slot takes the first free slot with the lowest index that
    /// is not held by another NPC or by the hero. When the hero holds slot k, NPCs to the right of
    /// the hero may only take slots below k and NPCs to the left only slots above k, so the hero
    /// keeps their gap.
    /// </summary>
    public void SetNewPositionForNPC()
    {
        for (int h = npcQueueList.Count, i = 0; i < h; i++)
        {
            for (int j = 0; j < queuePlaceList.Count; j++)
            {
                if (indexHeroPlace == -1)
                {
                    // A queuePlace x of 0 means this NPC has no slot yet; NPCs that already have
                    // one are skipped.
                    if ((queuePlaceList[j].isOccupiedByNPC == false)&&(queuePlaceList[j].isOccupiedByHero == false) && (npcQueueList[i].queuePlace.positionPlace.x == 0))
                    {
                        npcQueueList[i].SetTargetPostion(queuePlaceList[j].positionPlace);
                        npcQueueList[i].standInPlace = false;
                        queuePlaceList[j].isOccupiedByNPC = true;
                        queuePlaceList[j].npcAtThis = npcQueueList[i];
                        queuePlaceList[j].SetNPCQueuePlace();
                        // Setting j past the end leaves the inner loop, so each NPC takes at most
                        // one slot per call.
                        j = queuePlaceList.Count;
                    }
                }
                else if (indexHeroPlace > -1) // Очередь в обычном состоянии
                {
                    // The two position tests are strict and opposite, so for a given NPC at most
                    // one of the two blocks below can assign a slot.
                    if (npcQueueList[i].transform.position.x > Hero.instance.transform.position.x) // При том условии, что герой ближе к истоку очереди
                    {
                        if ((j < indexHeroPlace)) 
                        {
                            if (!queuePlaceList[j].isOccupiedByNPC && !queuePlaceList[j].isOccupiedByHero && (npcQueueList[i].queuePlace.positionPlace.x == 0))// Проверка на то, что ближайщее место занято героем
                            {
                                npcQueueList[i].SetTargetPostion(queuePlaceList[j].positionPlace);
                                npcQueueList[i].standInPlace = false;
                                queuePlaceList[j].isOccupiedByNPC = true;
                                queuePlaceList[j].npcAtThis = npcQueueList[i];
                                queuePlaceList[j].SetNPCQueuePlace();
                                j = queuePlaceList.Count;
                            }
                        }
                    }
                    if(Hero.instance.transform.position.x > npcQueueList[i].transform.position.x)
                    {
                        if ((j > indexHeroPlace))
                        {
                            if (!queuePlaceList[j].isOccupiedByNPC && !queuePlaceList[j].isOccupiedByHero && (npcQueueList[i].queuePlace.positionPlace.x == 0))// Проверка на то, что ближайщее место занято героем
                            {
                                npcQueueList[i].SetTargetPostion(queuePlaceList[j].positionPlace);
                                npcQueueList[i].standInPlace = false;
                                queuePlaceList[j].isOccupiedByNPC = true;
                                queuePlaceList[j].npcAtThis = npcQueueList[i];
                                queuePlaceList[j].SetNPCQueuePlace();
                                j = queuePlaceList.Count;
                            }
                        }
                    }

                }
            }

        }
    }
    public void StartMoveToTarget()
    {
        for (int h = npcQueueList.Count, i = 0; i < h; i++)
        {
            npcQueueList[i].StartMoveToTarget();
        }
    }
    public void GoToTargetRightNow()
    {
        for (int h = npcQueueList.Count, i = 0; i < h; i++)
        {
            npcQueueList[i].GoToTargetPosition();
        }
    }
    /// <summary>
    /// Slot i sits 5 units left of slot 0. For example, with the controller at x = 123.46, slot 0
    /// is at 123.5 and slot 22 is at 13.5. All slots share the controller's y.
    /// </summary>
    private void IntializeQueuePlacePosition()
    {
        queuePlaceList = new List<QueuePlaceScript>();
        for (int i = 0, h = 22; i <= h; i++)
        {
            QueuePlaceScript queuePlace = new QueuePlaceScript();
            // x is rounded to one decimal before the offset; a slot that lands exactly on x = 0
            // would match the "no slot" marker.
            queuePlace.positionPlace = new Vector2(Mathf.Round(transform.position.x * 10) / 10 - i * 5, transform.position.y);
            queuePlaceList.Add(queuePlace);
        }
    }
    private void SortingNPC()
    {
        // Descending x puts the rightmost NPC, the one nearest slot 0, first.
        IOrderedEnumerable<NPC_A> orderedEnum = npcQueque.OrderByDescending(npc => npc.transform.position.x);
        npcQueueList = new List<NPC_A>();
        npcQueueList.AddRange(orderedEnum);
    }
    /// <summary>
    /// Marks the hero's slot, then runs the per-step pipeline in a fixed order: release stale
    /// bindings, assign free slots, pull an NPC into gaps, start movement.
    /// </summary>
    private void IsHeroOnQueuePlace()
    {
        indexHeroPlace = -1;
        for (int i = 0; i < queuePlaceList.Count; i++)
        {
            // Each slot claims the hero within 2.5 units either side. Slots are 5 apart, so these
            // windows meet without overlapping. The hero must also be less than 10 units above or
            // below the controller.
            if ((Hero.instance.transform.position.x < (queuePlaceList[i].positionPlace.x + 2.5f)) && (Hero.instance.transform.position.x > queuePlaceList[i].positionPlace.x - 2.5f) && (Mathf.Abs(Hero.instance.transform.position.y - transform.position.y) < 10))
            {
                queuePlaceList[i].isOccupiedByHero = true;
                indexHeroPlace = i;
            }
            else
            {
                queuePlaceList[i].isOccupiedByHero = false;
            }
        }
        // When the hero has just left every slot, all bindings are cleared so NPCs are reassigned
        // without keeping the hero's gap.
        if ((indexHeroPlace == -1) &&(indexHeroPlaceBeforeFrame != -1))
        {
            ResetNPCPlaces();
        }
        indexHeroPlaceBeforeFrame = indexHeroPlace;
        // UpdateNPCQueuePlace must run first, because it frees the slots SetNewPositionForNPC
        // refills and sets the gap count SetSpecialPosForNPC reads.
        UpdateNPCQueuePlace();
        SetNewPositionForNPC();
        SetSpecialPosForNPC();
        StartMoveToTarget();
    }
    /// <summary>
    /// Only acts while the hero is on a slot; otherwise the gap count is zeroed.
    /// </summary>
    private void UpdateNPCQueuePlace()
    {
        if (indexHeroPlace> -1)
        {
            notOccupiedPlaceCount = 0;
            for (int i = 0; i < queuePlaceList.Count; i++)
            {
                if (i < indexHeroPlace)
                {
                    if(queuePlaceList[i].isOccupiedByNPC)
                    {
                        // An NPC bound ahead of the hero but standing to the hero's left is
                        // unbound, unless it was moved by SetSpecialPosForNPC, so it gets a slot
                        // behind the hero instead.
                        if ((queuePlaceList[i].npcAtThis.transform.position.x < Hero.instance.transform.position.x) && !queuePlaceList[i].npcAtThis.specialTargetPosition)
                        {
                            queuePlaceList[i].RemoveNPCFromPlace();
                        }
                    }
                    else
                    {
                        notOccupiedPlaceCount++;
                    }

                }else if ((i>=indexHeroPlace)&&(queuePlaceList[i].isOccupiedByNPC))
                {
                    // Slots behind the hero that hold an NPC are released on every step, so those
                    // NPCs are always re-placed relative to the hero's current slot.
                    if ((i != indexHeroPlace )&& (i != 0))
                    {
                        queuePlaceList[i].RemoveNPCFromPlace();
                    }
                    
                    
                }
            }
            // If any NPC bound ahead of the hero has not reached its slot yet (isStandingByNPC
            // false), the gap count is cancelled, so pulls wait until the front has settled.
            for (int i = 0; i < queuePlaceList.Count; i++)
            {
                if ((i < indexHeroPlace) && queuePlaceList[i].isOccupiedByNPC && (!queuePlaceList[i].isStandingByNPC)) 
                {
                    notOccupiedPlaceCount = 0;
                }
            }
        }
        else
        {
            notOccupiedPlaceCount = 0;
        }
    }
    private void SetSpecialPosForNPC() // Установка нпк, который зажал клавишу быстрого перемещения
    {
        // With five or more gaps ahead of the hero, the first NPC in list order that stands left
        // of the hero is moved straight away to the lowest free slot and flagged
        // specialTargetPosition, which protects it from the unbinding in UpdateNPCQueuePlace.
        if (notOccupiedPlaceCount >= 5)
        {
            for (int i = 0; i < npcQueueList.Count; i++)
            {
                if (npcQueueList[i].transform.position.x < Hero.instance.transform.position.x)
                {
                    for (int j = 0; j < queuePlaceList.Count; j++) 
                    {
                        if(!queuePlaceList[j].isOccupiedByHero && !queuePlaceList[j].isOccupiedByNPC)
                        {
                            npcQueueList[i].queuePlace.RemoveNPCFromPlace();
                            npcQueueList[i].SetTargetPostion(queuePlaceList[j].positionPlace);
                            npcQueueList[i].standInPlace = false;
                            npcQueueList[i].specialTargetPosition = true;
                            queuePlaceList[j].isOccupiedByNPC = true;
                            queuePlaceList[j].npcAtThis = npcQueueList[i];
                            queuePlaceList[j].SetNPCQueuePlace();
                            j = queuePlaceList.Count;
                        }

                    }
                        // The outer loop ends after the first NPC left of the hero, even if no
                        // free slot was found for it.
                        i = npcQueueList.Count;
                }
            }
        }
        // This also runs when the five-gap branch above has fired, because five or more gaps also
        // means two or more.
        if (notOccupiedPlaceCount >= 2)
        {
            if (waitingTime > 0)
            {
                waitingTime--;
                if (waitingTime ==0)
                {
                    // One pull per countdown. With 180 at the start and then 120, a lasting gap of
                    // two or more pulls one NPC every 120 fixed steps after the first pull.
                    waitingTime = 120;
                    for (int i = 0; i < npcQueueList.Count; i++)
                    {
                        if (npcQueueList[i].transform.position.x < Hero.instance.transform.position.x && !npcQueueList[i].specialTargetPosition)
                        {
                            for (int j = 0; j < queuePlaceList.Count; j++)
                            {
                                if (!queuePlaceList[j].isOccupiedByHero && !queuePlaceList[j].isOccupiedByNPC)
                                {
                                    npcQueueList[i].queuePlace.RemoveNPCFromPlace();
                                    npcQueueList[i].SetTargetPostion(queuePlaceList[j].positionPlace);
                                    npcQueueList[i].standInPlace = false;
                                    npcQueueList[i].specialTargetPosition = true;
                                    queuePlaceList[j].isOccupiedByNPC = true;
                                    queuePlaceList[j].npcAtThis = npcQueueList[i];
                                    queuePlaceList[j].SetNPCQueuePlace();
                                    j = queuePlaceList.Count;
                                }

                            }
                            i = npcQueueList.Count;
                        } else if (npcQueueList[i].transform.position.x < Hero.instance.transform.position.x && npcQueueList[i].specialTargetPosition)
                        {
                            i = npcQueueList.Count;
                        }
                    }
                }
            }
            
        }
        else
        {
            waitingTime = 30;
        }
    }
    /// <summary>
    /// Appends to the tail and clears every slot, so the whole line is reassigned on the next pass.
    /// </summary>
    public void AddNPCinTailQueueList(NPC_A npc)
    {
        npcQueueList.Add(npc);
        ResetNPCPlaces();
    }
    public void QunatityNPFrontOfFactory()
    {
        // Adds at most one NPC per call; npcList on the checkpoint controller must then hold at
        // least one NPC.
        if ((npcQueueList.Count < 7)&&(!checkPointController.repairCheckPoint))
        {
            AddNPCinTailQueueList(checkPointController.npcList[0]);
            // The new NPC is placed 70 units left of the hero and keeps its own y.
            checkPointController.npcList[0].transform.position = new Vector2(Hero.instance.transform.position.x - 70,checkPointController.npcList[0].transform.position.y);
            checkPointController.npcList[0].ChangeSkin();
            if(checkPointController.npcList[0].numPlace > -1)
            {
                // Frees the slot the NPC held in the checkpoint controller's array before the NPC
                // is taken from that list.
                checkPointController.nplPlaceBoolArr[checkPointController.npcList[0].numPlace] = false;
                checkPointController.npcList[0].numPlace = -1;
            }
            checkPointController.npcList.RemoveAt(0);
        }
    }
    /// <summary>
    /// Unbinds and drops the front NPC, then clears all slots so everyone moves up on the next
    /// assignment.
    /// </summary>
    public void RemoveFirstNPCinQueue()
    {
        npcQueueList[0].queuePlace.RemoveNPCFromPlace();
        npcQueueList.RemoveAt(0);
        ResetNPCPlaces();
    }
    /// <summary>
    /// Clears NPC bindings only; the hero flags stay until the next IsHeroOnQueuePlace.
    /// </summary>
    public void ResetNPCPlaces()
    {
        for (int i = 0; i < queuePlaceList.Count; i++)
        {
            queuePlaceList[i].RemoveNPCFromPlace();
        }
    }
}
/// <summary>
/// A slot in the line: a fixed position plus flags for whether an NPC or the hero holds it. A new
/// instance with position (0, 0) serves as an NPC's "no slot" value.
/// </summary>
public class QueuePlaceScript : UnityEngine.Object
{
    public Vector2 positionPlace = new Vector2(0, 0);
    public bool isStandSideRight = true; // Определяет сторону позиции стояния по отношению к игроку, либо справа, либо слева. При падении игрока нпк должны подниматся с учетом расположения относительно игрока
    public NPC_A npcAtThis; // NPC, который становится на это место
    public bool isOccupiedByNPC = false;//Показатель,занято ли это место
    public bool isOccupiedByHero = false;//Показатель,занято ли это место на данный момент
    public bool isStandingByNPC = false;//Показатель, что NPC встал на данное место
    public void SetPositionPlace(Vector2 position)
    {
        positionPlace = position;
    }
    /// <summary>
    /// Binds the slot to its NPC only when that NPC has no slot yet, so an existing binding is
    /// never overwritten.
    /// </summary>
    public void SetNPCQueuePlace()
    {
        if (npcAtThis.queuePlace.positionPlace.x == 0)
        {
            npcAtThis.queuePlace = this;
        }
    }
    /// <summary>
    /// Gives the NPC a fresh empty slot without changing this slot's flags or npcAtThis.
    /// </summary>
    public void ResetNPCQueuePlace()
    {
        npcAtThis.queuePlace = new QueuePlaceScript();
    }
    public void RemoveNPCFromPlace()
    {
        // The Unity object test is false for a null or destroyed NPC, so the slot flags are
        // cleared either way.
        if (npcAtThis)
        {
            npcAtThis.queuePlace = new QueuePlaceScript();
            npcAtThis = null;
        }
        isOccupiedByNPC = false;
        isStandingByNPC = false;
    }

}
