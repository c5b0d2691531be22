/*
 * Advances the ending sequence by one state whenever a "hand" collider touches it.
 */
using UnityEngine;


public class PuzAddsTrigger : MonoBehaviour
{
    public PuzAddsMain scrPuz;

    public void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("hand"))
        {
            scrPuz.TriggerGo();
        }
    }
}
