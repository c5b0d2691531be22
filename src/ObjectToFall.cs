/*
 * Holds a prop kinematic at its start spot until the player touches it, then makes it dynamic and
 * pushes it with force and spin. A deathcol trigger hides it, and OnEnable restores position,
 * rotation and kinematic state so it can fall again.
 */
using UnityEngine;

public class ObjectToFall : MonoBehaviour
{
    public bool notrig;
    public Vector3 startpos;
    public Rigidbody2D rb;
    public bool getted;
    public float torg;
    public Vector2 force;
    public AudioSource sor;
    public SpriteRenderer sr;
    public int order;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        startpos = transform.position;

        // Randomized once per instance in Awake, so each prop differs but repeats the same fall
        // after every reset.
        torg += Random.Range(-150,150);
        force += new Vector2(Random.Range(-950, 950), Random.Range(-150, 150));

    }

    private void OnEnable()
    {
        transform.position = startpos;
        getted = false;
        rb.bodyType = RigidbodyType2D.Kinematic;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0;
        transform.rotation = Quaternion.identity;
        gameObject.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !getted && !notrig)
        {
            // The direction is mirrored from the side the player hit it on, for this hit only.
            float savedTorg = torg;
            Vector2 savedForce = force;
            // A player on the left flips the spin sign, and a player on the right flips the
            // horizontal force, e.g. (600, 100) becomes (-600, 100).
            if (collision.transform.position.x < transform.position.x)
            {
                torg *= -1;
            }
            else force = new Vector2(-force.x, force.y);

            Boom();
            torg = savedTorg;
            force = savedForce;
        }
        if (collision.CompareTag("deathcol"))
        {
            gameObject.SetActive(false);
        }
    }

    public void Boom()
    {
        rb.bodyType = RigidbodyType2D.Dynamic;
        rb.AddForce(force);
        rb.AddTorque(torg);
        if(sr != null)
        {
            sr.sortingOrder = order;
        }
        if (sor != null)
        {
            sor.Play();
        }
        // Blocks further pushes until OnEnable clears it.
        getted = true;
    }
}
