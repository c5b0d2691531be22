/*
 * Shows a hint cloud near any collider tagged Player inside this trigger until scrHero.ledding
 * turns true. At that point the hint is marked done, hidden and its sound switched off. Leaving
 * the trigger earlier hides the cloud, but it returns on re-entry. OnEnable resets the hint.
 */
using UnityEngine;

public class HintTempLedder : MonoBehaviour
{
  public MainScriptUI scrMain;

  public GameObject cloud;
  public Vector3 shiftFollow;
  public bool done;

  public float tmr;
  float count;

  public Hero scrHero;

  private void OnEnable()
  {
    cloud.SetActive(false);
    done = false;
    count = 0;
  }

  // Вход в вкл/выкл из триггера
  private void OnTriggerEnter2D(Collider2D collision)
  {

    if (collision.CompareTag("Player") && !done)
    {
      cloud.transform.position = collision.transform.position + shiftFollow;
      cloud.SetActive(true);
      scrMain.SoundHint(true);
    }
  }
  private void OnTriggerStay2D(Collider2D collision)
  {
    if (collision.CompareTag("Player") && !done)
    {
      cloud.transform.position = collision.transform.position + shiftFollow;

      // ledding is checked on every stay step, so the hint closes as soon as the hero starts that
      // action inside the trigger.
      if (scrHero.ledding)
      {
        done = true;
        cloud.SetActive(false);
        scrMain.SoundHint(false);
      }
    }
  }
  private void OnTriggerExit2D(Collider2D collision)
  {
    if (collision.CompareTag("Player"))
    {
      if (!done)
      {
        cloud.SetActive(false);
        scrMain.SoundHint(false);
      }
    }
  }
}
