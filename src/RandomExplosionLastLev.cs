using UnityEngine;

/// <summary>
/// Plays the explosion and shakes the camera at random intervals in [minTmr, maxTmr]. A tmr
/// starting at 0 fires on the first frame.
/// </summary>
public class RandomExplosionLastLev : MonoBehaviour
{
    public AudioSource sor;
    public float tmr, minTmr, maxTmr;
    private void Awake()
    {
        sor = GetComponent<AudioSource>();
    }
    void Update()
    {
        if (tmr <= 0)
        {
            sor.Play();
            CameraShake.Shake(1.5f, 2, CameraShake.ShakeMode.XY);
            tmr = Random.Range(minTmr, maxTmr);
        }
        else
        {
            tmr -= Time.deltaTime;
        }
    }
}
