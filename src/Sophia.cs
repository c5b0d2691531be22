/*
 * Drives a rigidbody sideways from the Horizontal axis and toggles morg on a timer: it stays on
 * for shuttime seconds, then off for a random 1 to 4 whole seconds, since Random.Range with ints
 * excludes 5.
 */
using UnityEngine;

public class Sophia : MonoBehaviour
{
    public Animator anim;

    public Rigidbody2D rb;
    public float speed;
    private float moveHor;
    public GameObject morg;
    public float timer;
    public float shuttime;
    public bool mig;
    void Update()
    {
        moveHor = Input.GetAxis("Horizontal");

        // The animator reads the velocity before this frame's input is applied, so it lags one
        // frame behind.
        anim.SetFloat("hSpeed", rb.velocity.x);
        rb.velocity = new Vector2(moveHor * speed, rb.velocity.y);

        if (timer <= 0)
        {
            if (!mig)
            {
                morg.SetActive(true);
                mig = !mig;
                timer = shuttime;
            }
            else
            {
                morg.SetActive(false);
                mig = !mig;
                timer = Random.Range(1, 5);
            }
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
