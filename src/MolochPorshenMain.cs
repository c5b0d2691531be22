using UnityEngine;

public class MolochPorshenMain : MonoBehaviour
{
	/// <summary>
	/// Restarts the sequence on every enable; earlier pistons in the array get higher sorting
	/// order, e.g. index 0 is 100 and index 3 is 97.
	/// </summary>
	public void OnEnable()
	{
		this.go = true;
		this.count = 0;
		this.tmr = this.delay;
		foreach (MolochPorshen molochPorshen in this.scrMolPor)
		{
			molochPorshen.anim.SetFloat("speed", this._speed);
		}
		for (int i = 0; i < this.scrMolPor.Length; i++)
		{
			this.scrMolPor[i].order = 100 - i;
		}
	}

	public void FixedUpdate()
	{
		if (this.go)
		{
			// Fires one piston per delay; after the last index go turns off so count never exceeds
			// the array.
			if (this.tmr <= 0f)
			{
				this.scrMolPor[this.count].anim.SetTrigger("go");
				this.count++;
				if (this.count >= this.scrMolPor.Length)
				{
					this.go = false;
				}
				this.tmr = this.delay;
				return;
			}
			this.tmr -= Time.fixedDeltaTime;
		}
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		// Runs once: col being enabled marks that the player already landed, and all pistons
		// become solid again.
		if (collision.gameObject.CompareTag("Player") && !this.col.enabled)
		{
			this.col.enabled = true;
			foreach (MolochPorshen molochPorshen in this.scrMolPor)
			{
				molochPorshen.IsNotTrigger();
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.CompareTag("Player") && !this.col.enabled)
		{
			this.col.enabled = true;
			foreach (MolochPorshen molochPorshen in this.scrMolPor)
			{
				molochPorshen.IsNotTrigger();
			}
		}
	}

	public MolochPorshen[] scrMolPor;

	public BoxCollider2D col;

	public float _speed;

	public float delay;

	private bool go;

	private int count;

	private float tmr;
}
