/*
 * Makes a sprite twinkle. Once a second it picks a random colour and one of three modes: mode 0
 * toggles the renderer every `everyframe` frames, mode 1 fades in from transparent, and mode 2
 * fades out. With everyframe = 3, the renderer flips on every third frame.
 */
using UnityEngine;

public class HNY_star : MonoBehaviour
{
	public SpriteRenderer spren;
	int state;
	float tmr;

	public int everyframe;
	int evrfrm;
	void Start()
    {
		ChangeSet();
    }

	public void ChangeSet()
	{
		// Integer Random.Range excludes its maximum, so this gives modes 0–2 and the colour switch
		// below 0–3.
		state = Random.Range(0,3);
		switch(Random.Range(0,4))
		{
			case 0:
				spren.color = Color.red;
				break;
			case 1:
				spren.color = Color.blue;
				break;
			case 2:
				spren.color = Color.green;
				break;
			case 3:
				spren.color = Color.yellow;
				break;
		}
		if(state == 1)
		{
			spren.color = new Color(spren.color.r, spren.color.g, spren.color.b, 0);
		}
		// Re-enables the renderer in case mode 0 left it hidden.
		spren.enabled = true;
	}

    void Update()
    {
		if (tmr <= 0)
		{
			ChangeSet();
			tmr = 1;
		}
		else
		{
			tmr -= Time.deltaTime;
		}

		switch (state)
		{
			case 0:
				evrfrm++;
				if(evrfrm == everyframe)
				{
					spren.enabled = !spren.enabled;
					evrfrm = 0;
				}
				break;
			case 1:
				// Lerp with 1.5 × deltaTime moves alpha a fraction of the remaining gap each
				// frame, so alpha eases toward 1 or 0.
				spren.color = new Color(spren.color.r, spren.color.g, spren.color.b, Mathf.Lerp(spren.color.a,1,1.5f * Time.deltaTime));
				break;
			case 2:
				spren.color = new Color(spren.color.r, spren.color.g, spren.color.b, Mathf.Lerp(spren.color.a, 0, 1.5f * Time.deltaTime));
				break;
		}
	}
}
