/*
 * Passes the helicopter body's collisions on to HelicopterUnderground. Layers 8, 13 and 14 drain
 * life on entry and on every stay step, layer 21 triggers the electric death, and layer 24
 * triggers the plain explosion. Each hit plays sparks at the first contact point and a scrape
 * sound, and pushes the body away from that point.
 */
using UnityEngine;

public class HelicopterUndergroundAdds : MonoBehaviour
{
	/// <summary>
	/// The values are degree offsets added to the contact angle in PSStart, to match how the spark
	/// sprite faces.
	/// </summary>
	public enum spriteRotation
	{
		up=-90,
		right=0,
		down=90,
		left=180
	}

	public ParticleSystem psSparks;

	public AudioSource sor;

	public spriteRotation initialRotation;

	private Vector2 _direction;

	public float _angle;

	public Transform trCenter;

	public Rigidbody2D rb;

	public float forceMult;

	public HelicopterUnderground scrHelicMain;

	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.layer == 8 || col.gameObject.layer == 13 || col.gameObject.layer == 14)
		{
			PSStart(col.contacts[0].point);
			scrHelicMain.Damaging();
		}
		if (col.gameObject.layer == 21)
		{
			PSStart(col.contacts[0].point);
			scrHelicMain.Death(1);
		}
		if (col.gameObject.layer == 24)
		{
			PSStart(col.contacts[0].point);
			scrHelicMain.Death(0);
		}
	}

	private void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.layer == 8 || col.gameObject.layer == 13 || col.gameObject.layer == 14)
		{
			PSStart(col.contacts[0].point);
			scrHelicMain.Damaging();
		}
	}

	public void PSStart(Vector2 colpos)
	{
		_direction = (colpos - (Vector2)trCenter.position).normalized;
		// initialRotation offsets for the sprite's facing,
		// e.g. a contact straight up with up (-90) gives 0.
		_angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg + (int)initialRotation;
		psSparks.transform.position = colpos;
		psSparks.transform.rotation = Quaternion.Euler(_angle, -90f, 0f);
		psSparks.Play();
		if (!sor.isPlaying)
		{
			sor.Play();
		}
		// The push is not normalized, so contacts farther from the body's position push harder.
		rb.AddForce(forceMult * 1000f * (rb.position - colpos));
	}
}
