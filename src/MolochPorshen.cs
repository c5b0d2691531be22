/*
 * A piston piece. When the player touches it, it disables boxcol, plays sndPull on its own source
 * and plays a random fall clip on the hero's push-pull source. Start fetches the collider and
 * sources and applies order, which MolochPorshenMain fills in, as the sorting order.
 */
using UnityEngine;

public class MolochPorshen : MonoBehaviour
{
	public void Start()
	{
		thisCollider = GetComponent<BoxCollider2D>();
		sorit = GetComponent<AudioSource>();
		// Replaces whatever source was assigned in the inspector.
		sor = Hero.instance.sorPushPull;
		sr.sortingOrder = order;
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag("Player"))
		{
			boxcol.enabled = false;
			sorit.PlayOneShot(sndPull);
			sor.PlayOneShot(sndFall[Random.Range(0, sndFall.Length)]);
		}
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.layer == 10)
		{
			playerCollider = collision.gameObject.GetComponent<Collider2D>();
			// Reacts only if the player lies within 0.6 units of this collider's edges. For a
			// piece spanning x 2 to 4, the player's min must be above 1.4 and its max below 4.6.
			// The piece then becomes a trigger so the player drops through.
			if (playerCollider.bounds.min.x > thisCollider.bounds.min.x - 0.6f && playerCollider.bounds.max.x < thisCollider.bounds.max.x + 0.6f)
			{
				thisCollider.isTrigger = true;
				boxcol.enabled = false;
				sorit.PlayOneShot(sndPull);
				sor.PlayOneShot(sndFall[Random.Range(0, sndFall.Length)]);
			}
		}
	}

	/// <summary>
	/// MolochPorshenMain calls this to make the piece solid again.
	/// </summary>
	public void IsNotTrigger()
	{
		thisCollider.isTrigger = false;
	}

	public Animator anim;

	public float speed;

	public int order;

	public AudioSource sor;

	public AudioSource sorit;

	public AudioClip[] sndFall;

	public BoxCollider2D boxcol;

	public AudioClip sndPull;

	public UnityEngine.Rendering.SortingGroup sr;

	private BoxCollider2D thisCollider;

	private Collider2D playerCollider;
}
