/*
 * Controls a motor and two sides with colliders and lamps. SetBettery turns the enabled battery
 * sprites into speed and starts or stops the motor and indicators. StartMove fires "go" only when
 * speed is nonzero and canpush is set, then disables both sides. OnnLeft or OnnRight later
 * re-enables one side, allows pushing again and resets that side's panel light position to 0.
 */
using UnityEngine;

public class MoverZavod : MonoBehaviour
{
	private void OnEnable()
	{
		// Enabling clears all batteries and lights, stops the motor, shows red, and leaves only
		// the left side active.
		sprenBats[0].enabled = false;
		sprenBats[1].enabled = false;
		sprenBats[2].enabled = false;
		sprenLights[0].enabled = false;
		sprenLights[1].enabled = false;
		sprenLights[2].enabled = false;
		indikatorGreen.enabled = false;
		indikatorRed.enabled = true;
		leftcol.enabled = true;
		rightcol.enabled = false;
		leftLamp.enabled = true;
		rightLamp.enabled = false;
		anim.SetBool("motoron", false);
		sor.Stop();
		speed = 0f;
		canpush = true;
	}

	public void OnnLeft()
	{
		scrPult1.curPosLight = 0;
		leftcol.enabled = true;
		leftLamp.enabled = true;
		canpush = true;
		sor.PlayOneShot(schelk);
	}

	public void StartMove()
	{
		// With no battery lit, or while a move is in progress, pushing does nothing.
		if (speed != 0f && canpush)
		{
			anim.SetTrigger("go");
			OffBoth();
			// This blocks repeated moves until OnnLeft or OnnRight runs.
			canpush = false;
		}
	}

	public void OffBoth()
	{
		leftcol.enabled = false;
		rightcol.enabled = false;
		leftLamp.enabled = false;
		rightLamp.enabled = false;
	}

	public void OnnRight()
	{
		scrPult2.curPosLight = 0;
		rightcol.enabled = true;
		rightLamp.enabled = true;
		canpush = true;
		sor.PlayOneShot(schelk);
	}

	public void PlayStartTires()
	{
		sorTires.PlayOneShot(sndTiresStart);
	}

	public void StopTires()
	{
		sorTires.PlayOneShot(sndTiresStop);
	}

	public void SetBettery()
	{
		speed = 0f;
		// Battery 0 adds 1 and batteries 1 and 2 add 0.5 each, so speed runs from 0 to 2. For
		// example, batteries 0 and 2 give 1.5, and the pitch becomes 2.0.
		if (sprenBats[0].enabled)
		{
			speed += 1f;
		}
		if (sprenBats[1].enabled)
		{
			speed += 0.5f;
		}
		if (sprenBats[2].enabled)
		{
			speed += 0.5f;
		}
		if (speed > 0f)
		{
			sor.Play();
			sor.pitch = 0.5f + speed;
			anim.SetBool("motoron", true);
			anim.SetFloat("motorspeed", speed);
			indikatorGreen.enabled = true;
			indikatorRed.enabled = false;
			return;
		}
		// With no batteries, the motor stops and the indicator shows red.
		anim.SetBool("motoron", false);
		sor.Stop();
		indikatorGreen.enabled = false;
		indikatorRed.enabled = true;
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
