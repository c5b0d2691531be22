/*
 * Makes foam particles follow the hero, upshift above it, from entering the trigger until the
 * player leaves it on the right side; leaving on the left keeps the foam running. Enabling resets
 * it.
 */
using UnityEngine;

public class FoamHero : MonoBehaviour
{
    public ParticleSystem psFoam;
    public bool foamed,done;
    public Transform trHero;
    public float upshift;

    void OnEnable()
    {
        psFoam.Stop();
        foamed = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player") && !foamed)
        {
            psFoam.Play();
            foamed = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && foamed && collision.gameObject.transform.position.x> transform.position.x)
        {
            psFoam.Stop();
            foamed = false;
        }
    }

    void Update()
    {
        if (foamed)
        {
            psFoam.transform.position = trHero.position + new Vector3(0, upshift, 0);
        }
    }
}
