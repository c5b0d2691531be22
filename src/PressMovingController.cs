/*
 * Runs a MovingPlatform on a repeating rhythm of timed limit pauses. OnEnable builds a list of
 * MotionPattern timings chosen by typeMove. Update ticks the current pattern, releases the
 * platform's pause once the pattern allows it, and moves to the next pattern after each finished
 * up/right pause. Nothing runs while the hero is dead, and OnEnableOutSide is called on the first
 * frame after.
 */
using System.Collections.Generic;
using UnityEngine;

public class PressMovingController : MonoBehaviour
{
    public int typeMove = 1;//0 - на месте, 1 - верх, вниз, 2 - верх, верх, вниз, верх, верх.

    private MovingPlatform platform;

    private MotionPattern pattern;//Паттерн движения.

    private List<MotionPattern> patternList;//Паттерны движения.

    private int paternIndex;

    private bool resetAfterDeath;

    private void Awake()
    {
        platform = GetComponent<MovingPlatform>();
    }

    private void OnEnable()
    {
        // Any typeMove other than 0, 1 or 2 leaves the list empty, and Update then does nothing.
        patternList = new List<MotionPattern>();

        paternIndex = 0;

        /*Паттерны движения.*/
        if (typeMove == 0)
        {
            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 1f;
            patternList.Add(pattern);
        }

        // Up/right pauses alternate between 1 s and 0.2 s; the down/left pause is always 0.2 s.
        if (typeMove == 1)
        {
            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 1f;
            patternList.Add(pattern);

            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 0.2f;
            patternList.Add(pattern);
        }

        // Up/right pauses cycle through 0.7, 0.2, 1.5, 0.2 and 0.2 s.
        if (typeMove == 2)
        {
            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 0.7f;
            patternList.Add(pattern);

            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 0.2f;
            patternList.Add(pattern);

            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 1.5f;
            patternList.Add(pattern);

            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 0.2f;
            patternList.Add(pattern);

            pattern = new MotionPattern();
            pattern.timeDownOrLeftPause = 0.2f;
            pattern.timeUpOrRightPause = 0.2f;
            patternList.Add(pattern);
        }

        resetAfterDeath = false;
    }

    private void Update()
    {
        if (patternList.Count > 0 && Hero.instance.isDeath == false)
        {
            // resetAfterDeath is set only in the else branch below, while the hero is dead, so
            // this call happens once, on the first living frame after a death.
            if (resetAfterDeath)
            {
                platform.OnEnableOutSide();
            }

            resetAfterDeath = false;

            patternList[paternIndex].UpdateMovtionPatern();

            if (platform.downOrLeftLimPause)
            {
                // Called on every frame of the wait, but it loads the timer only when the timer is
                // idle. On the frame the timer expires it loads it again, which is why
                // ResetTimerDownPause follows the release and leaves it at zero.
                patternList[paternIndex].SetTimerDownPause();

                if (patternList[paternIndex].enableUpOrRightMove)
                {
                    platform.downOrLeftLimPause = false;
                    
                    patternList[paternIndex].ResetTimerDownPause();
                }
            }

            if (platform.upOrRightLimPause)
            {
                patternList[paternIndex].SetTimerUpPause();

                if (patternList[paternIndex].enableDownOrLefttMove)
                {
                    platform.upOrRightLimPause = false;

                    patternList[paternIndex].ResetTimerUpPause();
                }
            }

            // endMotion is set at the end of each up/right wait, so each pattern covers one such
            // wait. The next pattern's flag is cleared as it becomes current because it is still
            // true from that pattern's previous turn.
            if (patternList.Count > 1)
            {
                if (patternList[paternIndex].endMotion)
                {
                    paternIndex++;

                    if (paternIndex >= patternList.Count)
                    {
                        paternIndex = 0;
                    }

                    patternList[paternIndex].endMotion = false;
                }
            }
        }
        else
        {
            if (patternList.Count > 0 && Hero.instance.isDeath && resetAfterDeath == false)
            {
                resetAfterDeath = true;
            }
        }
    }
}

/// <summary>
/// Timing state for one stretch of the cycle: two pause lengths, their countdowns and the flags
/// that allow leaving each limit. Its owner calls UpdateMovtionPatern once per frame and sets or
/// resets the timers as the platform reaches or leaves a limit.
/// </summary>
class MotionPattern
{
    public bool enableUpOrRightMove;
    public bool enableDownOrLefttMove;

    public float timeUpOrRightPause = 0.5f;
    public float timeDownOrLeftPause = 0.5f;

    private float timerUpOrRightPause;
    private float timerDownOrLeftPause;

    public bool endMotion;

    public void UpdateMovtionPatern()
    {
        if (timerUpOrRightPause > 0f)
        {
            timerUpOrRightPause -= Time.deltaTime;

            // End of the up/right wait: allows moving down/left, forbids moving up/right and marks
            // the pattern finished.
            if(timerUpOrRightPause <= 0f)
            {
                enableDownOrLefttMove = true;
                enableUpOrRightMove = false;

                endMotion = true;
            }
        }

        if (timerDownOrLeftPause > 0f)
        {
            timerDownOrLeftPause -= Time.deltaTime;

            if (timerDownOrLeftPause <= 0f)
            {
                enableDownOrLefttMove = false;
                enableUpOrRightMove = true;
            }
        }
    }

    public void SetTimerUpPause()
    {
        // Loads only when idle, so repeated calls during one wait do not restart the countdown.
        if (timerUpOrRightPause <= 0f)
        {
            timerUpOrRightPause = timeUpOrRightPause;
        }
    }

    public void SetTimerDownPause()
    {
        if (timerDownOrLeftPause <= 0f)
        {
            timerDownOrLeftPause = timeDownOrLeftPause;
        }
    }

    public void ResetTimerUpPause()
    {
        timerUpOrRightPause = 0f;
    }

    public void ResetTimerDownPause()
    {
        timerDownOrLeftPause = 0f;
    }
}
