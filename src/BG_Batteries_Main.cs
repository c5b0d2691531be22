/*
 * Runs a sliding-battery puzzle on a row of slots. ButtonDown picks a legal move for the battery
 * in the pressed slot. FixedUpdate then drives the ikBig arm through grip, lift, carry, drop and
 * return, and Check marks the puzzle solved when the row matches the goal layout. The places array
 * is the logical board and changes mid-move: the source slot is cleared on grip and the
 * destination filled on drop, while the cur* fields and count carry the move between physics
 * steps. Presses are ignored while action is true, so only one move runs at a time, and nothing
 * moves once solved is set.
 */
using UnityEngine;

public class BG_Batteries_Main : MonoBehaviour
{
    public SpriteRenderer[] sprenBut;
    /// <summary>
    /// Logical board, indexed 0 to 6 by ButtonDown and Check; null marks an empty slot, and each
    /// battery's right flag fixes which way it may travel.
    /// </summary>
    public BG_Batteries[] places;
    public BG_Batteries[] allBatters;
    public BigGunovoMAIN scrMain;
    public Transform ikBig;
    public Transform iksmall;
    public Transform crab_Left;
    public Transform crab_Right;
    /// <summary>
    /// poses[i] is the grip point at slot i and poses_Up[i] the lift point above it, so both are
    /// indexed like places.
    /// </summary>
    public Transform[] poses;
    public Transform[] poses_Up;
    public Animator anim;
    public bool solved;
    public bool action;
    public bool totargetUp;
    public bool above;
    public bool end;
    //
    public float crabLeft_0;
    public float crabRight_0;
    public float crabLeft_1;
    public float crabRight_1;
    public float crabLeft_2;
    public float crabRight_2;
    //

    public BG_Batteries curPlace;
    public BG_Batteries curPLaceFinale;
    public Transform curTarget;
    public Transform curUpPos;
    public Transform curUpPOs_2;
    public Transform curPosFinale;
    public Transform parentPlaces;
    public Transform parentManip;
    /// <summary>
    /// Source and destination slot indexes of the move in progress; count is its phase, 0 to 4,
    /// advanced in FixedUpdate.
    /// </summary>
    public int arrST;
    public int arrFIN;
    public int count;
    //
    public AudioSource[] sor;   // 1 - shelk
    public AudioClip[] snd;
    //
    public Translator scrTranslator;
    //

