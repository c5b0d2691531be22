using System;
using UnityEngine;

public class MusicBand : MonoBehaviour
{
	private void Start()
	{
		this.sor = base.GetComponent<AudioSource>();
	}

	private void Update()
	{
		// Blink and eye glances run only when a blink object is assigned.
		if (this.blink != null)
		{
			if (this.timer <= 0f)
			{
				if (!this.mig)
				{
					this.blink.SetActive(true);
					this.mig = true;
					this.timer = this.shuttime;
				}
				else
				{
					this.blink.SetActive(false);
					this.mig = false;
					// Eyes stay open a random whole 1 to 4 seconds, closed for shuttime.
					this.timer = (float)UnityEngine.Random.Range(1, 5);
				}
			}
			else
			{
				this.timer -= Time.deltaTime;
			}
			if (this.tmrLook <= 0f)
			{
				// posEye2 must be at least as long as posEye1; the same index moves both eyes
				// together.
				int num = UnityEngine.Random.Range(0, this.posEye1.Length);
				this.eye1.localPosition = this.posEye1[num];
				this.eye2.localPosition = this.posEye2[num];
				this.tmrLook = (float)UnityEngine.Random.Range(1, 10);
			}
			else
			{
				this.tmrLook -= Time.deltaTime;
			}
		}
		// Bass players skip the rhythm loop.
		if (!this.bass)
		{
			if (this.tmrRitm <= 0f)
			{
				// Picks a rhythm pattern; min and max must be the same length, each pair bounding
				// the gap before the next note.
				this.stateRitm = UnityEngine.Random.Range(0, this.min.Length);
				this.tmrRitm = UnityEngine.Random.Range(this.minRi, this.maxRi);
			}
			else
			{
				this.tmrRitm -= Time.deltaTime;
			}
			if (this.tmr <= 0f)
			{
				this.sor.Stop();
				this.sor.PlayOneShot(this.snd[UnityEngine.Random.Range(0, this.snd.Length)]);
				this.tmr = UnityEngine.Random.Range(this.min[this.stateRitm], this.max[this.stateRitm]);
				this.ChangeArms();
				return;
			}
			this.tmr -= Time.deltaTime;
		}
	}

	public void ChangeArms()
	{
		// sp2 must not be empty when sp1 has sprites.
		if (this.sp1.Length != 0)
		{
			this.spren1.sprite = this.sp1[UnityEngine.Random.Range(0, this.sp1.Length)];
			this.spren2.sprite = this.sp2[UnityEngine.Random.Range(0, this.sp2.Length)];
		}
		if (this.robo_piano && this.anim != null)
		{
			this.anim.SetInteger("state_pianoarms", UnityEngine.Random.Range(0, 8));
		}
		this.ChangePos();
	}

	public void ChangePos()
	{
		// Body pose changes on roughly one note in three.
		if (UnityEngine.Random.Range(0, 3) == 0 && this.anim != null)
		{
			this.anim.SetInteger("state", UnityEngine.Random.Range(0, 4));
		}
	}

	public Animator anim;

	public AudioSource sor;

	public AudioClip[] snd;

	public float tmr;

	public float tmrRitm;

	public float minRi;

	public float maxRi;

	public float[] min;

	public float[] max;

	public int stateRitm;

	public bool bass;

	public int stateBassHigh;

	public float tmrBass;

	public bool robo_piano;

	public SpriteRenderer spren1;

	public SpriteRenderer spren2;

	public Sprite[] sp1;

	public Sprite[] sp2;

	public float timer;

	public float shuttime;

	private bool mig;

	public GameObject blink;

	public Transform eye1;

	public Transform eye2;

	public Vector2[] posEye1;

	public Vector2[] posEye2;

	public float tmrLook;
}
