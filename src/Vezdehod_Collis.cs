/*
 * Plays sor when the body hits layer 8, 11 or 14 while moving, with volume rising with speed to
 * full at 18, e.g. speed 9 gives 0.5.
 */
using UnityEngine;

public class Vezdehod_Collis : MonoBehaviour
{
	public Rigidbody2D rb;

	public AudioSource sor;

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.layer == 8 || collision.gameObject.layer == 11 || collision.gameObject.layer == 14)
		{
			float speed = Mathf.Abs(rb.velocity.magnitude);
			if (speed > 0f)
			{
				if (speed > 18f)
				{
					sor.volume = 1f;
				}
				else
				{
					sor.volume = speed / 18f;
				}
				sor.Play();
				Debug.Log(rb.velocity.magnitude.ToString());
			}
		}
	}
}
