using UnityEngine;

/// <summary>
/// Really basic 2D motion on the World X and Y plane
/// </summary>
public class CharacterMotion : MonoBehaviour
{
    private Animator animator = null;

    /// <summary>
    /// Sets up the controller before using.
    /// </summary>
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Called by the MonoBehaviour on a regular basis. We'll process input and move our
    /// character based on what's found.
    /// </summary>
    void Update()
    {
        float lHorizontal = Input.GetAxis("Horizontal");

        Vector3 lEulers = transform.localEulerAngles;
        // Faces left by a 180 degree yaw instead of flipping the scale. Zero input keeps the last
        // facing.
        if (lHorizontal < 0f) { lEulers.y = 180f; }
        else if (lHorizontal > 0f) { lEulers.y = 0f; }
        transform.localRotation = Quaternion.Euler(lEulers);

        // Only the magnitude goes to "Forward"; direction comes from the rotation set above.
        animator.SetFloat("Forward", Mathf.Abs(lHorizontal));
    }
}
