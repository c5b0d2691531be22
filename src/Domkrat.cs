/*
 * Raises or lowers a SliderJoint2D anchor while a "key" collider stays in the trigger, and shows
 * the progress as a sprite width and a round image fill. Each entry of the key reverses the
 * direction, and OnEnable sets it to -1, so the first entry drives upward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Domkrat : MonoBehaviour
{

    public SliderJoint2D sj;
    public Image imgRound;
    public GameObject canvaz;
    public float limUp;
    public float limDown;
    public float speedDomk;
    int up;
    public Hero scrHero;
    public Rigidbody2D rb;
    public SpriteRenderer sp;

    Vector2 startpos;
    private void Awake()
    {
        startpos = transform.position;
    }
    private void OnEnable()
    {
        transform.position = startpos;
        up = -1;
        sp.size = new Vector2(0f, 0.42f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "key")
        {
            up *= -1;
            if (collision.gameObject.transform.position.x < gameObject.transform.position.x)
            {
                // The canvas is placed on the side the key came in from.
                canvaz.transform.localPosition = new Vector3(-6f, 3.5f, 0f);
            }
            else
            {
                canvaz.transform.localPosition = new Vector3(6f, 3.5f, 0f);
            }
            canvaz.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "key")
        {
            canvaz.SetActive(false);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "key")
        {
            sj.anchor = new Vector2(sj.anchor.x, sj.anchor.y + Time.deltaTime * speedDomk * up);
            sj.anchor = new Vector2(sj.anchor.x, Mathf.Clamp(sj.anchor.y, limDown, limUp));
            // Anchor y is clamped to the limits, then mapped to 0..1. With limDown 0 and limUp 2,
            // y 1.5 gives 0.75, a bar width of 1.6125 and a fill of 0.75.
            float scale = (sj.anchor.y - limDown) / (limUp - limDown);
            sp.size = new Vector2(2.15f * scale, 0.42f);
            imgRound.fillAmount = scale;
        }
    }
}
