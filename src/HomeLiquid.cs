/*
 * Plays a random clip from sndLiquid whenever Unity reports a particle collision involving a
 * GameObject tagged ps.
 */
using UnityEngine;

public class HomeLiquid : MonoBehaviour
{
    public AudioSource sor;
    public AudioClip[] sndLiquid;
    public void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("ps"))
        {
            sor.PlayOneShot(sndLiquid[Random.Range(0, sndLiquid.Length)]);
        }
    }
}
