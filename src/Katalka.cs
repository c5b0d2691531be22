/*
 * Drives two wheel-joint motors from a lever and turns them off while a steam box hovers nearby.
 * Each physics step, if a lever is set and the first joint's motor is on, both motor speeds follow
 * the lever value. A steam box with a positive fly timer inside a zone around this object switches
 * both motors off. Once that timer runs out, the motors come back on unless pushByHands is set.
 * OnEnable puts the object back where Awake found it.
 */
using UnityEngine;

public class Katalka : MonoBehaviour
{
    public Hero scrHero;

    public WheelJoint2D wj1;
    public WheelJoint2D wj2;
    public float wheelForce;
    public bool right;
    private Vector2 startpos;
    public float motorSpeed;
    public Lever lever;
    public SteamBox steamBox;
    public bool pushByHands;

    public GameObject stickLeft;
    public GameObject stickRight;
    void Awake()
    {
        scrHero = Hero.instance;
        startpos = transform.position;
    }
    void OnEnable()
    {
        transform.position = startpos;
        pushByHands = false;
    }
    void FixedUpdate()
    {
        if (lever && wj1.useMotor)
        {
            KatalkaMoving(lever.leverParameter);
        }
        if (steamBox)
        {
            if (steamBox._timerFly > 0)
            {
                // The zone is measured from this object: the box must be less than 5 units higher
                // (any height below passes) and its x must lie between 7 units left and 17 units
                // right. At x = 10 that means the box's x is between 3 and 27.
                if ((steamBox.transform.position.y - transform.position.y) < 5 && steamBox.transform.position.x > (transform.position.x - 7) && steamBox.transform.position.x < (transform.position.x + 17))
                {
                    DisableUseMotor();
                }
            }
            else
            {
                if (!pushByHands)
                    EnableUseMotor();
            }
        }
    }

    public void KatalkaMoving(float mult)
    {
        JointMotor2D motor = wj1.motor;
        // The sign is flipped, so a lever value of 1 with wheelForce 200 gives a motor speed of
        // -200 on both joints.
        motor.motorSpeed = -wheelForce * mult;
        wj1.motor = motor;

        motor = wj2.motor;
        motor.motorSpeed = -wheelForce * mult;
        wj2.motor = motor;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {

    }
    private void OnTriggerExit2D(Collider2D collision)
    {

    }

    public void EnableUseMotor()//включение функции управления катком через спутник
    {
        wj1.useMotor = true;
        wj2.useMotor = true;
    }
    public void DisableUseMotor()//выключение функции управления катком через спутник (при поднятии спутником)
    {
        wj1.useMotor = false;
        wj2.useMotor = false;
    }
}
