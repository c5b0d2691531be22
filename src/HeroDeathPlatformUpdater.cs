using UnityEngine;
using UnityEngine.SceneManagement;

public class HeroDeathPlatformUpdater : MonoBehaviour
{
    public float downSpeed = 4;

    public MovingPlatform[] mPlatArr;

    bool isDeadAndStopMove = false;

    // Start is called before the first frame update
    void Start()
    {
        isDeadAndStopMove = false;

        foreach (MovingPlatform tmpPlat in mPlatArr)
        {
            tmpPlat.enableMoving = true;
            tmpPlat.speedToDown = downSpeed;
        }
    }

    /// <summary>
    /// Repeats the reset from Start so that a re-enabled updater starts the platforms at full
    /// speed.
    /// </summary>
    void OnEnable()
    {
        isDeadAndStopMove = false;

        foreach (MovingPlatform tmpPlat in mPlatArr)
        {
            tmpPlat.enableMoving = true;
            tmpPlat.speedToDown = downSpeed;
        }
    }

    /// <summary>
    /// While the hero is dead, every platform loses 0.25 of speedToDown per physics step. The first
    /// to reach 0 stops all platforms and ends the step. With downSpeed 4 that takes 16 steps. A
    /// revive, also one before the stop, gives the platforms downSpeed back.
    /// </summary>
    void FixedUpdate()
    {
        if(Hero.instance.isDeath && !isDeadAndStopMove)
        {
            foreach (MovingPlatform tmpPlat in mPlatArr)
            {
                tmpPlat.speedToDown -= 0.25f;
                if (tmpPlat.speedToDown <= 0)
                {
                    tmpPlat.speedToDown = 0;
                    tmpPlat.enableMoving = false;
                    isDeadAndStopMove = true;
                    foreach (MovingPlatform tmpMPlat in mPlatArr)
                    {
                        tmpMPlat.enableMoving = false;
                    }
                    return;
                }
            }
        }
        else if(!Hero.instance.isDeath && (isDeadAndStopMove || mPlatArr.Length > 0 && mPlatArr[0].speedToDown < downSpeed))
        {
            isDeadAndStopMove = false;

            foreach (MovingPlatform tmpPlat in mPlatArr)
            {
                tmpPlat.enableMoving = true;
                tmpPlat.speedToDown = downSpeed;
            }
        }
    }
}
