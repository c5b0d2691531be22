using UnityEngine;

// Tell Unity to also process when in edit mode. You can remove this if you don't want that.
[ExecuteInEditMode]

// This sample code requires a used defined transform to follow. This could be done in a
// number of ways, but we've opted for a public variable...allowing the user to change it
// at any time.
	public class Follow : MonoBehaviour
	{
	    // User defined variable for transform to follow.
	    public Transform target;
	    public Vector3 offset;
	
	    /// <summary>
	    /// Keep the offset from the target
	    /// </summary>
	    void LateUpdate()
	    {
	        // Unity's object check also treats a destroyed target as missing. Without a target,
	        // the position is left untouched.
	        if (target)
	        {
	            // Runs in LateUpdate, after the target has moved this frame, and also runs in edit
	            // mode.
	            transform.position = target.position + offset;
	        }
	    }
	}
