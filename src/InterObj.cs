/*
 * Handles a collectible that resets on each enable. It restores the local pose saved in Awake and
 * calls the Hero's GetOFFInterObj with numKey. A static one becomes a kinematic trigger, which is
 * taken when a collider tagged hand enters it. Otherwise it becomes a dynamic body, optionally
 * tossed away from the hero, which must first touch layer 8 and then be taken by touching layer
 * 10. Takin passes numKey, the sprite and the position to the Hero, hides this object, shows
 * activatableGO and rings the bell.
 */
using UnityEngine;

public class InterObj : MonoBehaviour
{
  public bool staticRB;
  public bool jump;

  public float xforce;
  public float yforce;
  public int numKey;

  public Hero scrHero;
  public Rigidbody2D rb;
  public PolygonCollider2D pgCol;

  public SpriteRenderer spRen;

  Vector3 startPos;
  Quaternion startRot;

  bool canGet;

  public GameObject activatableGO;

  private void Awake()
  {
    startPos = transform.localPosition;
    startRot = transform.localRotation;
  }

  private void OnEnable()
  {
    if (activatableGO != null)
    {
      activatableGO.SetActive(false);
    }

    canGet = false;
    transform.localPosition = startPos;
    transform.localRotation = startRot;
    // OnEnable runs before Start, so on the first enable scrHero must already be assigned in the
    // inspector; Start then replaces it with Hero.instance.
    scrHero.GetOFFInterObj(numKey);

    if (staticRB)
    {
      rb.bodyType = RigidbodyType2D.Kinematic;
      pgCol.isTrigger = true;
    } else
    {
      rb.bodyType = RigidbodyType2D.Dynamic;
      pgCol.isTrigger = false;
    }

    if (jump)
    {
      // The force points away from the hero: a hero to the right gives a negative x push.
      if (scrHero.transform.position.x > transform.position.x)
      {
        rb.AddForce(new Vector2(-xforce, yforce));
      } else
      {
        rb.AddForce(new Vector2(xforce, yforce));
      }
    }
  }

  public void Start()
  {
    scrHero = Hero.instance;
  }

  private void OnCollisionEnter2D(Collision2D collision)
  {
    // canGet is cleared on every enable, so each toss must land on layer 8 before it can be
    // collected.
    if (collision.gameObject.layer == 8)
    {
      if (!canGet)
      {
        canGet = true;
      }
    }

    if (collision.gameObject.layer == 10 && canGet)
    {
      Takin();
    }
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.tag == "hand" && staticRB)
    {
      Takin();
    }
  }

  public void Takin()
  {
    scrHero.GetInterObj(numKey, spRen.sprite, transform.position);
    gameObject.SetActive(false);
    if (activatableGO != null)
    {
      activatableGO.SetActive(true);
    }
    HeroSound.instHeroSound.RingMyBell();
  }
}
