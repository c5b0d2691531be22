/*
 * A motor switched with the hand. If it is off and the hero holds key numKey, the key is taken and
 * the motor starts. If it is running, the hero lacks that key and scrRoll isn't solved, the hero
 * gets the item back and the motor stops. Works flips works and sets the lamp, sounds, animator
 * state and circle collider to match.
 */
using UnityEngine;

public class MotorTubePuzzle : MonoBehaviour
{
	private void OnEnable()
	{
		// Read on enable, so changes to scrInterObj.numKey afterwards are not seen.
		numKey = scrInterObj.numKey;
		works = false;
		candle.enabled = false;
		cloudHint.SetActive(false);
	}

	public void OnTriggerEnter2D(Collider2D co)
	{
		if (co.CompareTag("hand"))
		{
			if (works)
			{
				if (!scrHero.keys[numKey] && !scrRoll.solved)
				{
					scrHero.GetInterObj(numKey, scrInterObj.spRen.sprite, transform.position);
					Works();
				}
			}
			else if (scrHero.keys[numKey])
			{
				scrHero.GetOFFInterObj(numKey);
				Works();
			}
		}
		// The hint shows only while the motor is off and unsolved, and leaving always hides it.
		if (co.CompareTag("Player") && !scrRoll.solved && !works)
		{
			cloudHint.SetActive(true);
		}
	}

	public void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag("Player"))
		{
			cloudHint.SetActive(false);
		}
	}

	public void Works()
	{
		if (works)
		{
			candle.enabled = false;
			sor.Stop();
			sor.PlayOneShot(sndStopMotor);
			lamp.sprite = lampOff;
			HeroSound.instHeroSound.RingMyBell();
			anim.SetInteger("state", 0);
			for (int i = 0; i < tubes.Length; i++)
			{
				// On stopping, the tubes are moved under mainBox.
				tubes[i].transform.SetParent(mainBox.transform);
			}
			circleCol.SetActive(false);
		}
		else
		{
			candle.enabled = true;
			sor.Play();
			sor.PlayOneShot(sndStartMot);
			lamp.sprite = lampOnn;
			arrows.sprite = sprArrow;
			anim.SetInteger("state", state);
			circleCol.SetActive(true);
			// Starting makes this motor's circle the one PuzzleTubeMain uses.
			if (scrPuzTubeMain.circ != circle.transform)
			{
				scrPuzTubeMain.circ = circle.transform;
			}
			cloudHint.SetActive(false);
		}
		works = !works;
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
