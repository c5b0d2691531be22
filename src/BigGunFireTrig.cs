/*
 * Fires once, on the first Player contact, with animation, sound, particles and a camera shake;
 * fired is never cleared here, so enabling the object again does not rearm it.
 */
using UnityEngine;

public class BigGunFireTrig : MonoBehaviour
{
	public Animator anim;
	public AudioSource sor;
	public ParticleSystem ps;
	public float shakeDur;
	public float shakeForce;
	public bool fired;

	public void Fire ()
	{
		anim.SetTrigger("fire");
		sor.Play();
		ps.Play();
		CameraShake.Shake(shakeDur, shakeForce, CameraShake.ShakeMode.XYZ);
	}

	public void OnTriggerEnter2D (Collider2D col)
	{
		if (!fired && col.CompareTag("Player"))
		{
			Fire();
			fired = true;
		}
	}
}
