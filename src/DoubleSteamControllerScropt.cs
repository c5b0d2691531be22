/*
 * Cycles through arrSteam so that one DoubleSteamScript is on and the rest are off, switching
 * every time seconds.
 */
using UnityEngine;

public class DoubleSteamControllerScropt : MonoBehaviour
{
    public float time = 1f;
    public float timer;
    int count;
    public DoubleSteamScript[] arrSteam;
    // Start is called before the first frame update
    void Start()
    {
        timer = time;
        count = 0;
    }

    private void OnEnable()
    {
        timer = time;
        count = 0;
    }

    private void Update()
    {
        UpdateBlinkSteam();
    }

    void UpdateBlinkSteam()
    {
        // With time at 0 or below, timer never becomes positive and no switch ever happens.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = time;

                // count is advanced before the first switch, and nothing changes before it.
                // Example: with 3 entries and time 1, entry 1 is on after 1 s, entry 2 after 2 s,
                // entry 0 after 3 s.
                count++;
                if (count >= arrSteam.Length)
                {
                    count = 0;
                }

                OnOffSteams();
            }
        }
    }

    void OnOffSteams()
    {
        for (int i = 0; i < arrSteam.Length; i++)
        {
            if (i == count)
            {  
                arrSteam[i].OnSteams();
            }
            else
            {
                arrSteam[i].OffSteams();
            }
        }
    }
}
