/*
 * Sweeps the object along X from startX to endX at speed units per second, waits delay seconds,
 * then snaps back to startX and repeats forever in a coroutine started from Start.
 */
using UnityEngine;
using System.Collections;

public class LogoSpecularityAnimator : MonoBehaviour
{
    public float startX;
    public float endX;
    public float speed;
    public float delay;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(AnimateSpecularity());
    }
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    IEnumerator AnimateSpecularity()
    {
        while(true)
        {
            transform.position = new Vector3(startX, transform.position.y, transform.position.z);

            // The last step can carry X past endX by up to one frame's movement before this loop
            // exits.
            while (transform.position.x < endX)
            {
                transform.position = transform.position + new Vector3(Time.deltaTime * speed, 0.0f, 0.0f);
                yield return null;
            }

            yield return new WaitForSeconds(delay);
        }
    }
}
