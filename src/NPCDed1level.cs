/*
 * Walks an NPC back and forth between trStart and trEnd, turning at each end. It alternates
 * walking and standing every 3.1 to 8.1 seconds. Separately, it shows morg for shuttime, then
 * hides it for 1 to 4 seconds.
 */
using UnityEngine;

public class NPCDed1level : MonoBehaviour
{
	private void FixedUpdate()
	{
		if (timer <= 0f)
		{
			if (!mig)
			{
				morg.SetActive(true);
				mig = true;
				timer = shuttime;
			}
			else
			{
				morg.SetActive(false);
				mig = false;
				timer = Random.Range(1, 5);
			}
		}
		else
		{
			timer -= Time.fixedDeltaTime;
		}
		if (timerwalk <= 0f)
		{
			go = !go;
			timerwalk = Random.Range(3.1f, 8.1f);
		}
		else
		{
			timerwalk -= Time.fixedDeltaTime;
		}
		if (go)
		{
			if (isFacingRight)
			{
				rb.velocity = new Vector2(speed, rb.velocity.y);
				// The end is checked after the velocity is set, so the NPC turns on the step after
				// reaching the end.
				if (transform.position.x >= trEnd.position.x)
				{
					Flip();
				}
			}
			else
			{
				rb.velocity = new Vector2(-speed, rb.velocity.y);
				if (transform.position.x <= trStart.position.x)
				{
					Flip();
				}
			}
		}
		else
		{
			// Standing also cancels vertical velocity.
			rb.velocity = Vector2.zero;
		}
		anim.SetFloat("speed", Mathf.Abs(rb.velocity.x));
	}

	private void Flip()
	{
		isFacingRight = !isFacingRight;
		Vector3 localScale = transform.localScale;
		// Turns the sprite by negating the x scale.
		localScale.x *= -1f;
		transform.localScale = localScale;
	}

	public Animator anim;

	public Rigidbody2D rb;

	public GameObject morg;

	public float timer;

	public float shuttime;

	public float timerwalk;

	public bool mig;

	public bool isFacingRight;

	public Transform trStart;

	public Transform trEnd;

	public float speed;

	private bool go;
}
