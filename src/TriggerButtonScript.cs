/*
 * A trigger-pad button whose isPushed flag other scripts read. Bodies tagged Player or pull, or
 * only tractor when isTractorTrigger is set, call Pushed on entering. Staying refreshes countPoped
 * to 3 each physics step, and FixedUpdate counts it down and calls Poped at zero, so the button
 * releases about three fixed steps after the body leaves. Pushed has three modes: queued, where
 * presses must follow queueIndex order; powered, where presses count only while isPowered; and
 * plain.
 */
using UnityEngine;


public class TriggerButtonScript : MonoBehaviour
{
    public bool isQueueList = false;
    [HideInInspector]
    public bool isPowered = false;
    public bool isWorkingByPower = false;
    public bool isTimingForPower = false;
    public float timeForPower = 0f;
    float timerTimeForPower = 0f;
    public bool isPushed = false;
    public bool isPushedInQueue = false;
    [HideInInspector]
    public ButtonQueueList queueList;
    [HideInInspector]
    public int queueIndex = 0;
    [HideInInspector]
    public int countPoped = 0;
    public bool isTractorTrigger = false;

    private void Awake()
    {
        isPushed = false;
        isPushedInQueue = false;
        countPoped = 0;
    }

    void OnEnable()
    {
        isPushed = false;
        isPushedInQueue = false;
        isPowered = false;
        countPoped = 0;
        timerTimeForPower = 0f;
        // Only timing buttons start powered; other buttons stay unpowered until isPowered is set
        // from outside.
        if (isTimingForPower == true)
        {
            isPowered = true;
        }
    }

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (isQueueList == false)
        {
            if (countPoped > 0)
            {
                countPoped--;
                if (countPoped == 0)
                {
                    Poped();
                }
            }
        }
        else
        {
            if (countPoped > 0)
            {
                countPoped--;
                // A correctly ordered queue button keeps isPushed after the body leaves, because
                // Poped is skipped while isPushedInQueue is true; it releases only when something
                // calls the public Poped.
                if (countPoped == 0 && isPushedInQueue == false)
                {
                    Poped();
                }
            }
        }
        if (timerTimeForPower > 0f)
        {
            timerTimeForPower -= Time.fixedDeltaTime;
            if(timerTimeForPower <= 0)
            {
                timerTimeForPower = 0f;
                OffPowerTimingButton();
            }
        }
    }    
    public void Poped()
    {
        if (isTimingForPower == false)
        {
            isPushed = false;
        }
        else
        {
            // A timing button stays pushed while its power timer still runs, even after the body
            // has left.
            if (timerTimeForPower <= 0)
            {
                isPushed = false;
            }
            else
            {
                isPushed = true;
            }
        }
        countPoped = 0;
        isPushedInQueue = false;
    }

    void Pushed()
    {
        if (isQueueList == true)
        {
            if (isPushed == false)
            {
                isPushed = true;
                countPoped = 3;
                // Only the button whose index equals the number already pressed advances the
                // sequence; a press out of order hands its index to ResetQueueList.
                if (queueIndex == queueList.pushedButtonCount)
                {
                    if (queueList.IsNotPushedButton(queueIndex))
                    {
                        queueList.pushedButtonCount++;
                        isPushedInQueue = true;
                    }
                }
                else
                {
                    queueList.ResetQueueList(queueIndex);
                }
            }
        }
        else if (isWorkingByPower == true)
        {
            if (isPowered == true)
            {
                isPushed = true;
                countPoped = 3;
                if (isTimingForPower)
                {
                    // Example: timeForPower = 2 with a 0.02-second fixed step expires after 100
                    // steps; OffPowerTimingButton then clears isPushed and re-arms countPoped, so
                    // Poped runs three steps later.
                    timerTimeForPower = timeForPower;
                }
            }
            else
            {
                // Unpowered presses keep the countdown alive but do not set isPushed.
                countPoped = 3;
            }
        }
        else
        {
            isPushed = true;
            countPoped = 3;
        }
    }
    void OffPowerTimingButton()
    {
        isPushed = false;
        countPoped = 3;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isTractorTrigger == false)
        {
            if (collision.tag == "Player" || collision.tag == "pull")
            {
                Pushed();
            }
        }
        else
        {
            if (collision.tag == "tractor")
            {
                Pushed();
            }
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (isTractorTrigger == false)
        {
            if (collision.tag == "Player" || collision.tag == "pull")
            {
                countPoped = 3;
            }
        }
        else
        {
            if (collision.tag == "tractor")
            {
                countPoped = 3;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
           
        }
    }
}
