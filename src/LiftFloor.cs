/*
 * Each physics step sets a slider joint's motor speed to minus the lever's move times speed, so a
 * released lever stops the platform. OnEnable returns the platform to its Awake position.
 */
using UnityEngine;

public class LiftFloor : MonoBehaviour
{
    public SliderJoint2D sj;
    public Transform plat;
    private Vector2 startpos;
    public Lever lev;
    public float speed;

    void Awake()
    {
        startpos = plat.position;
    }
    private void OnEnable()
    {
        plat.position = startpos;
    }

    void FixedUpdate()
    {
        JointMotor2D motor = sj.motor;
        motor.motorSpeed = -lev.move * speed;
        sj.motor = motor;

    }
}
