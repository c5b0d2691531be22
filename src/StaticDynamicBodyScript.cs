/*
 * Forces the assigned Rigidbody2D to Static on each enable; the other callbacks have empty bodies.
 */
using UnityEngine;


public class StaticDynamicBodyScript : MonoBehaviour
{
    public Rigidbody2D rb = null;
    void OnEnable()
    {
        rb.bodyType = RigidbodyType2D.Static;
    }
    void Start()
    {
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
      
    }
}
