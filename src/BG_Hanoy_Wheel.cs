/*
 * While moving is set, flips the wheel between its two movement sprites every everyframe fixed
 * steps; ChangeSP can also be called directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG_Hanoy_Wheel : MonoBehaviour
{
	public int _size;
	public SpriteRenderer spren;
	public Sprite spStop;
	public Sprite spMove_1;
	public Sprite spMove_2;

	public bool moving;
	public int everyframe;
	int evrfrm;

	#region MonoBeh
	void OnEnable ()
	{
		spren = GetComponent<SpriteRenderer>();
	}

	void FixedUpdate ()
	{
		if (moving)
		{
			evrfrm++;
			if (evrfrm == everyframe)
			{
				ChangeSP();
				evrfrm = 0;
			}
		}
	}
	#endregion
	/// <summary>
	/// Any sprite other than spMove_1, including spStop, switches to spMove_1.
	/// </summary>
	public void ChangeSP ()
	{
		if (spren.sprite == spMove_1)
		{spren.sprite = spMove_2;}
		else
		{spren.sprite = spMove_1;}
	}
}
