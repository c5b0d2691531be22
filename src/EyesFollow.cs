/*
 * Turns _transform each frame to face trGO, with initialRotation offsetting the direction the art
 * faces; for art drawn facing up, a target straight to the right gives 0 - 90 = -90 degrees.
 */
using UnityEngine;

public class EyesFollow : MonoBehaviour
{

    public enum spriteRotation { up = -90, right = 0, down = 90, left = 180 };
    public spriteRotation initialRotation;


    private Vector2 _direction;
    private Vector2 _goPosition;
    public Transform _transform;
    public Transform trGO;
    private float _angle;

    private void Update()
    {
        _direction = ((Vector2)trGO.position - (Vector2)_transform.position).normalized;
        _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg + (int)initialRotation;

        _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
    }
}
