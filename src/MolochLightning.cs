/*
 * Blanks every sprite and stops the sounds on enable. TurnOn starts the sounds, and from then
 * FixedUpdate gives each renderer a random sprite every everyframe physics steps.
 */
using UnityEngine;

public class MolochLightning : MonoBehaviour
{
	private void OnEnable()
	{
		on = false;
		foreach (SpriteRenderer spriteRenderer in spRen)
		{
			spriteRenderer.sprite = null;
		}
		foreach (AudioSource audioSource in sor)
		{
			audioSource.Stop();
		}
	}

	public void TurnOn()
	{
		on = true;
		foreach (AudioSource audioSource in sor)
		{
			audioSource.Play();
		}
	}

	private void FixedUpdate()
	{
		if (on)
		{
			evrfrm++;
			// The check uses ==, so everyframe must be at least 1 for the sprites to change.
			if (evrfrm == everyframe)
			{
				foreach (SpriteRenderer spriteRenderer in spRen)
				{
					spriteRenderer.sprite = sp[Random.Range(0, sp.Length)];
				}
				evrfrm = 0;
			}
		}
	}

	public bool on;

	public SpriteRenderer[] spRen;

	public Sprite[] sp;

	public AudioSource[] sor;

	public int everyframe;

	private int evrfrm;
}
