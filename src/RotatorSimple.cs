/*
 * Turns its transform by angleperrate degrees about z every fixed step, so the turn rate follows
 * the fixed timestep rather than the frame rate.
 */
using UnityEngine;

public class RotatorSimple : MonoBehaviour
{
    public float angleperrate;
    private Transform _transform;
    private void Awake()
    {
        _transform = GetComponent<Transform>();
    }
    void FixedUpdate()
    {
        _transform.Rotate(0, 0, angleperrate);
    }
}
