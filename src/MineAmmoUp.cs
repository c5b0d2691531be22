/*
 * Moves an object up and down between its start height and the height of upPos. The ammo object is
 * hidden while it falls and shown while it rises, and the sound pitch is higher on the way down.
 * FixedUpdate calls ChangeDir at each limit to reverse direction.
 */
using UnityEngine;

public class MineAmmoUp : MonoBehaviour
{
	private void Awake()
	{
		upLim = upPos.position;
		startpos = transform.position;
		// Starts at a random height between the two limits, heading up.
		transform.position = new Vector3(transform.position.x, Random.Range(startpos.y, upLim.y), transform.position.z);
		up = true;
		sor.pitch = 0.8f;
	}

	public void ChangeDir()
	{
		if (up)
		{
			ammo.SetActive(false);
			sor.pitch = 1.2f;
			up = false;
			return;
		}
		ammo.SetActive(true);
		sor.pitch = 0.8f;
		up = true;
	}

	private void FixedUpdate()
	{
		if (up)
		{
			transform.Translate(0f, speed, 0f);
			if (transform.position.y >= upLim.y)
			{
				ChangeDir();
				return;
			}
		}
		else
		{
			// Falls at 1.75 times the rising speed.
			transform.Translate(0f, -speed * 1.75f, 0f);
			if (transform.position.y <= startpos.y)
			{
				ChangeDir();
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
