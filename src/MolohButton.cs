/*
 * A puzzle button. When a hand touches it before MolohMain is solved, it animates and either
 * restores the workers' start state (reset) or toggles the workers flagged in sets. It then plays
 * a clip on the left or right source. While the player stands inside a non-reset button, the
 * workers it would toggle light up.
 */
using UnityEngine;

public class MolohButton : MonoBehaviour
{
	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("hand") && !scrPuzMain.solved)
		{
			sor.Play();
			anim.SetTrigger("go");
			if (reset)
			{
				scrPuzMain.ResetWorkers(min, max);
			}
			else
			{
				scrPuzMain.SETWorkers(sets);
			}
			SoundPlay();
		}
		if (collision.CompareTag("Player") && !reset && !scrPuzMain.solved)
		{
			// sets and animWorkers are matched by index, so animWorkers needs at least sets.Length
			// entries.
			for (int i = 0; i < sets.Length; i++)
			{
				if (sets[i])
				{
					animWorkers[i].SetBool("lights", true);
				}
			}
		}
	}

	public void SoundPlay()
	{
		if (left)
		{
			// Stops the chosen side's source first. Reset buttons then play sndgudok, and others
			// play a random clip from snds.
			sorLeft.Stop();
			if (reset)
			{
				sorLeft.PlayOneShot(sndgudok);
				return;
			}
			sorLeft.PlayOneShot(snds[Random.Range(0, snds.Length)]);
			return;
		}
		else
		{
			sorRight.Stop();
			if (reset)
			{
				sorRight.PlayOneShot(sndgudok);
				return;
			}
			sorRight.PlayOneShot(snds[Random.Range(0, snds.Length)]);
			return;
		}
	}

	public void OnTriggerExit2D(Collider2D collision)
	{
		// Unlike entry, this ignores solved, so the lights still clear after the puzzle is done.
		if (collision.CompareTag("Player") && !reset)
		{
			for (int i = 0; i < sets.Length; i++)
			{
				if (sets[i])
				{
					animWorkers[i].SetBool("lights", false);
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
