/*
 * Starts the pistons one after another. OnEnable sets every piston's animator speed and sorting
 * order. FixedUpdate then fires each "go" trigger delay seconds apart, in array order, until all
 * have fired. When the player hits this object while col is off, col is turned on and every piston
 * becomes solid again.
 */
using UnityEngine;

public class MolochPorshenMain : MonoBehaviour
{
	public void OnEnable()
	{
		go = true;
		count = 0;
		tmr = delay;
		foreach (MolochPorshen molochPorshen in scrMolPor)
		{
			molochPorshen.anim.SetFloat("speed", _speed);
		}
		for (int i = 0; i < scrMolPor.Length; i++)
		{
			// Index 0 gets 100 and index 1 gets 99, so earlier pistons draw in front.
			scrMolPor[i].order = 100 - i;
		}
	}

	public void FixedUpdate()
	{
		if (go)
		{
			// The first trigger also waits a full delay.
			if (tmr <= 0f)
			{
				scrMolPor[count].anim.SetTrigger("go");
				count++;
				if (count >= scrMolPor.Length)
				{
					go = false;
				}
				tmr = delay;
				return;
			}
			tmr -= Time.fixedDeltaTime;
		}
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.CompareTag("Player") && !col.enabled)
		{
			col.enabled = true;
			foreach (MolochPorshen molochPorshen in scrMolPor)
			{
				molochPorshen.IsNotTrigger();
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.CompareTag("Player") && !col.enabled)
		{
			col.enabled = true;
			foreach (MolochPorshen molochPorshen in scrMolPor)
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
