/*
 * Sends speed to the animator's speed float on each enable; SetSpeed can change the value later.
 */
using UnityEngine;

public class RotatorAnim : MonoBehaviour
{
    public float speed;
    public Animator anim;
    void OnEnable()
    {
        SetSpeed(speed);
    }
    public void SetSpeed(float spd)
    {
        anim.SetFloat("speed", spd);
    }
}
