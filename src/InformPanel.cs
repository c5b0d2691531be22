/*
 * Animates a panel in FixedUpdate. With scrolltext, the text moves up each step and jumps back to
 * its start once it passes upLimit; otherwise a random sprite is chosen every seven seconds. In
 * both modes, the alpha of both renderers is re-randomized between 0.5 and 1 every everyframe
 * steps.
 */
using UnityEngine;

public class InformPanel : MonoBehaviour
{
  public bool scrolltext;

  public Transform trText;
  public Transform upLimit;
  public SpriteRenderer sprenImageText;
  public SpriteRenderer sprenBorder;

  public Sprite[] sprites;

  public int everyframe;
  int evrfrm;

  Vector3 startpos;
  public float upSpeed;
  public float tmrSprite;
  void Start()
  {
    startpos = trText.localPosition;
  }

  private void FixedUpdate()
  {
    if (scrolltext)
    {
      if (trText.position.y > upLimit.position.y)
      {
        trText.localPosition = startpos;
      } else
      {
        // Example: upSpeed 5 moves the text 0.05 units per step, or 2.5 units per second at a 0.02
        // second fixed step.
        trText.Translate(0, upSpeed / 100f, 0);
      }
    } else
    if (tmrSprite <= 0)
    {
      sprenImageText.sprite = sprites[Random.Range(0, sprites.Length)];
      tmrSprite = 7f;
    } else
    {
      tmrSprite -= Time.fixedDeltaTime;
    }

    evrfrm++;
    // evrfrm starts at 0 and is incremented before the equality test, so an everyframe of 0 or
    // less never triggers the flicker.
    if (evrfrm == everyframe)
    {
      sprenImageText.color = new Color(1, 1, 1, Random.Range(0.5f, 1f));
      sprenBorder.color = new Color(1, 1, 1, Random.Range(0.5f, 1f));
      evrfrm = 0;
    }
  }
}
