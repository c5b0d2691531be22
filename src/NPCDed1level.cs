using System;
using UnityEngine;

public class NPCDed1level : MonoBehaviour
{
	private void FixedUpdate()
	{
		// Same blink cycle as the musicians, counted in physics time.
		if (this.timer <= 0f)
		{
			if (!this.mig)
			{
				this.morg.SetActive(true);
				this.mig = true;
				this.timer = this.shuttime;
			}
			else
			{
				this.morg.SetActive(false);
				this.mig = false;
				this.timer = (float)UnityEngine.Random.Range(1, 5);
			}
		}
		else
		{
			this.timer -= Time.fixedDeltaTime;
		}
		if (this.timerwalk <= 0f)
		{
			// Alternates walking and standing every 3.1 to 8.1 seconds.
			this.go = !this.go;
			this.timerwalk = UnityEngine.Random.Range(3.1f, 8.1f);
		}
		else
		{
			this.timerwalk -= Time.fixedDeltaTime;
		}
		if (this.go)
		{
			if (this.isFacingRight)
			{
				this.rb.velocity = new Vector2(this.speed, this.rb.velocity.y);
				// Turns around at the patrol ends; trStart must lie left of trEnd.
				if (base.transform.position.x >= this.trEnd.position.x)
				{
					this.Flip();
				}
			}
			else
			{
				this.rb.velocity = new Vector2(-this.speed, this.rb.velocity.y);
				if (base.transform.position.x <= this.trStart.position.x)
				{
					this.Flip();
				}
			}
		}
		else
		{
			// Standing also zeroes vertical velocity.
			this.rb.velocity = Vector2.zero;
		}
		this.anim.SetFloat("speed", Mathf.Abs(this.rb.velocity.x));
	}

	/// <summary>
	/// Mirrors the sprite by negating scale x.
	/// </summary>
	private void Flip()
	{
		this.isFacingRight = !this.isFacingRight;
		Vector3 localScale = base.transform.localScale;
		localScale.x *= -1f;
		base.transform.localScale = localScale;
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
