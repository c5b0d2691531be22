using UnityEngine;

public class MolochWorkHole : MonoBehaviour
{
	private void Start()
	{
		this.startpos = this.chain.position;
	}

	private void Update()
	{
		// Slides the chain by speed/100 each frame and snaps it back to the start after dist,
		// giving an endless loop; speed 5 moves 0.05 per frame.
		if (this.toright)
		{
			if (this.chain.position.x >= this.startpos.x + this.dist)
			{
				this.chain.position = this.startpos;
				return;
			}
			this.chain.Translate(this.speed / 100f, 0f, 0f);
			return;
		}
		else
		{
			if (this.chain.position.x <= this.startpos.x - this.dist)
			{
				this.chain.position = this.startpos;
				return;
			}
			this.chain.Translate(-this.speed / 100f, 0f, 0f);
			return;
		}
	}

	public Transform chain;

	public bool toright;

	public float speed;

	public float dist;

	private Vector2 startpos;
}
