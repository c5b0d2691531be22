/*
 * A character with a numbered state, a head that turns toward the hero, and idle animation. Awake
 * publishes the instance through init, which other scripts use to call SetState. States 0 and 1
 * react to the hero's trigger with a speech cloud and a random voice clip; from state 2 on it
 * stops turning. Update hides the cloud one second after the hero leaves, picks a random look
 * value every 0.3 to 5 seconds, and shows morg for shuttime seconds between random gaps of 1 to
 * 5.2 seconds.
 */
using UnityEngine;

public class ZavodTramDED : MonoBehaviour
{
    public Animator anim;
    public AudioClip[] sndDed;
    public GameObject morg;
    public float timer, shuttime;
    bool mig;
    public bool faceright;
    public GameObject head, blackeyeright, blackeyeleft;
    public GameObject hero;
    public GameObject cloud, hint_1, hint_2;
    public bool cloudvis;
    int look;
    float timerlook, tmrcloud;
    public int state;
    public AudioSource sor;
    public AudioClip sndSwist_A, sndSwist_B;

    public static ZavodTramDED init;
    void Awake()
    {
        init = this;
        faceright = true;
    }
    void OnEnable()
    {
        // OnEnable resets to state 0 facing right, flipping back a head left facing left; head,
        // eye and hint objects must face right in the scene, as Awake's faceright says.
        if (!faceright) Flip();
        SetState(0);
        anim.SetInteger("state", state);
        cloud.SetActive(false);
        hint_1.SetActive(true);
        hint_2.SetActive(false);
        cloudvis = false;
    }
    public void Start()
    {
        // Trigger exit and stay read this cached hero's position.
        hero = Hero.instance.gameObject;
    }
    public void SetState(int _state)
    {
        state = _state;
        anim.SetInteger("state", state);
        // State 1 swaps the first hint for the second; state 2 turns the head right and hides the
        // cloud at once.
        if (state == 1)
        {
            hint_1.SetActive(false);
            hint_2.SetActive(true);
        }
        if (state == 2)
        {
            if (!faceright)
            {
                Flip();
            }
            cloud.SetActive(false);
            cloudvis = false;
        }
    }
    public void Flip()
    {
        // Mirrors the head by negating its x scale and shows the eye object for the new side.
        Vector3 scale = head.transform.localScale;
        scale.x *= -1;
        head.transform.localScale = scale;
        faceright = !faceright;
        if (faceright)
        {
            blackeyeright.SetActive(true);
            blackeyeleft.SetActive(false);
        }
        else
        {
            blackeyeright.SetActive(false);
            blackeyeleft.SetActive(true);
        }
    }
    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("herotrig"))
        {            
            anim.SetBool("intrigger", true);
            if (state == 0 || state == 1)
            {
                cloud.SetActive(true);
                sor.PlayOneShot(sndDed[Random.Range(0, sndDed.Length)]);
            }
            // A new entry cancels any pending cloud hide from an earlier exit.
            cloudvis = false;
        }
    }
    void OnTriggerExit2D(Collider2D co)
    {
        if (co.CompareTag("herotrig") && state < 2)
        {
            // Flip toggles, so this turns the head whichever way it faces when the hero leaves on
            // the left.
            if (hero.transform.position.x < transform.position.x)
            {
                Flip();
            }
            anim.SetBool("intrigger", false);
            cloudvis = true;
            tmrcloud = 1;
        }
    }

    public void Svist_A()
    {
        sor.PlayOneShot(sndSwist_A);
    }

    public void Svist_B()
    {
        sor.PlayOneShot(sndSwist_B);
    }

    void OnTriggerStay2D(Collider2D co)
    {
        if (co.CompareTag("herotrig") && state < 2)
        {
            // A 2-unit margin on each side keeps it from flipping back and forth: at x 0 facing
            // right, the hero must be left of x -2 to turn it.
            if ((transform.position.x + 2 < hero.transform.position.x && !faceright) ||
            (transform.position.x - 2 > hero.transform.position.x && faceright))
            {
                Flip();
            }
        }
    }
    void Update()
    {
        if (cloudvis)
        {
            if (tmrcloud <= 0)
            {
                cloud.SetActive(false);
                cloudvis = false;
            }
            else
            {
                tmrcloud -= Time.deltaTime;
            }
        }
        if (timerlook <= 0)
        {
            // The integer overload gives 1 to 7, passed as a float.
            anim.SetFloat("look", Random.Range(1, 8));
            timerlook = Random.Range(0.3f, 5);
        }
        else
        {
            timerlook -= Time.deltaTime;
        }

        if (timer <= 0)
        {
            if (!mig)
            {
                morg.SetActive(true);
                mig = true;
                timer = shuttime;
            }
            else
            {
                morg.SetActive(false);
                mig = false;
                timer = Random.Range(1f, 5.2f);
            }
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
