/*
 * Wraps objects back to a respawn position. While a body on layer 11 or tagged "platform" stays
 * inside this trigger and respown is set, its x or y is replaced by respown's, and the other axis
 * is left unchanged. The boolean fields choose the axes and which side of this transform triggers
 * the jump.
 */
using UnityEngine;

public class TeleportMovingPlatform : MonoBehaviour
{
    public GameObject respown = null;
    public bool horizontalTeleporting = false;
    public bool verticalTeleporting = false;
    public bool leftTeleport = false;
    public bool rightTeleport = false;
    public bool upTeleport = false;
    public bool downTeleport = false;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 11 || collision.gameObject.CompareTag("platform"))
        {
            if (respown)
            {
                // An object exactly level with this transform passes both the left and right
                // tests; both write the same x, so the result is the same.
                if (horizontalTeleporting == true && collision.gameObject.transform.position.x <= transform.position.x)
                {
                    if (leftTeleport == true)
                    {
                        // Assigning a Vector2 to position sets z to 0.
                        collision.gameObject.transform.position = new Vector2(respown.transform.position.x, collision.gameObject.transform.position.y);
                    }
                }
                if (horizontalTeleporting == true && collision.gameObject.transform.position.x >= transform.position.x)
                {
                    if (rightTeleport == true)
                    {
                        collision.gameObject.transform.position = new Vector2(respown.transform.position.x, collision.gameObject.transform.position.y);
                    }
                }
                // The vertical tests run after any horizontal move, so with both axes enabled one
                // call can set both x and y to respown's.
                if (verticalTeleporting == true && collision.gameObject.transform.position.y <= transform.position.y)
                {
                    if (downTeleport == true)
                    {
                        collision.gameObject.transform.position = new Vector2(collision.gameObject.transform.position.x, respown.transform.position.y);
                    }
                }
                if (verticalTeleporting == true && collision.gameObject.transform.position.y >= transform.position.y)
                {
                    if (upTeleport == true)
                    {
                        collision.gameObject.transform.position = new Vector2(collision.gameObject.transform.position.x, respown.transform.position.y);
                    }
                }
            }
        }
    }
}
