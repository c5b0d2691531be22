/*
 * Makes a figure chase the player after the player enters this trigger from the left, then sends
 * it back to an end point once the player leaves to the right. OnEnable puts the figure at the
 * start point cached in Awake and shows either the far or the near fence-and-figure pair. The
 * trigger callbacks set intrigger and acting, and each frame Update reads them to choose between
 * following and returning. Until the return finishes and both sounds stop, Update also fires
 * random animation triggers.
 */
using UnityEngine;

public class Nachalnice : MonoBehaviour
{
    /// <summary>
    /// True while the player is inside; it is cleared only when the player exits on the right side.
    /// </summary>
    private bool intrigger;
    /// <summary>
    /// Keeps Update running through both the follow and return phases; cleared once the figure
    /// comes within 0.5 units of endpos.
    /// </summary>
    private bool  acting;
    public bool far;

    private float tmrAnim;
    private float tmrShift;
    public float damping;
    public Vector3 shift;
    public Vector3 curshift;
    public GameObject farZabor;
    public GameObject nearZabor;
    public GameObject nach_Far;
    public GameObject nach_Near;

    public Transform nach;
    public Transform her;
    public Transform startpos;
    public Transform endpos;
    /// <summary>
    /// SmoothDamp velocity state shared by the follow and return phases, so speed carries over when
    /// the phase changes.
    /// </summary>
    Vector3 m_CurrentVelocity;

    Vector3 sPos;

    public Animator animFar;
    public Animator animNear;
    public Animator curAnim;

    public AudioSource sor;
    public AudioSource sor2;

    private void Awake()
    {
        // Cached once; every OnEnable resets the figure to this point.
        sPos = startpos.position;
    }

    private void OnEnable()
    {
        nach.transform.position = sPos;
        acting = false;
        intrigger = false;
        if (far)
        {
            farZabor.SetActive(false);
            nearZabor.SetActive(true);
            nach_Far.SetActive(true);
            nach_Near.SetActive(false);
            curAnim = animFar;
        } else
        {
            farZabor.SetActive(true);
            nearZabor.SetActive(false);
            nach_Far.SetActive(false);
            nach_Near.SetActive(true);
            curAnim = animNear;
        }
    }

    void Update()
    {
        if (acting)
        {
            if (intrigger)
            {
                if (tmrShift <= 0f)
                {
                    // New random offset with radius up to 3 and z of zero, held for 1.01 to 4
                    // seconds before it is rerolled.
                    curshift = Random.insideUnitCircle * 3;
                    tmrShift = Random.Range(1.01f, 4f);
                }
                else
                {
                    tmrShift -= Time.deltaTime;
                }
                Vector3 target = her.transform.position + shift + curshift;
                nach.transform.position = Vector3.SmoothDamp(nach.transform.position, target, ref m_CurrentVelocity, damping);
            }
            else
            {
                // The target keeps the figure's own z, and Vector2.Distance ignores z, so only x
                // and y decide arrival.
                if(Vector2.Distance(nach.transform.position,endpos.position)> 0.5f) nach.transform.position = Vector3.SmoothDamp(nach.transform.position, new Vector3(endpos.position.x,endpos.position.y,nach.transform.position.z), ref m_CurrentVelocity, damping);
                else
                {
                    sor.Stop();
                    sor2.Stop();
                    acting = false;
                }
            }
            if (tmrAnim <= 0f)
            {
                curAnim.SetTrigger("go");
                // Integer Random.Range excludes the upper bound, so stt is 0 or 1.
                curAnim.SetInteger("stt", Random.Range(0, 2));
                tmrAnim = Random.Range(2.1f, 7.5f);
            }
            else
            {
                tmrAnim -= Time.deltaTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D co)
    {
        // Only reacts when the player is left of this object. For example, a player at x 3 against
        // a trigger at x 10 starts the chase, while entering from the right does nothing.
        if (co.CompareTag("Player") && co.transform.position.x < transform.position.x)
        {
            her = co.gameObject.transform;

            sor.Play();
            sor2.Play();

            intrigger = true;
            acting = true;

            if (far)
            {
                farZabor.SetActive(false);
                nearZabor.SetActive(true);
                nach_Far.SetActive(true);
                nach_Near.SetActive(false);
                curAnim = animFar;
            }
            else
            {
                farZabor.SetActive(true);
                nearZabor.SetActive(false);
                nach_Far.SetActive(false);
                nach_Near.SetActive(true);
                curAnim = animNear;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D co)
    {
        // Mirror of the entry check: leaving to the left keeps the chase going.
        if (co.CompareTag("Player") && co.transform.position.x > transform.position.x)
        {
            intrigger = false;
        }
    }
}
