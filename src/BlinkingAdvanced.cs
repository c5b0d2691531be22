/*
 * Combines the same morg on/off blink cycle with an optional gaze loop: while look is true, every
 * 0.5 to 3.2 seconds both eyes jump to a randomly chosen pair of positions. The two timers run
 * independently, so a blink can happen during a gaze change.
 */
using UnityEngine;

public class BlinkingAdvanced : MonoBehaviour
{
    public GameObject morg;
    public GameObject halfhalf;
    public Transform eyeL;
    public Transform eyeR;
    public float timer;
    public float timer2;
    public float shuttime;
    bool mig;
    public bool look;
    public Vector2[] eyeLpos, eyeRpos;
    bool ml;
    int ranLook;

    void Update()
    {
        if (look)
        {
            if (timer2 <= 0)
            {
                // One index serves both arrays, so eyeRpos needs at least as many entries as
                // eyeLpos; halfhalf is shown only for indices 1 and 2.
                ranLook = Random.Range(0, eyeLpos.Length);
                eyeL.localPosition = eyeLpos[ranLook];
                eyeR.localPosition = eyeRpos[ranLook];
                if (halfhalf != null)
                {
                    if (ranLook == 1 || ranLook == 2)
                        halfhalf.SetActive(true);
                    else
                    halfhalf.SetActive(false);
                }
                timer2 = Random.Range(0.5f, 3.2f);
            }
            else
                timer2 -= Time.deltaTime;
        }

        if (timer <= 0)
        {
            if (mig == false)
            {
                morg.SetActive(true);
                mig = true;
                timer = shuttime;
            }
            else
            {
                morg.SetActive(false);
                mig = false;
                timer = Random.Range(1f, 5.2f);
            }
        }
        else
            timer -= Time.deltaTime;
    }
}
