using UnityEngine;

/// <summary>
/// A prop that starts at startPos and follows the hero while in range. Once the hero leaves it to
/// the right, it glides to endPos and stays there until the hero enters again.
/// </summary>
public class CameraHeroFollow : MonoBehaviour
{
    public Transform startPos;
    public Transform endPos;
    public Transform tr;
    public Transform trLoc;
    public Transform trHero;
    public Transform prop;
    public bool done;
    public bool intrig;
    Vector3 vel;
    Vector3 vel2;
    public float tmr;
    public Vector3 target;
    public float rotspeed;

    private void Awake()
    {
    }

    public void OnEnable()
    {
        done = false;
        tr.position = startPos.position;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("herotrig"))
        {
            intrig = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving on the left side keeps following active, so only moving past the prop ends the
        // follow.
        if (collision.CompareTag("herotrig") && trHero.position.x > tr.position.x)
        {
            intrig = false;
            done = true;
        }
    }

    void ChangeTar()
    {
        // Every 0.5 s a new random wobble offset within a 1.5 radius is chosen for the inner
        // transform.
        target = Random.insideUnitSphere * 1.5f;
    }

    void Update()
    {
        if (tmr <= 0)
        {
            ChangeTar();
            tmr = 0.5f;
        }
        else
        {
            tmr -= Time.deltaTime;
        }

        if (intrig)
        {
            tr.position = Vector3.SmoothDamp(tr.position, trHero.position, ref vel, 0.25f);
            trLoc.localPosition = Vector3.SmoothDamp(trLoc.localPosition, target, ref vel2, 1.25f);
            prop.Rotate(0, 0, rotspeed);
        }
        else
        {
            if (done)
            {
                // done is never cleared here except in OnEnable, so the prop stays parked at
                // endPos.
                tr.position = Vector3.SmoothDamp(tr.position, endPos.position, ref vel, 1f);
                prop.Rotate(0, 0, rotspeed);
            }
        }
    }
}
