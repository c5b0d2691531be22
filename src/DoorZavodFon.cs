/*
 * Animates three parts of a background door in FixedUpdate, alternating phases of random length.
 * While up, the parts creep toward endtr0 to endtr2 and a light flickers green; while down, they
 * return to their Awake positions at 5 units per second and the light flickers red.
 */
using UnityEngine;

public class DoorZavodFon : MonoBehaviour
{
    public Transform tr0;
    public Transform tr1;
    public Transform tr2;
    public Vector2 sttr0;
    public Vector2 sttr1;
    public Vector2 sttr2;
    public Vector2 endtr0;
    public Vector2 endtr1;
    public Vector2 endtr2;
    public bool up;
    public SpriteRenderer sr;
    public AudioSource sor;
    public AudioClip snd;
    float tmr;

    public void Awake()
    {
        sttr0 = tr0.localPosition;
        sttr1 = tr1.localPosition;
        sttr2 = tr2.localPosition;
    }

    private void FixedUpdate()
    {
        if (tmr <= 0f)
        {
            // Here up still holds the ending phase. Ending an up phase stops the source and plays
            // snd, then a down phase of 0.5 to 2 seconds follows. Ending a down phase starts the
            // source, followed by an up phase of 0.5 to 4 seconds.
            if (up)
            {
                sor.Stop();
                sor.PlayOneShot(snd);
                tmr = Random.Range(0.5f, 2f);
            }
            else
            {
                sor.Play();
                tmr = Random.Range(0.5f, 4f);
            }
            up = !up;
        }
        else
        {
            tmr -= Time.fixedDeltaTime;
        }
        if (up)
        {
            // Each part has its own speed, so in a 2-second up phase tr0 moves at most 0.6 units,
            // tr1 0.5 and tr2 0.4.
            tr0.localPosition = Vector2.MoveTowards(tr0.localPosition, endtr0, 0.3f * Time.fixedDeltaTime);
            tr1.localPosition = Vector2.MoveTowards(tr1.localPosition, endtr1, 0.25f * Time.fixedDeltaTime);
            tr2.localPosition = Vector2.MoveTowards(tr2.localPosition, endtr2, 0.2f * Time.fixedDeltaTime);
            sr.color = new Color(0f, 1f, 0f, Random.Range(0.5f, 1f));
        }
        else
        {
            tr0.localPosition = Vector2.MoveTowards(tr0.localPosition, sttr0, 5f * Time.fixedDeltaTime);
            tr1.localPosition = Vector2.MoveTowards(tr1.localPosition, sttr1, 5f * Time.fixedDeltaTime);
            tr2.localPosition = Vector2.MoveTowards(tr2.localPosition, sttr2, 5f * Time.fixedDeltaTime);
            sr.color = new Color(1f, 0f, 0f, Random.Range(0.5f, 1f));
        }
    }

}
