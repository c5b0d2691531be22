using UnityEngine;

public class NightAndDayMaskAnimator : MonoBehaviour
{
    public float maxScale = 1.0f;
    public float speed;

    // Use this for initialization
    void Start ()
    {
        transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The -π/2 shift makes scale start at 0 at time 0 and reach maxScale after π/speed
        // seconds.
        float scale = ((Mathf.Sin(Time.time * speed - Mathf.PI / 2.0f) + 1.0f) / 2.0f) * maxScale;
        transform.localScale = new Vector3(scale, scale, scale);
	}
}
