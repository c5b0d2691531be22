/*
 * Drives a generator that is repaired in two stages. Five slots in keyzzz are filled one per
 * "hand" touch from the matching entries of the hero's keys, and CheckStatus redraws the parts and
 * sets collected when all five are in. A "key" collider held in the trigger for timerFixxKey
 * seconds then sets fixxxed and calls GeneratorStart, after which Update flickers the lights on.
 * "Player" enter and exit show and hide hint clouds for the missing parts. OnEnable returns every
 * flag, sprite and object to the unrepaired look.
 */
using UnityEngine;
using UnityEngine.UI;

public class Generator : MonoBehaviour
{
	public SteamAchives scrAchives;
	public Hero scrHero;
	public GameObject shadow;
	public GameObject lightofLamp;
	public GameObject wheel;
	public GameObject kanistr;
	public GameObject chainBroken;
	public GameObject chain1;
	public GameObject chain2;
	public GameObject goKeyDed;
	public GameObject cloudDed;
	public SpriteRenderer[] spRenLights;
	public SpriteRenderer spRenDed;
	public SpriteRenderer spRenDedCloud;
	public SpriteRenderer spRenPREDS;
	public SpriteRenderer spRenPREDCOLOR;
	public Sprite[] spPred;
	public Sprite spriteLightOff;
	public Sprite spriteLightOn;
	public Sprite sprDedSad;
	public Sprite sprDedFun;
	public Sprite sprRedThunder;
	public Sprite sprKeyDed;
	public Animator animLab;
	public Animator animGen;
	public bool fixxxed;
	public bool collected;
	public bool lightsOn;
	public BoxCollider2D boxcol;
	public GameObject cloudWheel;
	public GameObject cloudKanistra;
	public GameObject cloudPreds;
	public GameObject cloudKey;
	public int numofPreds;
	[Header("0-chain/wheel,1-kanistra, 2-pred1, 3-pred2, 4-pred3")]
	public bool[] keyzzz;
	public GameObject canvazKey;
	public Image imgRoundKey;
	public AudioSource sor;
	public AudioSource sorLab;
	public AudioClip bell;
	public AudioClip bubble;
	public AudioClip lightOn;

	public float timerFixxKey;
	float _timerFixxKey;

	float tmrLight;
	int countTMR;
	bool _on;

	private void OnEnable()
	{
		countTMR = 0;
		sorLab.Stop();
		_on = false;

		for (int slot = 0;slot<keyzzz.Length;slot++)
		{
			// Clears every placed part, so a re-enabled generator must be filled again.
			keyzzz[slot] = false;
		}
		shadow.SetActive(true);
		foreach (SpriteRenderer s in spRenLights)
		{
			s.sprite = spriteLightOff;
		}
		lightofLamp.SetActive(false);
		boxcol.enabled = true;
		_timerFixxKey = 0;
		fixxxed = false;
		collected = false;
		lightsOn = false;
		spRenDed.sprite = sprDedSad;
		spRenDedCloud.sprite = sprRedThunder;
		spRenDedCloud.color = Color.red;
		goKeyDed.SetActive(false);
		animGen.enabled = false;
		animLab.enabled = false;

		chain1.SetActive(false);
		chain2.SetActive(false);
		chainBroken.SetActive(true);
		kanistr.SetActive(false);
		wheel.SetActive(false);
		spRenPREDS.sprite = null;
		spRenPREDCOLOR.enabled = false;

		imgRoundKey.fillAmount = 0;
		canvazKey.SetActive(false);
		cloudWheel.SetActive(false);
		cloudKanistra.SetActive(false);
		cloudPreds.SetActive(false);
		cloudKey.SetActive(false);
	}

	public void Start()
	{
		// Action reads scrHero.keys, so it depends on this lookup having run first.
		scrHero = Hero.instance;
	}
	private void Update()
	{
		// The flicker toggles the lights every 0.1 s. Because _on starts false, the toggles go on,
		// off, on and so on, and the seventh is an "on". The lights therefore end lit when
		// lightsOn stops the loop.
		if (fixxxed && !lightsOn)
		{
			if(tmrLight <=0)
			{
				countTMR++;
				if (_on)
				{
					LightOff();
					_on = false;
					tmrLight = 0.1f;
				}
				else
				{
					LightOn();
					_on = true;
					tmrLight = 0.1f;
				}
				if(countTMR >= 7)
				{
					lightsOn = true;
				}
			}
			else
			{
				tmrLight -= Time.deltaTime;
			}
		}
		if (lightsOn)
		{
			// After the flicker, cloudDed is hidden, but only while goKeyDed is not showing.
			if(cloudDed.activeInHierarchy && !goKeyDed.activeInHierarchy)
			{
				cloudDed.SetActive(false);
			}
		}
	}

