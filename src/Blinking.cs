/*
 * Shows morg for shuttime seconds, then hides it for a random 1 to 5.2 seconds, and repeats; when
 * haveHalfBlink is set, halfblink is shown only while morg is hidden.
 */
using UnityEngine;

public class Blinking : MonoBehaviour
{
    public bool haveHalfBlink;
    public GameObject morg;
    public GameObject halfblink;
    public float timer;
    public float shuttime;
    bool mig;

    void Update()
    {
        if (timer <= 0)
        {
            if (mig == false)
            {
                morg.SetActive(true);
                mig = true;
                if (haveHalfBlink)
                    halfblink.SetActive(false);
                timer = shuttime;
            }
            else
            {
                morg.SetActive(false);
                mig = false;
                if (haveHalfBlink)
                    halfblink.SetActive(true);
                // Float Random.Range includes both ends, so the pause is anywhere from 1 to 5.2 s.
                timer = Random.Range(1f, 5.2f);
            }
        }
        else
            timer -= Time.deltaTime;
    }
}
