/*
 * Toggles butControl; it reads activeInHierarchy, so under an inactive parent each call sets it
 * active.
 */
using UnityEngine;

public class DemoButtonControl : MonoBehaviour
{
    public GameObject butControl;

    public void ControlButton()
    {
        if (butControl.activeInHierarchy)
        {
            butControl.SetActive(false);
        }
        else
        {
            butControl.SetActive(true);
        }
    }
}
