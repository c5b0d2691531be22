/*
 * Handles a jet pack in two roles, chosen by _static_Deactivator. As a deactivator, enabling it
 * clears the Hero's jet flag, hides the jet and sets camera damping to 0.7. As a pickup, enabling
 * it plays particles and a start sound and flings the body with torq and force. A collider tagged
 * hand then collects it once: jet is turned on, damping is set to 0.2, the camera target becomes
 * targ and the pickup deactivates itself. The first contact with layer 8 or 14 plays the fall
 * sound.
 */
using UnityEngine;

public class JetPackActivator : MonoBehaviour
{
  public bool _static_Deactivator;
  public Hero scrHero;
  public GameObject jet;
  public BoxCollider2D colTrigger;
  public Rigidbody2D rb;
  public float torq;
  public Vector2 force;
  public bool getted;
  public bool fallen;

  public ParticleSystem ps;
  public AudioSource sor;
  public AudioClip sndStart;
  public AudioClip sndFall;
  public AudioClip sndGet;

  public CameraNovem scrCam;

  public Transform targ;

  private void OnEnable()
  {
    if (_static_Deactivator)
    {
      scrHero.jet = false;
      jet.SetActive(false);
      scrCam.damping = 0.7f;
    } else
    {
      getted = false;
      fallen = false;
      ps.Play();
      sor.PlayOneShot(sndStart);
      rb.AddTorque(torq);
      rb.AddForce(force);
    }
  }

  private void OnTriggerEnter2D(Collider2D col)
  {
    if (col.CompareTag("hand"))
    {
      if (!getted)
      {
        scrHero.jet = true;
        jet.SetActive(true);
        scrCam.damping = 0.2f;
        HeroSound.instHeroSound.SoundSkinChange();
        scrCam.target = targ;
        // getted blocks a second collection within one enable; OnEnable clears it again for a new
        // throw.
        getted = true;
        this.gameObject.SetActive(false);
      }
    }
  }

  private void OnCollisionEnter2D(Collision2D collision)
  {
    // fallen limits the fall sound to one per enable.
    if (!fallen)
    {
      if (collision.gameObject.layer == 8 || collision.gameObject.layer == 14)
      {
        sor.PlayOneShot(sndFall);
        fallen = true;
      }
    }
  }
}
