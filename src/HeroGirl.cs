/*
 * Moves a character from input, or runs a scripted firing sequence while no_act is set. In normal
 * mode the horizontal axis sets the intended direction and horizontal velocity (1.5 times faster
 * while Run is held) and feeds the animator. In no_act mode, pressing P starts firing, which plays
 * particle system and audio source index count once per second for indices 0 to 5 and then clears
 * no_act. Blink and look timers swap the sprite independently of either mode, with curSprite
 * carrying the eye sprite across a blink.
 */
using UnityEngine;
using UnityChan;

public class HeroGirl : MonoBehaviour
{
  public bool no_act;
  public float speed;
  public Animator anim;
  public Rigidbody2D rb;
  public SpringManager sprMan;

  public SpriteRenderer spren;
  public Sprite[] eyes;
  public Sprite blink;
  private Sprite curSprite;

  public float tmrLook;
  public float tmrBlink;
  public float shuttime;
  bool mig;
  bool fast;

  public ParticleSystem[] psesFire;
  public AudioSource[] sorFire;
  public GameObject objAttack;
  public Animator animGun;
  public int count;
  public bool fire;
  public float tmr;

  public void OnEnable()
  {
    tmrBlink = 1f;
    tmrLook = 1f;
    isFacingRight = true;
    // Facing is reset to right and the x scale is forced positive so the flag and the mirroring
    // agree. Because right is not reset, a last leftward input makes the next Update flip back.
    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
  }

  public void Flip()
  {
    // The spring manager parameters are refreshed both before and after the x scale is negated.
    sprMan.UpdateParameters();
    isFacingRight = !isFacingRight;

    Vector3 theScale = transform.localScale;
    theScale.x *= -1;
    transform.localScale = theScale;
    sprMan.UpdateParameters();
  }

  private bool right = true;
  private bool isFacingRight = true;

  void Update()
  {
    if (!no_act)
    {
      if (Input.GetAxis("Horizontal") > 0)
      {
        right = true;
      }

      if (Input.GetAxis("Horizontal") < 0)
      {
        right = false;
      }

      if (Input.GetButtonDown("Run"))
      {
        fast = true;
        anim.SetBool("fast", true);
      }

      if (Input.GetButtonUp("Run"))
      {
        fast = false;
        anim.SetBool("fast", false);
      }

      if (fast)
      {
        // Example: with axis 1 and speed 4 the velocity is 6 while running and 4 otherwise. The
        // vertical velocity is kept as it is.
        rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed * 1.5f, rb.velocity.y);
      } else
      {
        rb.velocity = new Vector2(Input.GetAxis("Horizontal") * speed, rb.velocity.y);
      }

      anim.SetFloat("hspeed", Mathf.Abs(Input.GetAxis("Horizontal")));
    } else
    {
      if (Input.GetKeyDown(KeyCode.P))
      {
        objAttack.SetActive(true);
        animGun.SetTrigger("fire");
        fire = true;
      }

      if (fire)
      {
        // With tmr at 0 the first shot fires at once, then one every second, so six shots take
        // about five seconds before control returns.
        if (tmr <= 0)
        {
          if (count < 6)
          {
            psesFire[count].Play();
            sorFire[count].Play();
            CameraShake.Shake(0.7f, 1.7f, CameraShake.ShakeMode.XYZ);
            count++;
            tmr = 1f;
          } else
          {
            fire = false;
            no_act = false;
          }
        } else
        {
          tmr -= Time.deltaTime;
        }
      }
    }


    // A flip happens only when the intended direction and the facing disagree. Zero input leaves
    // right unchanged, so the facing persists.
    if (right && !isFacingRight || !right && isFacingRight)
    {
      Flip();
    }

    if (tmrBlink <= 0f)
    {
      if (!mig)
      {
        // The sprite shown before the blink is stored so that the end of the blink can restore it.
        curSprite = spren.sprite;
        spren.sprite = blink;
        mig = true;
        tmrBlink = shuttime;
      } else
      {
        spren.sprite = curSprite;
        mig = false;
        tmrBlink = Random.Range(0.5f, 3.2f);
      }
    } else
    {
      tmrBlink -= Time.deltaTime;
    }

    if (tmrLook <= 0f)
    {
      // A look change during a blink is saved for the blink end to restore, so the blink sprite
      // stays until then.
      curSprite = eyes[Random.Range(0, eyes.Length)];
      if (!mig) spren.sprite = curSprite;
      tmrLook = Random.Range(0.5f, 3.2f);
    } else
    {
      tmrLook -= Time.deltaTime;
    }
  }
}
