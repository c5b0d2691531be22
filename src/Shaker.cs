/*
 * Starts a camera shake on each left mouse button press.
 */
using UnityEngine;


public class shaker : MonoBehaviour 
{

	void Update () 
    {
		if(Input.GetMouseButtonDown(0))
        {

            CameraShake.Shake(5, 2, CameraShake.ShakeMode.XYZ);
        }
	}
}
