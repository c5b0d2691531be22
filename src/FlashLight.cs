/*
 * Gives each enabled flashlight a random animation speed from 0.4 to 1.05.
 */
using UnityEngine;

public class FlashLight : MonoBehaviour
{
    public Animator anim;

    private void OnEnable()
    {
        anim.SetFloat("speed", Random.Range(0.4f, 1.05f));
    }
}
