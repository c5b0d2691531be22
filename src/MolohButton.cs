using System;
using UnityEngine;

public class MolohButton : MonoBehaviour
{
	public void OnTriggerEnter2D(Collider2D collision)
	{
		// A hand press is ignored once the puzzle is solved; a reset button restores starting
		// states, others toggle the workers marked in sets.
		if (collision.CompareTag("hand") && !this.scrPuzMain.solved)
		{
			this.sor.Play();
			this.anim.SetTrigger("go");
			if (this.reset)
			{
				this.scrPuzMain.ResetWorkers(this.min, this.max);
			}
			else
			{
				this.scrPuzMain.SETWorkers(this.sets);
			}
			this.SoundPlay();
		}
		// While the player stands near a non-reset button, the workers it would toggle are
		// highlighted; exit clears them.
		if (collision.CompareTag("Player") && !this.reset && !this.scrPuzMain.solved)
		{
			for (int i = 0; i < this.sets.Length; i++)
			{
				if (this.sets[i])
				{
					this.animWorkers[i].SetBool("lights", true);
				}
			}
		}
	}

	/// <summary>
	/// Stops the side source first so rapid presses do not stack; reset buttons always play the
	/// horn clip.
	/// </summary>
	public void SoundPlay()
	{
		if (this.left)
		{
			this.sorLeft.Stop();
			if (this.reset)
			{
				this.sorLeft.PlayOneShot(this.sndgudok);
				return;
			}
			int num = UnityEngine.Random.Range(0, this.snds.Length);
			this.sorLeft.PlayOneShot(this.snds[num]);
			return;
		}
		else
		{
			this.sorRight.Stop();
			if (this.reset)
			{
				this.sorRight.PlayOneShot(this.sndgudok);
				return;
			}
			int num2 = UnityEngine.Random.Range(0, this.snds.Length);
			this.sorRight.PlayOneShot(this.snds[num2]);
			return;
		}
	}

	public void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.CompareTag("Player") && !this.reset)
		{
			for (int i = 0; i < this.sets.Length; i++)
			{
				if (this.sets[i])
				{
					this.animWorkers[i].SetBool("lights", false);
				}
			}
		}
	}

	public bool reset;

	public bool left;

	public int min;

	public int max;

	public MolohMain scrPuzMain;

	public Animator anim;

	public Animator[] animWorkers;

	public AudioSource sor;

	public AudioSource sorLeft;

	public AudioSource sorRight;

	public AudioClip[] snds;

	public AudioClip sndgudok;

	public bool[] sets;
}
