using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed release of a row of presses. Alternating ticks release a group around platformCount, then
/// one press at a time.
/// </summary>
public class PressQueueController : MonoBehaviour
{    
    public MovingPlatform[] platformArr;//Массив управляемых платформ.

    /// <summary>
    /// Reset to 1.5 in Start and OnEnable, so the Inspector value is never used.
    /// </summary>
    public float time = 1.5f;//Время между сигналами.
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public float time_2 = 1f;
    private bool phaseUp = true;

    private List<bool> phaseList;

    private int platformCount;

    private float timer;//Таймер до следующего переключения.

    private bool phaseDown;

    // Start is called before the first frame update
    void Start()
    {
        platformCount = 0;

        time = 1.5f;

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

        time = 1.5f;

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
        if (Hero.instance.isDeath == false && timer > 0f)
        {
            timer -= Time.deltaTime;

            if (timer <= 0f)
            {
                UpdatePhaseList();

                UpdatePlatforms();
            }
        }
    }
    
    /// <summary>
    /// Called on each timer expiry. On the up tick the first press is released alone, for 0.4 s;
    /// any other index releases it together with its neighbours, for 1.25 s.
    /// </summary>
    private void UpdatePhaseList()
    {
        if (phaseUp)
        {
            if (platformCount == 0)
            {
                // Only the last of these assignments takes effect, so the next tick is 0.4 s away.
                timer = 0.2f;
                timer = 0.3f;
                timer = 0.4f;
                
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
                timer = 0.75f;
                timer = 1f;
                timer = 1.25f;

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
            // phaseDown is always the opposite of phaseUp, so this branch runs on every other
            // tick.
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
                    
                    // Advances only on down ticks. Example: 4 presses step through 0, 1, 2, 3, 0,
                    // and each index shows up on one up tick and one down tick.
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
        
        // Both flags flip together, keeping them opposite.
        phaseUp = !phaseUp;
        phaseDown = !phaseDown;
    }

    /// <summary>
    /// Active presses leave their lower pause and the rest leave their upper pause, so inactive
    /// presses go back down.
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
