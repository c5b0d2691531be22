/*
 * Moves a hint sprite after a target in world space, detached from its parent in Awake. Each frame
 * it SmoothDamps toward the target offset by xShift. The sign of xShift flips when the hero is
 * more than 5 units right or left of the camera, so the hint sits toward the camera side. When the
 * hero is inactive, the hint drifts to the camera instead. OnEnable snaps it into place at once,
 * removes any x mirroring, selects sprite numOfHint and shows either the counting object or the
 * picture, depending on the Hero's timerOFHINT.
 */
using UnityEngine;

public class Hint : MonoBehaviour
{
  public Transform target;
  public Transform heroTransf;
  public Transform camTransf;
  Vector2 curvel = Vector2.zero;
  public float damping;
  public float xShift;
  public Hero scrHero;

  public Sprite[] spriteHints;
  public SpriteRenderer spRen;
  public int numOfHint;
  public GameObject goHint;
  public GameObject goCount;


  private void Awake()
  {
    // The parent lookup has to come before SetParent(null); after detaching, GetComponentInParent
    // could no longer reach the Hero.
    if (scrHero == null)
    {
      scrHero = GetComponentInParent<Hero>();
    }
    transform.SetParent(null);
  }

  public void SetFree()
  {

  }

  private void OnEnable()
  {
    if (heroTransf.gameObject.activeInHierarchy)
    {
      // Example: with the camera at x 0, the hero at 6 and xShift 2, xShift becomes -2 and the
      // hint sits left of the target.
      if (heroTransf.position.x > (camTransf.position.x + 5f) && xShift > 0)
      {
        xShift *= -1f;
      }

      if (heroTransf.position.x < (camTransf.position.x - 5f) && xShift < 0)
      {
        xShift *= -1f;
      }

      transform.position = new Vector2(target.position.x + xShift, target.position.y);
    } else
    {
      transform.position = (Vector2)camTransf.position;
      // With the hero inactive the timer is zeroed, so the picture is shown rather than the
      // counter.
      scrHero.timerOFHINT = 0f;
    }


    if (transform.localScale.x < 0)
    {
      Vector3 thescale = transform.localScale;
      thescale.x *= -1f;
      transform.localScale = thescale;
    }

    SetHintSprite(numOfHint);
    if (scrHero.timerOFHINT > 0f)
    {
      SetHintCounting();
    } else
    {
      SetHintPicture();
    }

  }

  public void SetHintCounting()
  {
    goHint.SetActive(false);
    goCount.SetActive(true);
  }

  public void SetHintPicture()
  {
    goHint.SetActive(true);
    goCount.SetActive(false);
  }

  public void SetHintSprite(int num)
  {
    numOfHint = num;
    // An index at or past the array end leaves the current sprite unchanged and only logs.
    if (numOfHint < spriteHints.Length)
    {
      spRen.sprite = spriteHints[numOfHint];
    } else
    {
      Debug.Log("OUT OF RANGE, ЕБОБО, ЙОПТА =) ");
    }
  }

  public void Update()
  {
    Vector2 pos;

    if (heroTransf.gameObject.activeInHierarchy)
    {
      if (heroTransf.position.x > (camTransf.position.x + 5f) && xShift > 0)
      {
        xShift *= -1f;
      }

      if (heroTransf.position.x < (camTransf.position.x - 5f) && xShift < 0)
      {
        xShift *= -1f;
      }

      // curvel carries the SmoothDamp velocity between frames; damping is roughly the time taken
      // to catch up.
      pos = Vector2.SmoothDamp(transform.position, new Vector2(target.position.x + xShift, target.position.y), ref curvel, damping);
    } else
    {
      pos = Vector2.SmoothDamp(transform.position, camTransf.position, ref curvel, damping);
    }

    transform.position = pos;
  }
}
