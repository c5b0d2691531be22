/*
 * StartShooting sets the animator's fire flag; each Shoot call plays effects, shakes the camera
 * and clears the flag on shot number countshot. init points to the most recently enabled instance.
 */
using UnityEngine;

public class BigGunZavodFire : MonoBehaviour
{
	public Animator anim;
	public int countshot;
	public int _cntsht;
	public AudioSource sor;
	public ParticleSystem ps;
	public static BigGunZavodFire init;

	void OnEnable ()
	{ _cntsht = 0; init = this;
	}

	public void StartShooting ()
	{
		_cntsht = 0;
		anim.SetBool("fire", true);
	}
	public void Shoot ()
	{
		_cntsht++;
		if (_cntsht == countshot)
		{anim.SetBool("fire", false);}
		ps.Play();
		sor.Play();
		CameraShake.Shake(0.7f, 1.5f, CameraShake.ShakeMode.XY);
	}
}
