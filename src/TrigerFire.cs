/*
 * On the first "herotrig" contact after enabling, this plays the second effect after 0.1 s and the
 * first effect, with a camera shake, after 4.5 s. getted blocks repeats until the object is
 * re-enabled.
 */
using UnityEngine;

public class TrigerFire : MonoBehaviour
{
    public AudioSource sor, sor2;
    public ParticleSystem ps, ps2;
    public bool getted;
    private void OnEnable()
    {
        getted = false;
    }
    private void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("herotrig"))
        {
            if (!getted)
            {
                Invoke("Fire1",4.5f);
                Invoke("Fire2", 0.1f);
                getted = true;
            }
        }
    }

    public void Fire1()
    {
        sor.Play();
        ps.Play();
                CameraShake.Shake(1, 2, CameraShake.ShakeMode.XY);
    }
    public void Fire2()
    {
        sor2.Play();
        ps2.Play();
    }
}
