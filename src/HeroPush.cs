/*
 * Turns the Hero's pushing state on and off from what this trigger overlaps. Objects tagged "pull"
 * or "pull_without_backmove" set push and, unless the Hero is crawling, start the pushing
 * animation and record the body to push. Leaving either tag calls PullOff. If the object has a
 * Katalka, its motor is disabled and pushByHands set while it is pushed by hand, and both are
 * restored on exit. Only the "pull" tag is also handled during stay steps.
 */
using UnityEngine;

public class HeroPush : MonoBehaviour
{
  public Hero scrHero;

  public GameObject flashlight;
  bool flashlightOn;

  public AudioClip sndFLightOn;
  public AudioClip sndFlightOFF;
  public AudioSource sor;

  public void OnEnable()
  {

  }

  private void OnTriggerStay2D(Collider2D collision)
  {
    if (collision.gameObject.tag == "pull")
    {
      scrHero.push = true;
      if (!scrHero.isCrawling)
      {
        scrHero.anim.SetBool("pushing", true);
        // While several pull objects overlap, the first recorded body is kept rather than replaced
        // every step.
        if (scrHero.curpushRB == null)
        {
          scrHero.curpushRB = collision.gameObject.GetComponent<Rigidbody2D>();
        }
      } else
      {
        // Crawling inside a pull trigger calls PullOff on every stay step, so pushing cannot start
        // while crawling.
        scrHero.PullOff();
      }

      if (collision.gameObject.GetComponent<Katalka>())
      {
        // Nonzero horizontal movement means the hands drive the Katalka; standing still re-enables
        // its motor on the next stay step.
        if (Hero.instance.moveHor != 0)
        {
          collision.gameObject.GetComponent<Katalka>().DisableUseMotor();
          collision.gameObject.GetComponent<Katalka>().pushByHands = true;
        } else
        {
          collision.gameObject.GetComponentInParent<Katalka>().EnableUseMotor();
          collision.gameObject.GetComponentInParent<Katalka>().pushByHands = false;
        }
      }
    }
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.gameObject.tag == "pull")
    {
      scrHero.push = true;
      if (!scrHero.isCrawling)
      {
        scrHero.anim.SetBool("pushing", true);
        scrHero.curpushRB = collision.gameObject.GetComponent<Rigidbody2D>();
      }
      if (collision.gameObject.GetComponent<Katalka>())
      {
        Debug.Log("Use motors is Disable");
        collision.gameObject.GetComponent<Katalka>().DisableUseMotor();
        collision.gameObject.GetComponent<Katalka>().pushByHands = true;
      }
    }

    if (collision.gameObject.tag == "pull_without_backmove")
    {
      scrHero.push = true;
      if (!scrHero.isCrawling)
      {
        scrHero.anim.SetBool("pushing", true);
        // For this tag the rigidbody and the Katalka are looked up on the parent as well as on the
        // object itself.
        scrHero.curpushRB = collision.gameObject.GetComponentInParent<Rigidbody2D>();
      }

      if (collision.gameObject.GetComponentInParent<Katalka>())
      {
        // The motor is disabled only when the Hero's x lies outside the span between stickLeft and
        // stickRight. Example: with sticks at x=2 and x=6, a Hero at 4 leaves the motor alone, and
        // a Hero at 7 disables it.
        if (!(collision.gameObject.GetComponentInParent<Katalka>().stickLeft.transform.position.x < Hero.instance.transform.position.x
          && collision.gameObject.GetComponentInParent<Katalka>().stickRight.transform.position.x > Hero.instance.transform.position.x))
        {
          collision.gameObject.GetComponentInParent<Katalka>().DisableUseMotor();
          collision.gameObject.GetComponentInParent<Katalka>().pushByHands = true;
        }
      }
    }
  }

  private void OnTriggerExit2D(Collider2D collision)
  {
    if (collision.gameObject.tag == "pull")
    {
      scrHero.PullOff();
      if (collision.gameObject.GetComponent<Katalka>())
      {
        Debug.Log("Use motors is Enable");
        collision.gameObject.GetComponent<Katalka>().EnableUseMotor();
        collision.gameObject.GetComponent<Katalka>().pushByHands = false;
      }
    }

    if (collision.gameObject.tag == "pull_without_backmove")
    {
      scrHero.PullOff();
      if (collision.gameObject.GetComponentInParent<Katalka>())
      {
        collision.gameObject.GetComponentInParent<Katalka>().EnableUseMotor();
        collision.gameObject.GetComponentInParent<Katalka>().pushByHands = false;
      }
    }
  }
}
