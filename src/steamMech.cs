/*
 * Starts the steam sound and particles together when Steaming is called.
 */
using UnityEngine;

public class SteamMech : MonoBehaviour
{
    public ParticleSystem ps;

    public AudioSource sor;


    public void Steaming()
    {
        sor.Play();
        ps.Play();
    }
}
