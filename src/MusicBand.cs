/*
 * Animates one band member each frame. If blink is set, it toggles the blink object and moves both
 * eyes to a random matching pair of positions every 1 to 9 seconds. Unless bass is set, it picks a
 * rhythm index every minRi to maxRi seconds. It then plays a random clip after each interval drawn
 * from that rhythm's min and max, changing the arm sprites and sometimes the pose.
 */
using UnityEngine;

public class MusicBand : MonoBehaviour
{
	private void Start()
	{
		sor = GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (blink != null)
		{
			if (timer <= 0f)
			{
				if (!mig)
				{
					blink.SetActive(true);
					mig = true;
					timer = shuttime;
				}
				else
				{
					blink.SetActive(false);
					mig = false;
					// The integer overload gives 1 to 4 seconds, while the blink stays on for
					// shuttime.
					timer = Random.Range(1, 5);
				}
			}
			else
			{
				timer -= Time.deltaTime;
			}
			if (tmrLook <= 0f)
			{
				// posEye2 is indexed like posEye1, so it needs at least as many entries.
				int look = Random.Range(0, posEye1.Length);
				eye1.localPosition = posEye1[look];
				eye2.localPosition = posEye2[look];
				tmrLook = Random.Range(1, 10);
			}
			else
			{
				tmrLook -= Time.deltaTime;
			}
		}
		if (!bass)
		{
			if (tmrRitm <= 0f)
			{
				// min and max share this index, so max needs at least min.Length entries.
				stateRitm = Random.Range(0, min.Length);
				tmrRitm = Random.Range(minRi, maxRi);
			}
			else
			{
				tmrRitm -= Time.deltaTime;
			}
			if (tmr <= 0f)
			{
				sor.Stop();
				sor.PlayOneShot(snd[Random.Range(0, snd.Length)]);
				tmr = Random.Range(min[stateRitm], max[stateRitm]);
				ChangeArms();
				return;
			}
			tmr -= Time.deltaTime;
		}
	}

	public void ChangeArms()
	{
		// Only sp1 is checked, so sp2 must not be empty whenever sp1 has sprites.
		if (sp1.Length != 0)
		{
			spren1.sprite = sp1[Random.Range(0, sp1.Length)];
			spren2.sprite = sp2[Random.Range(0, sp2.Length)];
		}
		if (robo_piano && anim != null)
		{
			anim.SetInteger("state_pianoarms", Random.Range(0, 8));
		}
		ChangePos();
	}

	public void ChangePos()
	{
		// One chance in three of switching to pose 0 to 3.
		if (Random.Range(0, 3) == 0 && anim != null)
		{
			anim.SetInteger("state", Random.Range(0, 4));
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
