/*
 * A two-axis hanging lift. One lever drives the horizontal slider joint and another the vertical
 * one, each at its own speed with the sign flipped, while both lever values also feed animator
 * floats. OnEnable returns mech and plat to their Awake positions.
 */
using UnityEngine;

public class LiftHang : MonoBehaviour
{
    public SliderJoint2D slj1;
    public SliderJoint2D slj2;
    public Lever levHor;
    public Lever levVer;
    public float speedHor;
    public float speedVer;
    public Animator anim;
    public Transform mech;
    public Transform plat;
    private Vector2 startposMech;
    private Vector2 startposPlat;
    public Hero scrHero;
    void Awake()
    {
        startposMech = mech.position;
        startposPlat = plat.position;
    }
    private void OnEnable()
    {
        mech.position = startposMech;
        plat.position = startposPlat;
    }

    void FixedUpdate()
    {
        anim.SetFloat("hor", levHor.move);
        anim.SetFloat("ver", levVer.move);

        JointMotor2D motor = slj1.motor;
        // "=-" assigns the negated product: levHor.move 0.5 with speedHor 10 gives -5.
        motor.motorSpeed =- levHor.move * speedHor;
        slj1.motor = motor;

        motor = slj2.motor;
        motor.motorSpeed = -levVer.move * speedVer;
        slj2.motor = motor;
    }
}
