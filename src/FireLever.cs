/*
 * Fires the gun cabin: a hand touching the lever moves it from state 6 to 7 and is ignored in
 * other states.
 */
using UnityEngine;

public class FireLever : MonoBehaviour
{
    public CABIN_GUN scrMainCab;
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand") && scrMainCab.state == 6)
        {
            scrMainCab.SetState(7);
        }
    }
}
