/*
 * Animates one worker. While wrk is set, GoWork picks a random blend and steps state around the
 * cycle 0, 1, 2, one place forward or back at random. StartTimer schedules that after a random
 * delay under 0.23 seconds, which Update counts down.
 */
using UnityEngine;

public class MolohWorker : MonoBehaviour
{
	private void OnEnable()
	{
		anim.SetBool("lights", false);
		GoWork();
	}

	public void StartTimer()
	{
		tmr = Random.Range(0f, 0.23f);
		tmrOn = true;
	}

	public void GoWork()
	{
		if (!wrk)
		{
			return;
		}
		// The integer overload gives 0 to 5.
		anim.SetFloat("Blend", Random.Range(0, 6));
		if (Random.Range(0, 2) < 1)
		{
			switch (state)
			{
			case 0:
				state = 1;
				break;
			case 1:
				state = 2;
				break;
			case 2:
				state = 0;
				break;
			}
		}
		else
		{
			switch (state)
			{
			case 0:
				state = 2;
				break;
			case 1:
				state = 0;
				break;
			case 2:
				state = 1;
				break;
			}
		}
		anim.SetInteger("state", state);
	}

	private void Update()
	{
		if (tmrOn)
		{
			if (tmr > 0f)
			{
				tmr -= Time.deltaTime;
				return;
			}
			GoWork();
			tmrOn = false;
		}
	}

	public Animator anim;

	public bool tmrOn;

	private int state;

	private float tmr;

	public bool wrk;
}
