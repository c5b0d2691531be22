/*
 * Lets the player pass up through a floor collider or drop down through it by switching that
 * collider on trigger contact. On entry, target is moved onto the player. Its local height, its
 * height against this object minus shiftY, and the up input decide whether the floor stays solid.
 * Holding down while inside always disables the floor.
 */
using UnityEngine;

public class LadderWalkThrough : MonoBehaviour
{
    public Transform target;
    public Collider2D colFlor;
    public float shiftY;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            target.position = collision.transform.position;
            // Zero or negative local y after the move always disables the floor.
            if (target.localPosition.y > 0)
            {
                // More than shiftY below this object, the floor is solid only while up is held.
                // Otherwise it is disabled.
                if (target.position.y < transform.position.y - shiftY)
                {
                    if (Input.GetAxis("Vertical") > 0)
                    {
                        IgnoreOrNot(false);
                    }
                    else
                    {
                        IgnoreOrNot(true);
                    }
                }
                else
                {
                    IgnoreOrNot(false);
                }
            }
            else
            {
                IgnoreOrNot(true);
            }
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (Input.GetAxis("Vertical") < 0)
            {
                IgnoreOrNot(true);
            }
        }
    }


    public void IgnoreOrNot(bool ignr)
    {
        // ignr true disables the floor collider so the player can pass through it.
        colFlor.enabled = !ignr;
        Debug.Log("Ignore" + ignr);
    }
}
