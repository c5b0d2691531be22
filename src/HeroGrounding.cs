/*
 * Keeps the Hero's groundRB pointing at the rigidbody of a collider on layer 8, 11 or 12 that this
 * trigger touches, and calls resetGroundPosition whenever that body changes.
 */
using UnityEngine;

public class HeroGrounding : MonoBehaviour
{

  public Hero scrHero;

  int layer;

  private void OnTriggerStay2D(Collider2D collision)
  {
    layer = collision.gameObject.layer;
    if (layer == 8 || layer == 11 || layer == 12)
    {
      if (collision.gameObject.GetComponent<Rigidbody2D>())
      {
        // Reassigning only when the body differs avoids resetting every physics step while
        // standing on one body, but still picks up a switch between overlapping grounds.
        if (scrHero.groundRB != collision.gameObject.GetComponent<Rigidbody2D>())
        {
          scrHero.groundRB = collision.gameObject.GetComponent<Rigidbody2D>();
          scrHero.resetGroundPosition();
        }
      }
    }
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    layer = collision.gameObject.layer;
    if (layer == 8 || layer == 11 || layer == 12)
    {
      if (collision.gameObject.GetComponent<Rigidbody2D>())
      {
        scrHero.groundRB = collision.gameObject.GetComponent<Rigidbody2D>();
        scrHero.resetGroundPosition();
      }
    }
  }

  private void OnTriggerExit2D(Collider2D collision)
  {
    layer = collision.gameObject.layer;
    if (layer == 8 || layer == 11 || layer == 12)
    {
      // Leaving any collider on these layers clears groundRB, even if another one still overlaps;
      // the next stay step sets it again.
      if (scrHero.groundRB != null)
      {
        scrHero.groundRB = null;
      }
    }
  }
}
