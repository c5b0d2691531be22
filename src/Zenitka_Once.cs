/*
 * Plays its sound and particles together, then repeats after a random whole 15 to 29 seconds; a
 * tmr of 0 fires on the first frame.
 */
using UnityEngine;

public class Zenitka_Once : MonoBehaviour
{
    public float tmr;
    public AudioSource sor;
    public ParticleSystem ps;
    private void Awake()
    {
        sor = GetComponent<AudioSource>();
        ps = GetComponent<ParticleSystem>();
    }
    private void Update()
    {
        if (tmr <= 0)
        {
            sor.Play();
            ps.Play();
            tmr = Random.Range(15, 30);
        }
        else
        {
            tmr -= Time.deltaTime;
        }
    }
}
