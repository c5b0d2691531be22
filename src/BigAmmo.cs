/*
 * Each enable puts brake at down, turns both wheel motors on and stops the body; the motors switch
 * off while inside a "pull" trigger and back on after leaving it.
 */
using UnityEngine;

public class BigAmmo : MonoBehaviour
{
	public Transform up;
	public Transform down;
	public Transform brake;
	public WheelJoint2D wj1;
	public WheelJoint2D wj2;
	public Rigidbody2D rb;

	public void OnEnable ()
	{
		brake.position = down.position;
		wj1.useMotor = true;
		wj2.useMotor = true;
		rb.velocity = Vector2.zero;
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("pull"))
		{
			wj1.useMotor = false;
			wj2.useMotor = false;
		}
	}
	void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.CompareTag("pull"))
		{
			wj1.useMotor = true;
			wj2.useMotor = true;
		}
	}
}
