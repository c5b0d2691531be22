using System;
using UnityEngine;

public class MolohWorker : MonoBehaviour
{
	private void OnEnable()
	{
		this.anim.SetBool("lights", false);
		this.GoWork();
	}

	public void StartTimer()
	{
		// Random delay of 0 to 0.23 seconds staggers workers started on the same tick.
		this.tmr = UnityEngine.Random.Range(0f, 0.23f);
		this.tmrOn = true;
	}

	public void GoWork()
	{
		// Idle workers keep their pose.
		if (!this.wrk)
		{
			return;
		}
		int value = UnityEngine.Random.Range(0, 6);
		this.anim.SetFloat("Blend", value);
		// Steps state forward or backward around the cycle 0, 1, 2 with equal chance, so the pose
		// always changes.
		if (UnityEngine.Random.Range(0, 2) < 1)
		{
			switch (this.state)
			{
			case 0:
				this.state = 1;
				break;
			case 1:
				this.state = 2;
				break;
			case 2:
				this.state = 0;
				break;
			}
		}
		else
		{
			switch (this.state)
			{
			case 0:
				this.state = 2;
				break;
			case 1:
				this.state = 0;
				break;
			case 2:
				this.state = 1;
				break;
			}
		}
		this.anim.SetInteger("state", this.state);
	}

	private void Update()
	{
		if (this.tmrOn)
		{
			if (this.tmr > 0f)
			{
				this.tmr -= Time.deltaTime;
				return;
			}
			this.GoWork();
			this.tmrOn = false;
		}
	}

	public Animator anim;

	public bool tmrOn;

	private int state;

	private float tmr;

	public bool wrk;
}
