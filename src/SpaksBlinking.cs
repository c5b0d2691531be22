/*
 * Fires sparks at random intervals: when the timer runs out it plays the particles and sound, at a
 * random pitch if enabled, then waits a random minT to maxT seconds.
 */
using UnityEngine;

public class SpaksBlinking : MonoBehaviour
{
    public float minT;
    public float maxT;
    public float timer;
    public ParticleSystem ps;
    public AudioSource sor;
    public bool randomPitch;
    public float minPit, maxPit;

    void Update()
    {
        if (timer<=0)
        {
            if (randomPitch)
            {
                sor.pitch = Random.Range(minPit, maxPit);
            }
            ps.Play();
            sor.Play();
            timer = Random.Range(minT, maxT);
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
