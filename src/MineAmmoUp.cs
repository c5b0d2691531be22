using System;
using UnityEngine;

public class MineAmmoUp : MonoBehaviour
{
	private void Awake()
	{
		this.upLim = this.upPos.position;
		this.startpos = base.transform.position;
		// Starts at a random height between the rest position and the upper limit, so several
		// platforms sharing one prefab fall out of step.
		base.transform.position = new Vector3(base.transform.position.x, UnityEngine.Random.Range(this.startpos.y, this.upLim.y), base.transform.position.z);
		this.up = true;
		this.sor.pitch = 0.8f;
	}

	/// <summary>
	/// Flips direction and swaps pitch: the ammo shows only while rising at pitch 0.8, and is
	/// hidden while descending at pitch 1.2.
	/// </summary>
	public void ChangeDir()
	{
		if (this.up)
		{
			this.ammo.SetActive(false);
			this.sor.pitch = 1.2f;
			this.up = false;
			return;
		}
		this.ammo.SetActive(true);
		this.sor.pitch = 0.8f;
		this.up = true;
	}

	private void FixedUpdate()
	{
		if (this.up)
		{
			base.transform.Translate(0f, this.speed, 0f);
			if (base.transform.position.y >= this.upLim.y)
			{
				this.ChangeDir();
				return;
			}
		}
		else
		{
			// Descends 1.75 times faster than it rises; with speed 0.02 it climbs 0.02 and drops
			// 0.035 per physics step.
			base.transform.Translate(0f, -this.speed * 1.75f, 0f);
			if (base.transform.position.y <= this.startpos.y)
			{
				this.ChangeDir();
			}
		}
	}

	public Transform upPos;

	private Vector3 upLim;

	private Vector3 startpos;

	public AudioSource sor;

	private bool up;

	public float speed;

	public GameObject ammo;
}
