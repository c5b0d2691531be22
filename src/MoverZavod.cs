using UnityEngine;

public class MoverZavod : MonoBehaviour
{
	private void OnEnable()
	{
		// Enabling clears all batteries and lights, stops the motor, shows red, and leaves only
		// the left side active.
		this.sprenBats[0].enabled = false;
		this.sprenBats[1].enabled = false;
		this.sprenBats[2].enabled = false;
		this.sprenLights[0].enabled = false;
		this.sprenLights[1].enabled = false;
		this.sprenLights[2].enabled = false;
		this.indikatorGreen.enabled = false;
		this.indikatorRed.enabled = true;
		this.leftcol.enabled = true;
		this.rightcol.enabled = false;
		this.leftLamp.enabled = true;
		this.rightLamp.enabled = false;
		this.anim.SetBool("motoron", false);
		this.sor.Stop();
		this.speed = 0f;
		this.canpush = true;
	}

	public void OnnLeft()
	{
		this.scrPult1.curPosLight = 0;
		this.leftcol.enabled = true;
		this.leftLamp.enabled = true;
		this.canpush = true;
		this.sor.PlayOneShot(this.schelk);
	}

	public void StartMove()
	{
		// Needs at least one battery and no move already in progress; both side controls go dark
		// until OnnLeft or OnnRight re-enables one.
		if (this.speed != 0f && this.canpush)
		{
			this.anim.SetTrigger("go");
			this.OffBoth();
			this.canpush = false;
		}
	}

	public void OffBoth()
	{
		this.leftcol.enabled = false;
		this.rightcol.enabled = false;
		this.leftLamp.enabled = false;
		this.rightLamp.enabled = false;
	}

	public void OnnRight()
	{
		this.scrPult2.curPosLight = 0;
		this.rightcol.enabled = true;
		this.rightLamp.enabled = true;
		this.canpush = true;
		this.sor.PlayOneShot(this.schelk);
	}

	public void PlayStartTires()
	{
		this.sorTires.PlayOneShot(this.sndTiresStart);
	}

	public void StopTires()
	{
		this.sorTires.PlayOneShot(this.sndTiresStop);
	}

	/// <summary>
	/// Speed adds 1 for the first battery and 0.5 for each other; all three give 2 and pitch 2.5,
	/// the first alone gives pitch 1.5.
	/// </summary>
	public void SetBettery()
	{
		this.speed = 0f;
		if (this.sprenBats[0].enabled)
		{
			this.speed += 1f;
		}
		if (this.sprenBats[1].enabled)
		{
			this.speed += 0.5f;
		}
		if (this.sprenBats[2].enabled)
		{
			this.speed += 0.5f;
		}
		if (this.speed > 0f)
		{
			this.sor.Play();
			this.sor.pitch = 0.5f + this.speed;
			this.anim.SetBool("motoron", true);
			this.anim.SetFloat("motorspeed", this.speed);
			this.indikatorGreen.enabled = true;
			this.indikatorRed.enabled = false;
			return;
		}
		this.anim.SetBool("motoron", false);
		this.sor.Stop();
		this.indikatorGreen.enabled = false;
		this.indikatorRed.enabled = true;
	}

	public PultZavodPuzzle scrPult1;

	public PultZavodPuzzle scrPult2;

	public SpriteRenderer[] sprenBats;

	public SpriteRenderer[] sprenLights;

	public BoxCollider2D leftcol;

	public BoxCollider2D rightcol;

	public SpriteRenderer leftLamp;

	public SpriteRenderer  rightLamp;

	public SpriteRenderer  indikatorGreen;

	public SpriteRenderer  indikatorRed;

	public Animator anim;

	public AudioSource sor;

	public AudioSource sorTires;

	public AudioClip schelk;

	public AudioClip sndTiresStart;

	public AudioClip sndTiresStop;

	private float speed;

	private bool canpush;
}
