/*
 * Turns a set of animators on while an object tagged "Player" or "helic" is inside the trigger and
 * off when it leaves.
 */
using UnityEngine;

public class AnimActivator : MonoBehaviour
{
    public Animator[] anims;
    public Light[] lights;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") || col.CompareTag("helic"))
        {
            foreach (Animator animator in anims)
            {
                animator.enabled = true;
            }
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Player") || col.CompareTag("helic"))
        {
            foreach (Animator animator in anims)
            {
                animator.enabled = false;
            }
            // Lights are only switched off here and are never switched back on by this script.
            foreach (Light light in lights)
            {
                light.enabled = false;
            }
        }
    }
}
