using UnityEngine;

public class FTEM_DeadTime : MonoBehaviour {
    public float deadTime;

	// Use this for initialization
	void Awake () {
        // Scheduled once in Awake, so changing deadTime afterwards has no effect on the timing.
        Destroy(gameObject, deadTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
