/*
 * Walks between its starting position and _endpos, flipping its x scale at each end. Separately it
 * blinks morg, showing it for shuttime seconds and then hiding it for a random 0.2–7.6 seconds.
 * PSPlay and the sound methods are public so other code can trigger the effects.
 */
using UnityEngine;

public class BabkaCleaner : MonoBehaviour
{
	public Transform _endpos;
	public Transform psPos;
	public Vector3 startpos;
	public Vector3 endpos;
	public Vector3 curtarget;
	bool gotoright;
	bool faceright;
	public float speed;
	public ParticleSystem ps;
	public ParticleSystem ps2;
	public AudioSource sor;
	public AudioClip sndPshh;
	public AudioClip sndStep;
	public GameObject morg;
	public GameObject half;
	public GameObject half2;
	public bool blink;
	public float tmrMorg;
	public float shuttime;

	/// <summary>
	/// Both ends are captured once, so moving _endpos after Awake has no effect.
	/// </summary>
	void Awake ()
	{
		startpos = transform.position;
		endpos = _endpos.transform.position;
	}

	public void PSPlay ()
	{
		ps.transform.position = psPos.position;
		ps.Play();
		ps2.Play();
	}
	public void SNDShvabraPlay ()
	{
		sor.PlayOneShot(sndPshh);
	}
	public void SNDStep ()
	{
		sor.PlayOneShot(sndStep);
	}

	void OnEnable ()
	{
		transform.position = startpos;
		// Facing flips once per ChangeDir, so it is mirrored exactly when gotoright is true;
		// flipping here restores the starting facing before heading to endpos.
		if (gotoright)
		{Flip();}
		curtarget = endpos;
		gotoright = false;
	}

	void FixedUpdate ()
	{
		if (!blink)
		{
			if (tmrMorg <= 0)
			{
				tmrMorg = shuttime;
				morg.SetActive(true);
				blink = true;
			}
			else
			{
				tmrMorg -= Time.fixedDeltaTime;
			}
		}
		else
		{
			if (tmrMorg <= 0)
			{
				tmrMorg = Random.Range(0.2f, 7.6f);
				morg.SetActive(false);
				blink = false;
			}
			else
			{
				tmrMorg -= Time.fixedDeltaTime;
			}
		}

		// Within 0.01 of the target it turns around instead of stepping that frame.
		if (Vector3.Distance(transform.position, curtarget) < 0.01f)
		{
			ChangeDir();
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, curtarget, speed * Time.fixedDeltaTime);
		}
	}

	public void ChangeDir ()
	{
		if (!gotoright)
		{curtarget = startpos;}
		else
		{curtarget = endpos;}
		gotoright = !gotoright;
		Flip();
	}

	public void Flip ()
	{
		Vector3 scale = transform.localScale;
		scale.x *= -1f;
		transform.localScale = scale;
		faceright = !faceright;
	}
}