    public void SndPlay(int x)
    {
        sor[0].PlayOneShot(snd[x]);
    }
    /// <summary>
    /// Moves only the Y of both crab parts to the preset pair for z; any z other than 0, 1 or 2
    /// leaves them where they are.
    /// </summary>
    public void SetCraba(int z)
    {
        switch (z)
        {

            case 0:
                crab_Left.localPosition = new Vector3(crab_Left.localPosition.x, crabLeft_0, crab_Left.localPosition.z);
                crab_Right.localPosition = new Vector3(crab_Right.localPosition.x, crabRight_0, crab_Right.localPosition.z);
                break;
            case 1:
                crab_Left.localPosition = new Vector3(crab_Left.localPosition.x, crabLeft_1, crab_Left.localPosition.z);
                crab_Right.localPosition = new Vector3(crab_Right.localPosition.x, crabRight_1, crab_Right.localPosition.z);
                break;
            case 2:
                crab_Left.localPosition = new Vector3(crab_Left.localPosition.x, crabLeft_2, crab_Left.localPosition.z);
                crab_Right.localPosition = new Vector3(crab_Right.localPosition.x, crabRight_2, crab_Right.localPosition.z);
                break;
            default:
                break;
        }
    }
    //
    public void SetButtonsColor(bool red)
    {
        // FixedUpdate turns the buttons red at grip and white in the last phase, so red shows that
        // presses are being ignored.
        if (red)
        {
            foreach (SpriteRenderer sp in sprenBut)
            {
                sp.color = Color.red;
            }
        }
        else
        {
            foreach (SpriteRenderer sp in sprenBut)
            {
                sp.color = Color.white;
            }
        }
    }
    //
    void FixedUpdate()
    {

        // Each physics step checks arrival first and moves afterwards, so when a phase ends the
        // same step already starts toward the next target.
        if (action)
        {
            //в первй позиции
            if (Vector3.Distance(ikBig.position, curTarget.position) <= 0.05f)
            {
                // On arrival within 0.05, each phase snaps ikBig exactly onto the target before
                // retargeting, so no offset carries over between the five legs.
                switch (count)
                {
                    // Phase 0 grips: the battery is reparented to parentManip so it rides with the
                    // arm, and its source slot is cleared at once, so the board never lists it in
                    // two slots.
                    case 0: SetButtonsColor(true); ikBig.position = curTarget.position; curPlace.transform.parent = parentManip; curTarget = curUpPos; places[arrST] = null; if (curPlace.right) { SetCraba(1); } else { SetCraba(2); } count = 1; break;
                    case 1: ikBig.position = curTarget.position; curTarget = curUpPOs_2; count = 2; break;
                    case 2: ikBig.position = curTarget.position; curTarget = curPosFinale; count = 3; break;
                    // Phase 3 releases into places[arrFIN] and reopens the crab; the arm then
                    // heads back to the lift point above the source slot, not the destination.
                    case 3: sor[1].PlayOneShot(snd[2]); ikBig.position = curTarget.position; curPlace.transform.parent = parentPlaces; places[arrFIN] = curPlace; SetCraba(0); curTarget = curUpPos; count = 4; break;
                    // Phase 4 ends the move. Only here is action cleared, so new presses are
                    // accepted, and Check runs on the finished layout.
                    case 4: sor[1].Stop(); SetButtonsColor(false); Check(); action = false; break;
                    default:
                        break;
                }
            }
            // At 45 units per second and a 0.02 s fixed step, ikBig covers 0.9 units per step.
            ikBig.position = Vector3.MoveTowards(ikBig.position, curTarget.position, 45 * Time.fixedDeltaTime);
            // iksmall eases toward the midpoint between ikBig and the source lift point, closing a
            // 5*fixedDeltaTime share of the gap each step (0.1 at 0.02 s), so the joint trails
            // behind the tip.
            iksmall.position = Vector3.Lerp(iksmall.position, (ikBig.position + curUpPos.position) / 2f, 5f * Time.fixedDeltaTime);
        }
    }
    //
    public void ResetBatters()
    {
        // OnEnable is called directly on each battery in allBatters rather than through
        // re-enabling its object.
        foreach (BG_Batteries battery in allBatters)
        {
            battery.OnEnable();
        }
    }
    //
    public void ButtonDown(int num)
    {
        // Presses are ignored once solved or while a move runs; when the pressed slot has no legal
        // move the press does nothing.
        if (!solved && !action)  // снизу сверху
        {
            // Button 7 is not a slot; it fires the godown trigger instead.
            if (num == 7)  // отпустить трос
            {
                anim.SetTrigger("godown");
                return;
            }
            if (places[num] != null)
            {
                // A right battery steps into the next slot if it is empty, otherwise jumps over
                // its neighbour into the slot after it if that is empty. Example: num 2 with
                // places[3] filled and places[4] null gives arrST 2 and arrFIN 4.
                if (places[num].right) // право положительное движение
                {
                    // Jumps are tried only below 5 so num + 2 stays within slot 6; slot 5 can only
                    // step to 6, and a right battery in slot 6 has no move.
                    if (num < 5)
                    {
                        if (places[num + 1] == null)
                        {
                            arrST = num;
                            arrFIN = num + 1;
                            curPlace = places[num];
                            curTarget = poses[num];
                            curUpPos = poses_Up[num];
                            curUpPOs_2 = poses_Up[num + 1];
                            curPosFinale = poses[num + 1];
                            count = 0;
                            action = true;
                            sor[1].Play();
                            return;
                        }
                        else if (places[num + 2] == null)
                        {
                            arrST = num;
                            arrFIN = num + 2;
                            curPlace = places[num];
                            curTarget = poses[num];
                            curUpPos = poses_Up[num];
                            curUpPOs_2 = poses_Up[num + 2];
                            curPosFinale = poses[num + 2];
                            count = 0;
                            action = true;
                            sor[1].Play();
                            return;
                        }
                    }
                    else if (num == 5)
                    {
                        if (places[num + 1] == null)
                        {
                            arrST = num;
                            arrFIN = num + 1;
                            curPlace = places[num];
                            curTarget = poses[num];
                            curUpPos = poses_Up[num];
                            curUpPOs_2 = poses_Up[num + 1];
                            curPosFinale = poses[num + 1];
                            count = 0;
                            action = true;
                            sor[1].Play();
                            return;
                        }
                    }
                }
                else  // лево отрицательное движение
                {
                    // Mirror of the right case: above 1 both a step and a jump to num - 2 are
                    // possible, slot 1 can only step to 0, and a left battery in slot 0 cannot
                    // move.
                    if (num > 1)
                    {
                        if (places[num - 1] == null)
                        {
                            arrST = num;
                            arrFIN = num - 1;
                            curPlace = places[num];
                            curTarget = poses[num];
                            curUpPos = poses_Up[num];
                            curUpPOs_2 = poses_Up[num - 1];
                            curPosFinale = poses[num - 1];
                            count = 0;
                            action = true;
                            sor[1].Play();
                            return;
                        }
                        else if (places[num - 2] == null)
                        {
                            arrST = num;
                            arrFIN = num - 2;
                            curPlace = places[num];
                            curTarget = poses[num];
                            curUpPos = poses_Up[num];
                            curUpPOs_2 = poses_Up[num - 2];
                            curPosFinale = poses[num - 2];
                            count = 0;
                            action = true;
                            sor[1].Play();
                            return;
                        }
                    }
                    else if (num == 1)
                    {
                        if (places[num - 1] == null)
                        {
                            sor[1].Play();
                            arrST = num;
                            arrFIN = num - 1;
                            curPlace = places[num];
                            curTarget = poses[num];
                            curUpPos = poses_Up[num];
                            curUpPOs_2 = poses_Up[num - 1];
                            curPosFinale = poses[num - 1];
                            count = 0;
                            action = true;
                            return;
                        }
                    }
                }
            }
        }
    }
    //
    public void StartBlinking()
    {
        scrMain.SetState(5);
        sor[0].PlayOneShot(snd[3]);
    }
    //
    public void Check()
    {
        // Goal layout: slots 4, 5 and 6 hold right-moving batteries and slots 0, 1 and 2 hold
        // left-moving ones. Slot 3 is not inspected, and any empty or wrong slot leaves solved
        // false.
        if (places[6] != null)
        {
            if (places[6].right)
            {
                if (places[5] != null)
                {
                    if (places[5].right)
                    {
                        if (places[4] != null)
                        {
                            if (places[4].right)
                            {
                                if (places[2] != null)
                                {
                                    if (!places[2].right)
                                    {
                                        if (places[1] != null)
                                        {
                                            if (!places[1].right)
                                            {
                                                if (places[0] != null)
                                                {
                                                    if (!places[0].right)
                                                    {
                                                        solved = true;

                                                        // The translator reference is optional; when it is
                                                        // set, its notchangeHintSprite flag is raised on
                                                        // solve.
                                                        if (scrTranslator != null)
                                                        {
                                                            scrTranslator.notchangeHintSprite = true;
                                                        }

                                                        anim.SetTrigger("go");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

}
