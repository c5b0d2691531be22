/*
 * Tracks a row of SimpleButtonScript buttons and marks the queue complete once every button is
 * pushed, then calls StartAngry on the robot if one is set. On Start and OnEnable it gives each
 * button its position and a reference back to this list, and the buttons can call it to reset the
 * queue or to check later entries.
 */
using UnityEngine;

public class ButtonQueueList : MonoBehaviour
{
    public SimpleButtonScript[] arrButton;
    private int arrLength;
    public int pushedButtonCount;
    private int allPushedButton;

    public bool isQueueCompleted;

    public RobotInWindow scrRob;

    private void Start()
    {
        arrLength = arrButton.Length;

        pushedButtonCount = 0;
        allPushedButton = 0;

        isQueueCompleted = false;

        for (int i = 0; i < arrLength; i++)
        {
            arrButton[i].queueIndex = i;
            arrButton[i].queueList = this;
        }

    }

    private void OnEnable()
    {
        arrLength = arrButton.Length;

        pushedButtonCount = 0;
        allPushedButton = 0;

        isQueueCompleted = false;

        for (int i = 0; i < arrLength; i++)
        {
            arrButton[i].queueIndex = i;
            arrButton[i].queueList = this;
        }
    }

    private void Update()
    {
        if (!isQueueCompleted)
        {
            ButtonArrayUpdate();
        }
        
    }

    private void ButtonArrayUpdate()
    {
        if (arrLength > 0)
        {
            allPushedButton = 0;
            
            foreach (SimpleButtonScript button in arrButton){
                // Counting stops at the first unpushed button, so the total equals the length only
                // when all buttons are pushed.
                if (!button.isPushed)
                {
                    break;
                }
                
                allPushedButton++;
            }

            if (allPushedButton == arrLength)
            {
                isQueueCompleted = true;
                if (scrRob != null)
                {
                    scrRob.StartAngry();
                }
            }
        }
    }

    public void ResetQueueList(int indexMissed)
    {
        // Counts the leading run of buttons whose countPoped is above zero; with countPoped
        // [1,1,0,0] this gives 2, and a call with indexMissed 2 then calls Poped only on button 3.
        pushedButtonCount = 0;

        for (int i = 0; i < arrLength; i++)
        {
            if (arrButton[i].countPoped <= 0)
            {
                break;
            }

            pushedButtonCount++;
        }

        for (int i = 0; i < arrLength; i++)
        {
            if (i != indexMissed)
            {
                if (arrButton[i].countPoped <= 0)
                {
                    arrButton[i].Poped();
                }
            }

            arrButton[i].queueIndex = i;
            arrButton[i].queueList = this;
            // Clears the in-queue mark on every button, the missed one included.
            arrButton[i].isPushedInQueue = false;
        }
    }

    public bool IsNotPushedButton(int indexMissed)
    {
        for (int i = 0; i < arrLength; i++)
        {
            // Returns false as soon as any button after indexMissed has countPoped above zero.
            if (i > indexMissed)
            {
                if (arrButton[i].countPoped > 0)
                {
                    return false;
                }
            }
        }

        return true;
    }
}
