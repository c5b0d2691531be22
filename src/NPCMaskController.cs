/*
 * Slides an NPC object into place and then out again, driven by two trigger scripts. While
 * getInTrigger reports triggerEnter, the object moves horizontally each physics step toward a
 * target offset from its start. Once it is there, getOutTrigger's triggerEnter moves it down
 * toward a second target. OnEnable puts it back at the start and clears both reached flags.
 */
using UnityEngine;

public class NPCMaskController: MonoBehaviour {


    public bool rightComeIn;
    public bool leftComeIn;
    public bool downComeIn;
    public bool rightGetOut;
    public bool leftGetOut;
    public bool downGetOut;
    public GameObject npc_g_ob;

    /// <summary>
    /// World units per FixedUpdate, not scaled by time; at 0.05 the 1.1 offset takes about 22
    /// steps.
    /// </summary>
    public float xSpeed = 0.05f;
    public float ySpeed = 0.05f;

    public TriggerSript getInTrigger;
    public TriggerSript getOutTrigger;

    private Vector3 startPos;
    private Vector2 targetPos;
    private Vector2 targetPos2;

    /// <summary>
    /// Set when each target is reached or passed; the exit move runs only after the first one is
    /// set.
    /// </summary>
    private bool getTarget_1 = false;
    private bool getTarget_2 = false;

    void Awake() {
        startPos = npc_g_ob.transform.position;
        targetPos = startPos;
        targetPos2 = startPos;
        // With neither come-in flag set, targetPos equals the start and the entry step never
        // moves, so getTarget_1 stays false and the exit never runs.
        if (rightComeIn) {
            targetPos = new Vector2(npc_g_ob.transform.position.x - 1.1f, npc_g_ob.transform.position.y);
        }
        else if (leftComeIn) {
            targetPos = new Vector2(npc_g_ob.transform.position.x + 1.5f, npc_g_ob.transform.position.y);
        }
        if (downGetOut) {
            targetPos2 = new Vector2(targetPos.x, targetPos.y - 2.0f);
        }

    }

    private void Start() {
        
    }

    private void OnEnable() {
        npc_g_ob.transform.position = startPos;
        getTarget_1 = false;
        getTarget_2 = false;
    }

    // Update is called once per frame
    void Update() {
        
    }

    private void FixedUpdate() {
        // 隨著trigger 物件進來 做動物件位移
        if (getInTrigger) {
            if (getInTrigger.triggerEnter && getTarget_1 == false) {
                if (rightComeIn) {
                    if (targetPos.x < npc_g_ob.transform.position.x) {
                        npc_g_ob.transform.position = new Vector2(npc_g_ob.transform.position.x - xSpeed, npc_g_ob.transform.position.y);
                        if (targetPos.x >= npc_g_ob.transform.position.x) {
                            getTarget_1 = true;
                        }
                    }
                }
                else if (leftComeIn) {
                    if (targetPos.x > npc_g_ob.transform.position.x) {
                        npc_g_ob.transform.position = new Vector2(npc_g_ob.transform.position.x + xSpeed, npc_g_ob.transform.position.y);
                        if (targetPos.x <= npc_g_ob.transform.position.x) {
                            getTarget_1 = true;
                        }
                    }
                }
            }
        }

      
        
        // 隨著trigger 物件離開 做動物件位移
        if (getOutTrigger) {
            // Steps down by ySpeed while triggerEnter reads true and stops at or below targetPos2;
            // there is no clamp, so it can pass the target by less than one step.
            if (getOutTrigger.triggerEnter && getTarget_2 == false && getTarget_1) {
                if (downGetOut) {
                    if (targetPos2.y < npc_g_ob.transform.position.y) {
                        npc_g_ob.transform.position = new Vector2(npc_g_ob.transform.position.x, npc_g_ob.transform.position.y - ySpeed);
                        if (targetPos2.y >= npc_g_ob.transform.position.y) {
                            getTarget_2 = true;
                        }
                    }
                }
            }
        }




    }

}
