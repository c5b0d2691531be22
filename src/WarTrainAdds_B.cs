/*
 * A hand touching this trigger reports num to scrWarTrain.SetButtons. Normally it fires once per
 * enable and may animate, play sounds and swap two objects; with perfokarta set it needs
 * scrHero.keys[0], calls GetOFFInterObj(0) and can repeat.
 */
using UnityEngine;

public class WarTrainAdds_B : MonoBehaviour
{
	public WarTrainMain scrWarTrain;

	public int num;

	public bool done;

	public GameObject goToAct;

	public GameObject goToDeact;

	public AudioSource sor;

	public AudioClip snd;

	public Animator anim;

	public bool perfokarta;

	public Hero scrHero;

	private void OnEnable()
	{
		done = false;
	}

	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (!perfokarta)
		{
			if (!done && collision.CompareTag("hand"))
			{
				scrWarTrain.SetButtons(num);
				if (anim != null)
				{
					anim.SetTrigger("go");
				}
				if (sor != null)
				{
					sor.Play();
				}
				// The clip plays through sor, so setting snd needs sor set too.
				if (snd != null)
				{
					sor.PlayOneShot(snd);
				}
				if (goToAct != null)
				{
					goToAct.SetActive(true);
				}
				if (goToDeact != null)
				{
					goToDeact.SetActive(false);
				}
				done = true;
			}
		}
		else if (scrHero.keys[0] && collision.CompareTag("hand"))
		{
			scrHero.GetOFFInterObj(0);
			scrWarTrain.SetButtons(num);
			if (snd != null)
			{
				sor.PlayOneShot(snd);
			}
		}
	}
}
