/*
 * After a body on layer 12 or 10 touches the tube, waits one second of physics time, then moves it
 * to targetPoint, zeroes its velocity and pushes it upward. A new contact restarts the wait and
 * replaces the stored object.
 */
using UnityEngine;

public class TeleportTubeScript : MonoBehaviour
{
    public GameObject targetPoint = null;

    float timer = 0f;
    GameObject teleportingGameObj = null;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    void FixedUpdate()
    {
        if (timer > 0)
        {
            timer -= Time.fixedDeltaTime;
            if (timer <= 0)
            {
                if (targetPoint && teleportingGameObj)
                {
                    teleportingGameObj.transform.position = targetPoint.transform.position;
                    teleportingGameObj.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

                    // Force is 250000 * (m/75 + (m-75)/m): m = 75 gives 250000 and m = 150 gives
                    // 625000. The object must carry a Rigidbody2D.
                    float massGravity = ((teleportingGameObj.GetComponent<Rigidbody2D>().mass - 75) / teleportingGameObj.GetComponent<Rigidbody2D>().mass);
                    teleportingGameObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 250000f * ((teleportingGameObj.GetComponent<Rigidbody2D>().mass / 75f) + (massGravity))));
                }
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 12 || collision.gameObject.layer == 10)
        {
            teleportingGameObj = collision.gameObject;
            timer = 1f;
        }
    }
}
