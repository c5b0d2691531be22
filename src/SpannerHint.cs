using UnityEngine;

/// <summary>
/// Shows the hint while the hero is inside a 10 by 10 box centred 7 units below this object, and
/// hides it 29 physics steps after the hero leaves.
/// </summary>
public class SpannerHint : MonoBehaviour
{
    public GameObject hint;

    private int frame;

    private bool isShowed;

    private void OnEnable()
    {
        frame = 0;
        isShowed = false;
        hint.SetActive(false);
    }
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // The +7 shifts the box downward. A hero at y = -7 relative to this object is at its
        // centre.
        if (Mathf.Abs(Hero.instance.transform.position.x - transform.position.x) < 5 &&
            Mathf.Abs(Hero.instance.transform.position.y - transform.position.y + 7) < 5)
        {
            // Refreshed on every step the hero is inside, so the countdown only runs after the
            // hero has left.
            frame = 30;
            ShowHint();
        }

        if(frame > 0)
        {
            frame--;
            if(frame == 0)
            {
                HideHint();
            }
        }
    }

    void ShowHint()
    {
        if (!isShowed)
        {
            isShowed = true;
            hint.SetActive(true);
        }
    }

    void HideHint()
    {
        if (isShowed)
        {
            isShowed = false;
            hint.SetActive(false);
        }

    }
}
