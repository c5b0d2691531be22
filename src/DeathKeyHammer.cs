/*
 * Each enable gives the body one random push and spin, each component drawn from its inspector
 * range; the float Random.Range includes both ends.
 */
using UnityEngine;

public class DeathKeyHammer : MonoBehaviour
{
    public Rigidbody2D rb;
    public float xmin;
    public float xmax;
    public float ymin;
    public float ymax;
    public float rotmin;
    public float rotmax;

    private void OnEnable()
    {
        Vector2 force = new Vector2(Random.Range(xmin, xmax), Random.Range(ymin, ymax));
        rb.AddForce(force);
        float rot = Random.Range(rotmin, rotmax);
        rb.AddTorque(rot);
    }
}
