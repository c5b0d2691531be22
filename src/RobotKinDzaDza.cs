/*
 * Drives a lever and two robot parts back and forth between up and down limit transforms in fixed
 * steps. Direction flips when the lever comes within 0.1 of the current limit. Upward motion uses
 * a Lerp fraction per step, while downward motion uses SmoothDamp for the lever and a smaller Lerp
 * for the parts. A random speedmult chosen in Start scales both directions.
 */
using UnityEngine;

public class RobotKinDzaDza : MonoBehaviour
{
    public float speedmult;
    public float speedUp,speedDown;
    public Transform trLever, trRob_A,trRob_B;
    
    public Transform upLimLever, upLimRob_A, upLimRob_B;
    
    public Transform downLimLever, downLimRob_A, downLimRob_B;

    public bool up;
    public Vector3 vel;
    void Start()
    {
        // The multiplier in [0.911, 1.99] scales every step below, so instances with the same
        // speeds still move at different rates.
        speedmult = Random.Range(0.911f, 1.99f);
    }
    private void FixedUpdate()
    {
        if (up)
        {
            // Lerp with a per-step fraction only approaches the target, so the 0.1 threshold is
            // needed for the flip ever to happen. Lerp clamps the fraction, so one of 1 or more
            // puts the lever on the limit in one step.
            if (Vector2.Distance(trLever.position, upLimLever.position) > 0.1f)
            {
                // With speedUp 5, speedmult 1 and a 0.02 s step, the fraction is 0.7 * 5 * 0.02 =
                // 0.07, so the lever covers 7% of the remaining gap per step.
                trLever.position =
                    Vector3.Lerp(trLever.position, upLimLever.position, 0.7f * speedUp * speedmult * Time.fixedDeltaTime);
                
                trRob_A.position = 
                    Vector3.Lerp(trRob_A.position, upLimRob_A.position, 0.3f * speedUp * speedmult * Time.fixedDeltaTime);
                
                trRob_B.position =
                    Vector3.Lerp(trRob_B.position, upLimRob_B.position, 0.3f * speedUp * speedmult * Time.fixedDeltaTime);
            }
            else
            {
                up = false;
            }
        }
        else
        {
            // Only the lever's distance decides the flip, so the robot parts may turn back short
            // of their limits.
            if (Vector2.Distance(trLever.position, downLimLever.position) > 0.1f)
            {
                // Here speedDown * speedmult * fixedDeltaTime is SmoothDamp's smooth time, so a
                // larger speedDown slows the lever, unlike the upward branch; vel carries
                // SmoothDamp's velocity between steps.
                trLever.position =
                    Vector3.SmoothDamp(trLever.position, downLimLever.position, ref vel , speedDown * speedmult * Time.fixedDeltaTime);
                
                trRob_A.position =
                    Vector3.Lerp(trRob_A.position, downLimRob_A.position, 0.1f * speedDown * speedmult * Time.fixedDeltaTime);
                
                trRob_B.position =
                    Vector3.Lerp(trRob_B.position, downLimRob_B.position, 0.1f * speedDown * speedmult * Time.fixedDeltaTime);
            }
            else
            {
                up = true;
            }
        }
    }
}
