/*
 * Fires the animator's go trigger the first time the Player enters after each enable; PlayGul and
 * AudStop start and stop the audio source.
 */
using UnityEngine;

public class Bombovoz : MonoBehaviour
{
    public Animator anim;
    public bool getted;
    public AudioSource sor;

    void OnEnable()
    {
        getted = false;
    }

    public void PlayGul()
    {
        sor.Play();
    }
    
    public void AudStop()
    {
        sor.Stop();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!getted)
            if (col.CompareTag("Player"))
        {
            anim.SetTrigger("go");
            getted = true;
        }
    }
}
