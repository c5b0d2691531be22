using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component has no behavior of its own.
/// </summary>
public class FTEM_AnimationSpriteSheet : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
