/*
 * Counts bodies on layers 12 and 10 inside this trigger for TeleportControllerScript, which reads
 * objectInPlaceCount. Each entering collider adds one and each exit subtracts one, never going
 * below zero, and Update mirrors count > 0 into objectIn.
 */
using UnityEngine;

public class TeleportStartPlaceScript : MonoBehaviour
{
    public bool objectIn = false;
    public int objectInPlaceCount = 0;
    void OnEnable()
    {
        objectIn = false;
        objectInPlaceCount = 0;
    }
    void Update()
    {
        if (objectInPlaceCount > 0)
        {
            objectIn = true;
        }
        else
        {
            objectIn = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 12 || collision.gameObject.layer == 10)
        {
            objectInPlaceCount++;
            Debug.Log("Enter +"+collision.gameObject.layer);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 12 || collision.gameObject.layer == 10)
        {
            // The floor at zero keeps an unmatched exit from making the count negative.
            if (objectInPlaceCount > 0)
            {
                objectInPlaceCount--;
                Debug.Log("Exit +" + collision.gameObject.layer);
            }
        }
    }
}
