/*
 * Slides the chain by speed/100 each frame, left or right depending on toright, and snaps it back
 * to its start once it has moved dist, so it loops.
 */
using UnityEngine;

public class MolochWorkHole : MonoBehaviour
{
	private void Start()
	{
		startpos = chain.position;
	}

	private void Update()
	{
		if (toright)
		{
			if (chain.position.x >= startpos.x + dist)
			{
				chain.position = startpos;
				return;
			}
			chain.Translate(speed / 100f, 0f, 0f);
			return;
		}
		else
		{
			if (chain.position.x <= startpos.x - dist)
			{
				chain.position = startpos;
				return;
			}
			chain.Translate(-speed / 100f, 0f, 0f);
			return;
		}
	}

	public Transform chain;

	public bool toright;

	public float speed;

	public float dist;

	/// <summary>
	/// A Vector2 keeps no z, so each reset also puts the chain at z 0.
	/// </summary>
	private Vector2 startpos;
}
