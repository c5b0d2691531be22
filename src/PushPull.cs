/*
 * Records the object's position once and puts it back there every time the object is enabled.
 */
using UnityEngine;


public class PushPull : MonoBehaviour
{
    public Hero scrHero;
    public Rigidbody2D rb;

    Vector2 startpos;
    private void Awake()
    {
        startpos = transform.position;
    }
    private void OnEnable()
    {
        transform.position = startpos;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
