/*
 * Cycles a group of BlinkSteam jets so that one is paused at a time: every _timePause seconds the
 * paused slot moves on, and each frame every other jet is asked to run.
 */
using UnityEngine;

public class BlinkSteamController : MonoBehaviour
{
    public GameObject[] steamsArr;
    private BlinkSteam[] bsArr;
    public float _timePause = 2;
    private float timeToPause = 2;
    private float timer;
    private float steamCount;
    private float numOfPauseSteam;

    private void Awake()
    {
        bsArr = new BlinkSteam[steamsArr.Length];

        for (int i = 0; i < steamsArr.Length; i++)
        {
            bsArr[i] = steamsArr[i].GetComponent<BlinkSteam>();
        }

        steamCount = bsArr.Length;

    }

    private void OnEnable()
    {
        timeToPause = _timePause;
        timer = 0;
        numOfPauseSteam = 0;

        for (int i = 0; i < bsArr.Length; i++)
        {
        }
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        SteamUpdater();
    }

    private void SteamUpdater()
    {
        timer += Time.deltaTime;

        if (timer > timeToPause)
        {
            timer = 0;
            numOfPauseSteam++;

            // The counter runs from 0 up to the array length inclusive, and at the length no index
            // matches; with 3 jets, jet 0, then 1, then 2 is paused, then all run for one
            // interval, then the cycle returns to 0.
            if (numOfPauseSteam > bsArr.Length)
            {
                numOfPauseSteam = 0;
            }
        }

        for (int i = 0; i < bsArr.Length; i++)
        {
            if (i == numOfPauseSteam)
            {
                bsArr[i].StopSteam();
            }
            else
            {
                bsArr[i].StartSteam();
            }
        }
    }
}
