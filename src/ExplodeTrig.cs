/*
 * Makes a trap that explodes once when the player enters it, with sound, camera shake, particles
 * and sprite swaps, and can set off a chain of other traps. OnEnable rearms it by undoing
 * everything Explode changed, so re-enabling the object resets the trap.
 */
using UnityEngine;

public class ExplodeTrig : MonoBehaviour
{
    public ExplodeTrig[] scrExps;
    public bool nosound;
    public bool fired;
    public SpriteRenderer sprenMain;
    public SpriteRenderer sprenCover;
    public AudioSource sor;
    public AudioClip[] sndExpl;
    public AudioClip[] sndFlame;
    public ParticleSystem psExp;
    public ParticleSystem psFire;
    public SpriteRenderer sprenChange;
    public SpriteRenderer sprenAfterExp;
    public GameObject[] toTurnOff, toTurnOn;

    private void Awake()
    {
        sor = GetComponent<AudioSource>();
    }
    public void OnEnable()
    {
        foreach(GameObject g in toTurnOff)
        {
            g.SetActive(true);
        }
        foreach (GameObject g in toTurnOn)
        {
            g.SetActive(false);
        }
        if (!nosound)
        {
            sor.Stop();
            sor.clip = sndFlame[Random.Range(0, sndFlame.Length)];
        }        
        psExp.Stop();
        psFire.Stop();
        if (sprenChange != null) sprenChange.enabled = true;
        if (sprenAfterExp != null) sprenAfterExp.enabled = false;
        sprenMain.enabled = false;
        if (sprenCover != null) sprenCover.enabled = false;
        fired = false;
    }

    public void Explode()
    {
        // fired is set before chained traps are triggered, so traps that list each other stop
        // recursing after one pass and each explodes only once.
        if (!fired)
        {
            fired = true;
            // nosound skips both the audio and the camera shake; otherwise the explosion clip
            // plays as a one-shot on top of the flame clip.
            if (!nosound)
            {
                CameraShake.Shake(0.5f, 1, CameraShake.ShakeMode.XY);
                sor.PlayOneShot(sndExpl[Random.Range(0, sndExpl.Length)]);
                sor.Play();
            }            
            psExp.Play();
            psFire.Play();
            sprenMain.enabled = true;
            if (sprenCover != null) sprenCover.enabled = true;
            if (sprenChange != null) sprenChange.enabled = false;
            if (sprenAfterExp != null) sprenAfterExp.enabled = true;
            foreach (GameObject g in toTurnOff)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in toTurnOn)
            {
                g.SetActive(true);
            }
            if(scrExps!=null)
            foreach (ExplodeTrig ex in scrExps)
            {
                ex.Explode();
            }
        }
    }
    public void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player") && !fired)
        {
            Explode();
        }
    }
}
