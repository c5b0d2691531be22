using UnityEngine;

public class MotorTubePuzzle : MonoBehaviour
{
	/// <summary>
	/// numKey must be read from the inventory object before any hand touch indexes keys.
	/// </summary>
	private void OnEnable()
	{
		this.numKey = this.scrInterObj.numKey;
		this.works = false;
		this.candle.enabled = false;
		this.cloudHint.SetActive(false);
	}

	public void OnTriggerEnter2D(Collider2D co)
	{
		if (co.CompareTag("hand"))
		{
			if (this.works)
			{
				// A running motor can be taken back only while the roll mechanism is unsolved and
				// the hero does not already hold its key.
				if (!this.scrHero.keys[this.numKey] && !this.scrRoll.solved)
				{
					this.scrHero.GetInterObj(this.numKey, this.scrInterObj.spRen.sprite, base.transform.position);
					this.Works();
				}
			}
			else if (this.scrHero.keys[this.numKey])
			{
				this.scrHero.GetOFFInterObj(this.numKey);
				this.Works();
			}
		}
		if (co.CompareTag("Player") && !this.scrRoll.solved && !this.works)
		{
			this.cloudHint.SetActive(true);
		}
	}

	public void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag("Player"))
		{
			this.cloudHint.SetActive(false);
		}
	}

	public void Works()
	{
		if (this.works)
		{
			this.candle.enabled = false;
			this.sor.Stop();
			this.sor.PlayOneShot(this.sndStopMotor);
			this.lamp.sprite = this.lampOff;
			HeroSound.instHeroSound.RingMyBell();
			this.anim.SetInteger("state", 0);
			// Stopping hands the tubes back to mainBox.
			for (int i = 0; i < this.tubes.Length; i++)
			{
				this.tubes[i].transform.SetParent(this.mainBox.transform);
			}
			this.circleCol.SetActive(false);
		}
		else
		{
			this.candle.enabled = true;
			this.sor.Play();
			this.sor.PlayOneShot(this.sndStartMot);
			this.lamp.sprite = this.lampOnn;
			this.arrows.sprite = this.sprArrow;
			this.anim.SetInteger("state", this.state);
			this.circleCol.SetActive(true);
			// Registers this motor's circle as the one the tube puzzle rotates around.
			if (this.scrPuzTubeMain.circ != this.circle.transform)
			{
				this.scrPuzTubeMain.circ = this.circle.transform;
			}
			this.cloudHint.SetActive(false);
		}
		// Toggled last, since both branches test the old value.
		this.works = !this.works;
	}

	public Animator anim;

	public SpriteRenderer lamp;

	public SpriteRenderer candle;

	public SpriteRenderer arrows;

	public Sprite lampOff;

	public Sprite lampOnn;

	public Sprite sprArrow;

	public int state;

	public RollTybeMechanism scrRoll;

	public Hero scrHero;

	public InterObj scrInterObj;

	public bool works;

	public AudioSource sor;

	public AudioClip sndStartMot;

	public AudioClip sndStopMotor;

	private int numKey;

	public Transform[] tubes;

	public GameObject mainBox;

	public GameObject circleCol;

	public GameObject circle;

	public GameObject cloudHint;

	public PuzzleTubeMain scrPuzTubeMain;
}
