using UnityEngine;

public class Moving_A_to_B_and_Restart : MonoBehaviour
{
	private void FixedUpdate()
	{
		for (int i = 0; i < objs.Length; i++)
		{
			// Within 0.03 units of the end, an object jumps back to the start, so the belt loops.
			if (Vector3.Distance(objs[i].position, endPos.position) <= 0.03f)
			{
				objs[i].position = strtPos.position;
			}
			else
			{
				objs[i].position = Vector3.MoveTowards(objs[i].position, endPos.position, speed * Time.fixedDeltaTime);
			}
		}
	}

	public Transform[] objs;

	public Transform strtPos;

	public Transform endPos;

	public float speed;
}
