/*
 * An empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class TriggerInOut : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
