/*
 * Each frame, copies a power source into button.isPowered: puzzle.solved and
 * queque.isQueueCompleted, when set, turn the power on or off, but only while
 * button.isWorkingByPower is true.
 */
using UnityEngine;


public class ElevatorButtonPowerScript : MonoBehaviour
{
    public  PuzAMain puzzle;
    public SimpleButtonScript button;
    public ButtonQueueList queque;
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's bool test on an Object is false for null or destroyed references, so an unset
        // source is skipped.
        if (puzzle)
        {
            if (puzzle.solved)
            {
                if (button.isWorkingByPower)
                {
                    button.isPowered = true;
                }
            }
            else
            {
                if (button.isWorkingByPower)
                {
                    button.isPowered = false;
                }
            }
        }

        // When both sources are assigned, this check runs last and decides isPowered for the
        // frame.
        if (queque)
        {
            if (queque.isQueueCompleted)
            {
                if (button.isWorkingByPower)
                {
                    button.isPowered = true;
                }
            }
            else
            {
                if (button.isWorkingByPower)
                {
                    button.isPowered = false;
                }
            }
        }
    }
}
