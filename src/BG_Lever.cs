/*
 * The first hand contact after each enable sends state 8 to scrMain; later contacts are ignored
 * until the lever is enabled again.
 */
using UnityEngine;

public class BG_Lever : MonoBehaviour
{
	public BigGunovoMAIN scrMain;
	public bool pushed;

	public void OnEnable ()
	{
		pushed = false;
	}

	public void OnTriggerEnter2D (Collider2D collision)
	{
		if(collision.CompareTag("hand") && !pushed)
		{
			scrMain.SetState(8);
			pushed = true;
		}
	}
}
