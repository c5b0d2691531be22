/*
 * Slides toward trendpos and, on reaching it, jumps back to its start with its NPC children
 * switched off, returned to their recorded local positions and switched on again.
 */
using UnityEngine;

public class BackTramMove : MonoBehaviour
{
	public Transform trendpos;
	public Vector3 startPos;
	public Vector3 endPos;
	public float speed;
	public bool toright;
	public GameObject[] goNPC;
	public Vector3[] startposesNPC;

	void Awake ()
	{
		startPos = transform.position;
		endPos = trendpos.position;
		// startposesNPC is written here, not created, so it must already have at least as many
		// entries as goNPC.
		for (int i = 0; i < goNPC.Length; i++)
		{
			startposesNPC[i] = goNPC[i].transform.localPosition;
		}
	}

	void OnEnable ()
	{
		for (int i = 0; i < goNPC.Length; i++)
		{
			goNPC[i].transform.localPosition = startposesNPC[i];
		}
	}

	void FixedUpdate ()
	{
		transform.position = Vector3.MoveTowards(transform.position, endPos, speed * Time.fixedDeltaTime);
		// toright must be true exactly when endPos lies to the right; otherwise the check passes
		// at once and the object resets every step.
		if (toright)
		{
			if (transform.position.x >= endPos.x)
			{
				NPCOff();
				transform.position = startPos;
				NPCOn();
			}
		}
		else
		{
			if (transform.position.x <= endPos.x)
			{
				NPCOff();
				transform.position = startPos;
				NPCOn();
			}
		}
	}

	public void NPCOff ()
	{
		for (int i = 0; i < goNPC.Length; i++)
		{
			goNPC[i].SetActive(false);
		}
	}

	public void NPCOn ()
	{
		for (int i = 0; i < goNPC.Length; i++)
		{
			goNPC[i].SetActive(true);
			goNPC[i].transform.localPosition = startposesNPC[i];
		}
	}
}
