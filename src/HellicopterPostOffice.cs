/*
 * The first time a Player-tagged collider enters, the two rotors speed up from 2 to 5 and the
 * animator's go flag is set; OnEnable restores the idle state and rearms the trigger.
 */
using UnityEngine;

public class HellicopterPostOffice : MonoBehaviour
{

	public RotatorAnim rotan1;

	public RotatorAnim rotan2;

	public Animator anim;

	private bool trigered;

	private void OnEnable()
	{
		trigered = false;
		rotan1.SetSpeed(2f);
		rotan2.SetSpeed(2f);
		anim.SetBool("go", false);
	}

	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Player") && !trigered)
		{
			FlyAway();
			trigered = true;
		}
	}

	public void FlyAway()
	{
		rotan1.SetSpeed(5f);
		rotan2.SetSpeed(5f);
		anim.SetBool("go", true);
	}
}
