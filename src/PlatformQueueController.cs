/*
 * Releases the platforms in platformArr in turn on a fixed cycle. Update counts the timer down
 * while the hero is alive. On each expiry, UpdatePhaseList2 selects the next index and reloads the
 * timer, and UpdatePlatforms writes that selection into the platforms' limit-pause flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformQueueController : MonoBehaviour
{    
    public MovingPlatform[] platformArr;//Массив управляемых платформ.

    /// <summary>
    /// The initializer is replaced by 2 in Start and OnEnable; this value only seeds the first
    /// timer, and later intervals are set in UpdatePhaseList2.
    /// </summary>
    private float time = 3f;//Время между сигналами.
    private bool phaseUp = true;

    /// <summary>
    /// One entry per platform, true only for the platform selected on the current tick. It is
    /// rebuilt at platformArr's length on each Start and OnEnable, so its indexes match
    /// platformArr.
    /// </summary>
    private List<bool> phaseList;

    /// <summary>
    /// Index the next tick selects; it advances by one per tick and wraps to 0 at
    /// platformArr.Length.
    /// </summary>
    private int platformCount;

    private float timer;//Таймер до следующего переключения.

    private bool phaseDown;

    // Start is called before the first frame update
    void Start()
    {
        platformCount = 0;

        time = 2f;

        timer = time;

        phaseUp = true;
        phaseDown = false;

        phaseList = new List<bool>();

        for (int i = 0; i < platformArr.Length; i++)
        {
            phaseList.Add(false);
        }
    }

    private void OnEnable()
    {
        platformCount = 0;

        time = 2f;

        timer = time;

        phaseUp = true;
        phaseDown = false;

        phaseList = new List<bool>();

        for (int i = 0; i < platformArr.Length; i++)
        {
            phaseList.Add(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing counts down while Hero.instance.isDeath is true, so the cycle freezes and later
        // resumes where it stopped. The timer > 0 test depends on UpdatePhaseList2 reloading the
        // timer on each expiry.
        if (Hero.instance.isDeath == false && timer > 0f)
        {
            timer -= Time.deltaTime;

            if (timer <= 0f)
            {
                UpdatePhaseList2();

                UpdatePlatforms();
            }
        }
    }
    
    private void UpdatePhaseList()
    {
        if (phaseUp)
        {
            if (platformCount == 0)
            {
                timer = 0.1f;
                
                for (int i = 0; i < platformArr.Length; i++)
                {
                    phaseList[i] = false;

                    if (i == platformCount)
                    {
                        phaseList[i] = true;
                    }
                }
            }
            else
            {
                timer = 0.5f;
                
                for (int i = 0; i < platformArr.Length; i++)
                {
                    if (i == platformCount || i == platformCount + 1 || i == platformCount - 1)
                    {
                        phaseList[i] = true;
                    }
                    else
                    {
                        phaseList[i] = false;
                    }
                }
            }
        }
        else
        {
            if (phaseDown)
            {
                timer = 1f;

                if (platformCount < phaseList.Count)
                {
                    for (int i = 0; i < platformArr.Length; i++)
                    {
                        phaseList[i] = false;

                        if (i == platformCount)
                        {
                            phaseList[i] = true;
                        }
                    }

                    platformCount++;

                    if (platformCount == phaseList.Count)
                    {
                        platformCount = 0;
                    }
                }
                else
                {
                    for (int i = 0; i < platformArr.Length; i++)
                    {
                        phaseList[i] = false;
                    }

                    platformCount = 0;
                }
            }
        }
        
        phaseUp = !phaseUp;
        phaseDown = !phaseDown;
    }

    /// <summary>
    /// Selects one platform per call and schedules the next tick 2 s later. Example with three
    /// platforms: successive ticks select 0, 1, 2, 0, and so on.
    /// </summary>
    private void UpdatePhaseList2()
    {
        if (platformCount >= 0)
        {
            timer = 2f;

            for (int i = 0; i < platformArr.Length; i++)
            {
                phaseList[i] = false;

                if (i == platformCount)
                {
                    phaseList[i] = true;
                }
            }
        }

        platformCount++;

        if (platformCount == platformArr.Length)
        {
            platformCount = 0;
        }
    }

    /// <summary>
    /// The selected platform gets its down/left pause cleared, and every other platform gets its
    /// up/right pause cleared.
    /// </summary>
    private void UpdatePlatforms()
    {
        for (int i = 0; i < platformArr.Length; i++)
        {
            if (phaseList[i])
            {
                platformArr[i].downOrLeftLimPause = false;
            }
            else
            {
                platformArr[i].upOrRightLimPause = false;
            }
        }
    }
}
