/*
 * Lets the player drop through a platform by holding down, which disables its box collider. The
 * collider comes back when the player holds up or, on platforms flagged isPlatformNotAngLadder,
 * half a second later.
 */
using UnityEngine;

public class PlatformEffectorScript : MonoBehaviour
{
    public bool isPlatformNotAngLadder;
    public BoxCollider2D boxcol;
    PlatformEffector2D ef;
    bool down;
    float timer = 0.5f;
    void Start () {
        ef = GetComponent<PlatformEffector2D>();
    }

    void Update()
    {
        if (down&& isPlatformNotAngLadder)
        {
            if (timer <= 0f)
            {
                boxcol.enabled = true;
                down = false;
            } else
            {
                timer -= Time.deltaTime;
            }
        }


    }

    void OnCollisionStay2D(Collision2D collision)
    {

    }

    private void OnTriggerExit2D(Collider2D col)
    {
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (Input.GetAxis("Vertical") > 0f)
            {
                boxcol.enabled = true;
            }
            if (Input.GetAxis("Vertical") < 0f)
            {
                boxcol.enabled = false;
                // Reset on every physics step while down is held, so the half second counts from
                // the last step with down held inside the trigger.
                timer = 0.5f;
                down = true;
            }
        }
    }
}
