/*
 * Gives a head a random hat and face on enable. It then runs two independent countdowns: one sets
 * the animator's "Look" integer to 0–4 every 2–5.1 s, and the other shows sprBlink for shuttime
 * seconds, then hides it for 1–5.2 s.
 */
using UnityEngine;

public class HeadInTrain : MonoBehaviour
{
	public SpriteRenderer sprBlink;
	public SpriteRenderer sprHat;
	public SpriteRenderer sprFace;
	public Sprite[] hat;
	public Sprite[] face;
	public float timer;
	public float looktimer;
	public float shuttime = 0.1f;
	bool mig;
	public Animator anim;

	private void OnEnable()
	{
		
		sprHat.sprite = hat[Random.Range(0, hat.Length)];
		sprFace.sprite = face[Random.Range(0, face.Length)];
	}

	void Update()
    {
		
		if(looktimer <= 0)
		{
			anim.SetInteger("Look",Random.Range(0,5));
			looktimer = Random.Range(2f,5.1f);
		}
		else
		{
			looktimer -= Time.deltaTime;
		}

		if(timer <= 0)
		{
			#region BLINK
			// mig tracks whether the eyes are currently shut, so each timer expiry alternates
			// between closing and opening.
			if (!mig)
			{
				sprBlink.enabled = true;
				mig = true;
				timer = shuttime;
			}
			else
			{
				sprBlink.enabled = false;
				mig = false;
				timer = Random.Range(1f, 5.2f);
			}
			#endregion
		}
		else
		{
			timer -= Time.deltaTime;
		}
    }
}
