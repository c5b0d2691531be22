/*
 * Shot plays the sound and the particle system that share index numb, so both arrays must line up.
 */
using UnityEngine;

public class Deathwheel : MonoBehaviour
{
    public AudioSource[] sors;
    public ParticleSystem[] pses;

    public void Shot(int numb)
    {
        sors[numb].Play();
        pses[numb].Play();
    }


    void Update()
    {
        
    }
}