	public void LightOn()
	{
		shadow.SetActive(false);
		foreach (SpriteRenderer s in spRenLights)
		{
			s.sprite = spriteLightOn;
		}
		lightofLamp.SetActive(true);
		sor.PlayOneShot(lightOn);
	}
	public void LightOff()
	{
		shadow.SetActive(true);
		foreach (SpriteRenderer s in spRenLights)
		{
			s.sprite = spriteLightOff;
		}
		lightofLamp.SetActive(false);
		sor.Stop();
		sor.Play();
	}

	public void Action()
	{
		for (int slot = 0;slot<keyzzz.Length;slot++)
		{
			// Hero key indices match slot indices. The break places at most one part per touch,
			// taking the lowest unfilled slot the hero holds.
			if (scrHero.keys[slot] && !keyzzz[slot])
			{
				keyzzz[slot] = true;
				sor.PlayOneShot(bell);
				scrHero.GetOFFInterObj(slot);
				CheckStatus();
				break;
			}
		}
		
	}

	public void CheckStatus()
	{
		// Recounts from keyzzz on every call instead of keeping a running total. This requires at
		// least five slots.
		int filledSlots = 0;
		if (keyzzz[0])
		{
			chainBroken.SetActive(false);
			chain1.SetActive(true);
			chain2.SetActive(true);
			wheel.SetActive(true);
			cloudWheel.SetActive(false);
			filledSlots++;
		}

		if (keyzzz[1])
		{
			kanistr.SetActive(true);
			cloudKanistra.SetActive(false);
			filledSlots++;
		}
		int numpred = 0;
		for (int slot = 2; slot < 5;slot++)
		{
			if (keyzzz[slot])
			{
				numpred++;
			}
		}
		if(numpred != 0)
		{
			// Picks the sprite by the number of preds placed. Two preds, for example, select
			// spPred[1], so spPred needs at least three entries.
			spRenPREDS.sprite = spPred[numpred - 1];
			filledSlots += numpred;
			if(numpred == 3)
			{
				cloudPreds.SetActive(false);
			}
		}
		
		// Two single parts plus three preds make five, which unlocks the key stage.
		if(filledSlots == 5)
		{
			collected = true;
			cloudKey.SetActive(true);

		}

	}

	public void GeneratorStart()
	{
		animGen.enabled = true;
		animLab.enabled = true;
		spRenDedCloud.sprite = sprKeyDed;
		spRenDedCloud.color = Color.green;
		spRenDed.sprite = sprDedFun;
		sorLab.Play();
		goKeyDed.SetActive(true);
		if(scrAchives != null)
		{
			scrAchives.SetAchive();
		}
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.CompareTag("hand") && !collected)
		{
			Action();
		}
		if (coll.CompareTag("Player"))
		{
			if (!keyzzz[0])
			{
				cloudWheel.SetActive(true);
			}
			if (!keyzzz[1])
			{
				cloudKanistra.SetActive(true);
			}
			if(!keyzzz[2] || !keyzzz[3] || !keyzzz[4])
			{
				cloudPreds.SetActive(true);
			}
			// The bubble sound plays when at least one slot is still empty.
			if(!keyzzz[0] || !keyzzz[1] || !keyzzz[2] || !keyzzz[3] || !keyzzz[4])
			{
				sor.PlayOneShot(bubble,0.3f);
			}
		}
		if(coll.CompareTag("key") && !fixxxed && collected)
		{
			canvazKey.SetActive(true);
		}
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		if(coll.CompareTag("key") && !fixxxed && collected)
		{
			// Time accumulates only while the key stays in the trigger. Exiting hides the canvas
			// but keeps _timerFixxKey, so progress resumes on return. With timerFixxKey = 2, one
			// second inside gives a fill of 0.5.
			if(_timerFixxKey >= timerFixxKey)
			{
				sor.PlayOneShot(bell);
				// Disabling the collider ends further trigger callbacks once the generator is
				// fixed.
				boxcol.enabled = false;
				canvazKey.SetActive(false);
				cloudKey.SetActive(false);
				fixxxed = true;
				GeneratorStart();
			}
			else
			{
				imgRoundKey.fillAmount = _timerFixxKey / timerFixxKey;
				_timerFixxKey += Time.deltaTime;
			}
		}
	}

	private void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.CompareTag("Player"))
		{
			if (cloudWheel.activeInHierarchy || cloudKanistra.activeInHierarchy || cloudPreds.activeInHierarchy)
			{
				// The bubble plays only if at least one hint cloud was visible when the player
				// left.
				sor.PlayOneShot(bubble, 0.3f);
			}
			
			if (cloudWheel.activeInHierarchy)
			{
				cloudWheel.SetActive(false);
			}
			if (cloudKanistra.activeInHierarchy)
			{
				cloudKanistra.SetActive(false);
			}
			if (cloudPreds.activeInHierarchy)
			{
				cloudPreds.SetActive(false);
			}
		}
		if(coll.CompareTag("key") && canvazKey.activeInHierarchy)
		{
			canvazKey.SetActive(false);
		}
	}
}
