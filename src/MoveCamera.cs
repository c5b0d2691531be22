/*
 * Orbits a camera around a target with the left and right arrow keys, moves it along its own view
 * direction with up and down, and shows a usage hint on screen.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public GameObject camera;
    Transform cameraTransform;

    public GameObject target;

    Vector3 targetPosition;

    public float speed;

    // Use this for initialization
    void Start()
    {
        cameraTransform = camera.transform;
        // The orbit pivot is captured once here, so later target movement does not shift it.
        targetPosition = target.transform.position;

        cameraTransform.LookAt(target.transform);

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Left turns by speed degrees per second about world up and right by the opposite;
            // RotateAround also turns the camera, so it keeps facing the pivot.
            cameraTransform.RotateAround(targetPosition, Vector3.up, speed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            cameraTransform.RotateAround(targetPosition, Vector3.up, -speed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Up and down move 3 units per second along the camera's own forward axis.
            cameraTransform.Translate(Vector3.forward * Time.deltaTime * 3, Space.Self);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            cameraTransform.Translate(Vector3.back * Time.deltaTime * 3, Space.Self);
        }
    }
    void OnGUI()
    {
        // Centers a 300-wide label horizontally: a screen 1920 wide gives x = 810.
        GUI.Label(new Rect((Screen.width - 300) >> 1, Screen.height - 100, 300, 100), "Use the arrow keys to move the camera");
    }

}
