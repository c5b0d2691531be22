using System;
using UnityEngine;

public class MolochLightning : MonoBehaviour
{
	/// <summary>
	/// Every enable starts dark and silent until TurnOn is called.
	/// </summary>
	private void OnEnable()
	{
		this.on = false;
		foreach (SpriteRenderer spriteRenderer in this.spRen)
		{
			spriteRenderer.sprite = null;
		}
		foreach (AudioSource audioSource in this.sor)
		{
			audioSource.Stop();
		}
	}

	public void TurnOn()
	{
		this.on = true;
		foreach (AudioSource audioSource in this.sor)
		{
			audioSource.Play();
		}
	}

	private void FixedUpdate()
	{
		if (this.on)
		{
			this.evrfrm++;
			// Equality test, so everyframe must be at least 1; at 0 the counter passes it and
			// never swaps sprites.
			if (this.evrfrm == this.everyframe)
			{
				foreach (SpriteRenderer spriteRenderer in this.spRen)
				{
					// All renderers get independently chosen sprites from the same pool, giving a
					// flicker.
					spriteRenderer.sprite = this.sp[UnityEngine.Random.Range(0, this.sp.Length)];
				}
				this.evrfrm = 0;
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
