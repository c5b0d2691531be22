/*
 * Start and Update have empty bodies, so the component does nothing.
 */
using UnityEngine;

public class TeleportFinalPlaceScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
