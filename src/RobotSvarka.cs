/*
 * Alternates a welding state at random intervals of 2.1 to 6 seconds. Turning on starts the sound
 * and particles and turns the hand to angSvark. Turning off stops them, returns the hand to
 * angIdle and makes the flash transparent. While on, the flash alpha is re-rolled every frame to
 * flicker.
 */
using UnityEngine;

public class RobotSvarka : MonoBehaviour
{
    public SpriteRenderer sprenFlash;
    public Transform trHandBone;
    public AudioSource sor;
    public ParticleSystem ps;

    public bool svarkaOn;
    public float tmr;
    public float angIdle, angSvark;
    void Update()
    {
        // With tmr starting at 0, the first frame flips svarkaOn from its inspector value and sets
        // the pose to match.
        if (tmr <= 0)
        {
            svarkaOn = !svarkaOn;
            if (svarkaOn)
            {
                sor.Play();
                ps.Play();
                trHandBone.localRotation = Quaternion.AngleAxis(angSvark, Vector3.forward);
            }
            else
            {
                sor.Stop();
                ps.Stop();
                trHandBone.localRotation = Quaternion.AngleAxis(angIdle, Vector3.forward);
                sprenFlash.color = new Color(sprenFlash.color.r, sprenFlash.color.g,
                   sprenFlash.color.b, 0);
            }
            tmr = Random.Range(2.1f, 6f);
        }
        else
        {
            tmr -= Time.deltaTime;

            if (svarkaOn)
            {
                sprenFlash.color = new Color(sprenFlash.color.r, sprenFlash.color.g,
                   sprenFlash.color.b, Random.Range(0.01f, 1f));
            }
        }
    }
}
