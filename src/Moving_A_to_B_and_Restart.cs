using UnityEngine;

public class Moving_A_to_B_and_Restart : MonoBehaviour
{
	private void FixedUpdate()
	{
		Transform[] array = this.objs;
		for (int i = 0; i < array.Length; i++)
		{
			// Within 0.03 units of the end, an object jumps back to the start, so the belt loops;
			// speed times step must exceed 0.03 to avoid skipping past.
			if (Vector3.Distance(array[i].position, this.endPos.position) <= 0.03f)
			{
				array[i].position = this.strtPos.position;
			}
			else
			{
				array[i].position = Vector3.MoveTowards(array[i].position, this.endPos.position, this.speed * Time.fixedDeltaTime);
			}
		}
	}

	public Transform[] objs;

	public Transform strtPos;

	public Transform endPos;

	public float speed;
}
