/*
 * Declares a component whose Start and Update bodies do nothing.
 */
using UnityEngine;

public class Restarter : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
