/*
 * Fades a set of sprite and sprite-shape renderers in and out by alpha as the player crosses a
 * trigger. OnEnable sets the alpha at once from her's x position. After that, trigger exits
 * (one-sided) or a per-frame range check (double-sided) set the inside target and start a
 * transition. Update eases the alpha of every renderer toward 0 when inside or 1 when outside for
 * 2 seconds, then sets it exactly and ends the transition. Only alpha changes; rgb is kept.
 */
using UnityEngine;

public class CoverHouseTransition : MonoBehaviour
{
    [Tooltip("если ЛЕФТ значит если перс слева от тригера то спрайты включены, соответственно когда проходит сквозь триггер и выходит справа от него - спрайты делаются невидимые. А если не ЛЕФТ то наоборот")]
    public bool left;
    public bool doubleSide;
    /// <summary>
    /// Right edge of the double-sided zone; this object's own x is the left edge.
    /// </summary>
    public Transform rightTransform;
    /// <summary>
    /// True means the target is hidden (alpha 0), false means shown (alpha 1).
    /// </summary>
    bool inside; // попал под тригер или вне тригера 
    bool transition;
    /// <summary>
    /// Refilled from the children in OnEnable, so what the inspector holds is replaced; shren is
    /// not refilled and must be set by hand.
    /// </summary>
    public SpriteRenderer[] sprens;
    public UnityEngine.U2D.SpriteShapeRenderer[] shren;
    /// <summary>
    /// Fade rate: each frame alpha moves by the fraction Time.deltaTime * t of the remaining gap.
    /// Mathf.Lerp clamps that fraction at 1, so a product of 1 or more jumps straight to the
    /// target.
    /// </summary>
    public float t;
    float timer;

    /// <summary>
    /// Its x decides the starting state in OnEnable and the zone test in double-sided mode; the
    /// trigger path reads the exiting collider's position instead.
    /// </summary>
    public Transform her;

    public void OnEnable()
    {
        Debug.Log("3 COVER ENABLE");
        sprens = GetComponentsInChildren<SpriteRenderer>();
        if (doubleSide)
        {
            // Strict bounds: standing exactly on either edge counts as outside.
            if (her.position.x > gameObject.transform.position.x && her.position.x < rightTransform.position.x)
            {
                AllInvisible();
                inside = true;
            }
            else
            {
                AllVisible();
                inside = false;
            }
        }
        else
        {
            if (left)
            {
                // In both one-sided cases an x exactly equal to the trigger's x falls on the
                // right-side branch.
                if (her.position.x < gameObject.transform.position.x)
                {
                    AllVisible();
                    inside = false;
                }
                else
                {
                    AllInvisible();
                    inside = true;
                }
            }
            else
            {
                if (her.position.x < gameObject.transform.position.x)
                {
                    AllInvisible();
                    inside = true;
                }
                else
                {
                    AllVisible();
                    inside = false;
                }
            }
        }
    }
    void AllVisible()
    {
        foreach (var item in sprens)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 1f);
        }
        foreach (var item in shren)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 1f);
        }
    }
    void AllInvisible()
    {
        foreach (var item in sprens)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);
        }
        foreach (var item in shren)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);
        }
    }

    private void Update()
    {
        if (transition)
        {
            if (timer <= 0f)
            {
                if (inside)
                {
                    foreach (var item in sprens)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);
                    }
                    foreach (var item in shren)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);
                    }
                }
                else
                {
                    foreach (var item in sprens)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, 1f);
                    }
                    foreach (var item in shren)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, 1f);
                    }
                }
                transition = false;
            }
            else
            {
                // Easing is exponential, not linear. With t = 3 at 50 fps the fraction is 0.06, so
                // alpha goes 1, 0.94, 0.884, and after about 100 frames (2 s) it is near 0.002,
                // which the timer-expired branch then sets to 0.
                if (inside)
                {
                    foreach (var item in sprens)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, Mathf.Lerp(item.color.a, 0f, Time.deltaTime * t));
                    }
                    foreach (var item in shren)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, Mathf.Lerp(item.color.a, 0f, Time.deltaTime * t));
                    }
                }
                else
                {
                    foreach (var item in sprens)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, Mathf.Lerp(item.color.a, 1f, Time.deltaTime * t));
                    }
                    foreach (var item in shren)
                    {
                        item.color = new Color(item.color.r, item.color.g, item.color.b, Mathf.Lerp(item.color.a, 1f, Time.deltaTime * t));
                    }
                }

                timer -= Time.deltaTime;
            }
        }
        // Does nothing unless doubleSide is set.
        DoubleSideHouseCover();
    }
    void DoubleSideHouseCover()
    {
        if (doubleSide)
        {
            // Same strict zone test as OnEnable, read from her rather than from a collider.
            if (her.position.x > gameObject.transform.position.x && her.position.x < rightTransform.position.x)
            {
                // A side change is ignored while a transition runs. Once it ends, double-sided
                // mode at once starts a new 2-second transition toward the current side.
                if (!transition)
                {
                    timer = 2f;
                    inside = true;
                    transition = true;
                }
            }
            else
            {
                if (!transition)
                {
                    timer = 2f;
                    inside = false;
                    transition = true;
                }
            }
        }
    }

    /// <summary>
    /// Only the side the Player collider leaves on matters, and only a change of side starts a
    /// fade. Example: left is set and the covers are hidden (inside). Leaving toward smaller x sets
    /// inside false and fades them in, while leaving toward larger x keeps them hidden and starts
    /// nothing.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (inside)
            {
                if (left)
                {
                    if(collision.gameObject.transform.position.x < gameObject.transform.position.x)
                    {
                        // A fade started mid-transition resets timer to 2 and eases from the
                        // current alpha, so there is no jump.
                        timer = 2f;
                        inside = false;
                        transition = true;
                    }
                }
                else
                {
                    if (collision.gameObject.transform.position.x > gameObject.transform.position.x)
                    {
                        timer = 2f;
                        inside = false;
                        transition = true;
                    }
                }
            }
            else
            {
                if (left)
                {
                    if (collision.gameObject.transform.position.x > gameObject.transform.position.x)
                    {
                        timer = 2f;
                        inside = true;
                        transition = true;
                    }
                }
                else
                {
                    if (collision.gameObject.transform.position.x < gameObject.transform.position.x)
                    {
                        timer = 2f;
                        inside = true;
                        transition = true;
                    }
                }
            }
        }
    }
}
