/*
 * On hand contact, plays the press animation and sound and passes num to each of the three puzzle
 * scripts that is assigned, so one button can drive any of them.
 */
using UnityEngine;

public class BG_Litres_button : MonoBehaviour
{
	Animator anim;
	AudioSource sor;
	public BG_Litres_MAIN scrLitres;
	public BG_Hanoy_Main scrHanoy;
	public BG_Batteries_Main scrBater;
	public int num;

	void OnEnable ()
	{}
	public void Start ()
	{
		anim = GetComponent<Animator>();
		sor = GetComponent<AudioSource>();
	}
	public void OnTriggerEnter2D (Collider2D col)
	{
		if(col.CompareTag("hand"))
		{
			anim.SetTrigger("go");
			sor.Play();
			if (scrLitres != null)
			{scrLitres.PushTheButton(num);}
			if (scrHanoy != null)
			{scrHanoy.GetUp(num);}
			if (scrBater != null)
			{scrBater.ButtonDown(num);}
		}
	}
}
