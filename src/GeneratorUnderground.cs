/*
 * Runs a generator whose state counter rises from 0 to 7 on "hand" touches. States 1–6 each place
 * one pred sprite, first on spren1 and then on spren2, consuming one hero key from indices 5 to
 * 10. State 7 starts the generator animation, the drill, their sounds and a camera shake. A
 * "herotrig" collider shows the hint cloud while fewer than six preds are placed.
 */
using UnityEngine;

public class GeneratorUnderground : MonoBehaviour
{
	public Animator animgen;
	public Animator animDrill;
	public AudioSource sorGen;
	public AudioSource sorDrill;
	public AudioClip sndPredShelk;
	public SpriteRenderer spren1;
	public SpriteRenderer spren2;
	public SpriteRenderer sprenLightPred1;
	public SpriteRenderer sprenLightPred2;
	public Sprite spred_1;
	public Sprite spred_2;
	public Sprite spred_3;
	public GameObject cloudPreds;
	public Hero scrHero;
	public int state;

	private void OnEnable()
	{
		// Returns to the empty look; state 0 clears both sprites and lights.
		animgen.enabled = false;
		sorGen.Stop();
		state = 0;
		SetState();
	}

	public void SetState()
	{
		switch (state)
		{
			case 0:
				spren1.sprite = null;
				spren2.sprite = null;
				sprenLightPred1.enabled = false;
				sprenLightPred2.enabled = false;

				break;
			case 1:
				// States 1–3 step spren1 through spred_1 to spred_3. States 4–6 do the same on
				// spren2, so at state 4 spren1 keeps spred_3 and spren2 shows spred_1.
				spren1.sprite = spred_1;
				sorGen.PlayOneShot(sndPredShelk);
				break;
			case 2:
				spren1.sprite = spred_2;
				sorGen.PlayOneShot(sndPredShelk);
				break;
			case 3:
				spren1.sprite = spred_3;
				sorGen.PlayOneShot(sndPredShelk);
				break;
			case 4:
				spren2.sprite = spred_1;
				sorGen.PlayOneShot(sndPredShelk);
				break;
			case 5:
				spren2.sprite = spred_2;
				sorGen.PlayOneShot(sndPredShelk);
				break;
			case 6:
				spren2.sprite = spred_3;
				sorGen.PlayOneShot(sndPredShelk);
				cloudPreds.SetActive(false);
				break;
			case 7:
				animgen.enabled = true;
				sorGen.Play();
				animDrill.SetTrigger("go");
				sorDrill.Play();
				sprenLightPred2.enabled = true;
				CameraShake.Shake(1, 0.5f, CameraShake.ShakeMode.XY);
				break;
		}
	}

	public void SetIntObj()
	{
		// Takes the lowest-numbered key from 5 to 10 that the hero holds, one per call. If none is
		// held, state does not change.
		if (scrHero.keys[5])
		{
			scrHero.GetOFFInterObj(5);
			state++;
			SetState();
			return;
		}
		if (scrHero.keys[6])
		{
			scrHero.GetOFFInterObj(6);
			state++;
			SetState();
			return;
		}
		if (scrHero.keys[7])
		{
			scrHero.GetOFFInterObj(7);
			state++;
			SetState();
			return;
		}
		if (scrHero.keys[8])
		{
			scrHero.GetOFFInterObj(8);
			state++;
			SetState();
			return;
		}
		if (scrHero.keys[9])
		{
			scrHero.GetOFFInterObj(9);
			state++;
			SetState();
			return;
		}
		if (scrHero.keys[10])
		{
			scrHero.GetOFFInterObj(10);
			state++;
			SetState();
			return;
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("hand"))
		{
			// At state 6 all fuses are in, so a touch starts the drill instead of asking for
			// another fuse; touches after that show nothing: SetIntObj only takes a fuse the
			// hero may still hold, and SetState has no case above 7.
			if (state == 6)
			{
				state++;
				SetState();
			}
			else
			{
				SetIntObj();
			}
		}
		if (collision.CompareTag("herotrig") && state<6)
		{
			cloudPreds.SetActive(true);
		}
	}
	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.CompareTag("herotrig") && cloudPreds.activeInHierarchy)
		{
			cloudPreds.SetActive(false);
		}
	}
}
