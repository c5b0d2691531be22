/*
 * Shows a hint cloud while colHero is inside this trigger, until the hint is marked done. The
 * cloud follows the hero at offset shiftFollow, and scrMain.SoundHint is switched along with it.
 * Holding Run for tmr seconds marks the hint done, and so does leaving the trigger with the hero
 * to the right of this object. OnEnable clears done and the count.
 */
using UnityEngine;

public class HintTemp : MonoBehaviour
{
  public MainScriptUI scrMain;
  public GameObject cloud;
  public Collider2D colHero;
  public Vector3 shiftFollow;
  public bool done;
  public float tmr;
  float count;

  private void OnEnable()
  {
    cloud.SetActive(false);
    done = false;
    count = 0;
  }
  private void Update()
  {

  }

  // Вход в вкл/выкл из триггера
  private void OnTriggerEnter2D(Collider2D collision)
  {

    if (collision == colHero && !done)
    {
      cloud.transform.position = colHero.transform.position + shiftFollow;
      cloud.SetActive(true);
      scrMain.SoundHint(true);
    }
  }
  private void OnTriggerStay2D(Collider2D collision)
  {
    if (collision == colHero && !done)
    {
      cloud.transform.position = colHero.transform.position + shiftFollow;
      // A fresh Run press restarts the count. Releasing Run only pauses the count, which then
      // resumes on the next hold after being zeroed by that press.
      if (Input.GetButtonDown("Run"))
      {
        count = 0;
      }

      if (Input.GetButton("Run"))
      {
        // Example: with tmr 2, Run must be held through about 2 seconds of stay steps before the
        // cloud closes for good.
        if (count >= tmr)
        {
          done = true;
          cloud.SetActive(false);
          scrMain.SoundHint(false);

        } else
        {
          count += Time.deltaTime;
        }
      }
    }
  }
  private void OnTriggerExit2D(Collider2D collision)
  {
    if (collision == colHero)
    {
      if (!done)
      {
        cloud.SetActive(false);
        scrMain.SoundHint(false);
      }

      // Leaving to the left keeps done false, so re-entering shows the cloud again.
      if (colHero.transform.position.x > transform.position.x)
      {
        done = true;
      }
    }
  }
}
