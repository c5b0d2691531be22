using UnityEngine;

/// <summary>
/// Fires trigger_name, then waits a random time in [minFl, maxFl] before firing again; tmr starting
/// at 0 fires on the first frame.
/// </summary>
public class Timer : MonoBehaviour
{
    public Animator anim;
    public float tmr, minFl, maxFl;
    public string trigger_name;
    // Update is called once per frame
    void Update()
    {
        if (tmr <= 0f)
        {
            if (anim != null)
            {
                anim.SetTrigger(trigger_name);
            }
            tmr = Random.Range(minFl, maxFl);
        }
        else
        {
            tmr -= Time.deltaTime;
        }
    }
}
