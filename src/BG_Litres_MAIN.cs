/*
 * Runs a two-barrel measuring puzzle in which buttons fill, empty or pour between a left barrel
 * holding up to 4 and a right one holding up to 7, and a total of 6 marks it solved. After
 * solving, button 5 starts a colour phase where twelve colour presses reach state 2, which hands
 * control back to scrMain. PushTheButton changes the counts and starts timers, and FixedUpdate
 * eases the liquid, gauges and pump arrow toward values from the tables.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG_Litres_MAIN : MonoBehaviour
{
	public ParticleSystem[] ps_litres;
	public ParticleSystem[] psColor;
	public BigGunovoMAIN scrMain;
	public Animator animThis;
	public bool solved;
	/// <summary>
	/// Slots used here: 0–9 for the barrel buttons, 10 for the pump arrow, 11 for colours, and
	/// 16–18 for the pitch-controlled mechanism sounds.
	/// </summary>
	public AudioSource[] sors;
	public AudioClip sndShelk, sndRing, sndColor, sndButDownUp, sndAmoBulCol;

	public Transform arrow;
	public Transform arrow2;
	public Transform arrowPump;
	public int everyframe;
	int evrfrm;
	[Header("====")]
	public int state;
	public SpriteRenderer sprenLiquidLeft;
	public SpriteRenderer sprenLiquidRight;
	public SpriteRenderer sprenekranTV;
	public SpriteRenderer sprenekranTV2;
	public SpriteRenderer sprenText2;
	public SpriteRenderer sprenManom;
	public SpriteRenderer sprenGreenLight;
	public Transform limit;
	public Transform startpos;
	public float textspeed;
	public Sprite sprTV_1;
	public Sprite sprTV_2;
	/// <summary>
	/// Liquid widths are indexed by barrelLeft, so this needs at least 5 entries (0–4); rightnums
	/// likewise needs 8 (0–7).
	/// </summary>
	public float[] leftnums;
	public float[] rightnums;
	/// <summary>
	/// Gauge angles are indexed by barrelBoth, which can reach 11 (4 + 7), so at least 12 entries
	/// are needed.
	/// </summary>
	public float[] arrowang;
	public int barrelLeft;
	public int barrelRight;
	public int barrelBoth;
	public bool toLeftPump;
	public bool arrowAct;
	public bool action;
	float tmrArr;
	float arrPumpAng;
	float tmrActing;
	public Transform[] rotators;
	public Transform curRot;
	public int countcolor;
	public Translator scrTranslator;

	void OnEnable ()
	{
		solved = false;
		// Every enable resets the puzzle to state 0 and clears solved, so the ring and the
		// translator flag can fire again.
		SET_STATE(0);
	}

	#region sound
	public void A_SND_Mech_Play (int num)
	{
		sors[num].Play();
	}
	public void A_Pitch_Mech (float _ptch)
	{
		sors[18].pitch = _ptch;
	}
	public void A_SND_Mech_Stop (int num)
	{
		sors[num].Stop();
	}
	public void SndPlay (int num)
	{
		sors[num].Play();
	}
	public void SND_AMBULCOLLIS ()
	{
		sors[17].PlayOneShot(sndAmoBulCol);
	}
	public void A_Pitch_AmmoBull (float _ptch)
	{
		sors[16].pitch = _ptch;  //kolochniy
		sors[17].pitch = _ptch;  //kokil
	}
	public void SndButton (int num)
	{
		sors[num].PlayOneShot(sndButDownUp);
	}

	#endregion

	#region MAIN FSM
	public void SET_STATE (int num)
	{
		state = num;
		switch (state)
		{
			// Points the pump back to the right and empties both barrels, setting the liquid
			// straight to fixed widths with no animation.
			case 0:
				sprenekranTV.sprite = sprTV_2;
				arrowPump.rotation = Quaternion.identity;
				arrPumpAng = 0;
				toLeftPump = false;
				arrowAct = false;
				sprenLiquidLeft.size = new Vector2(0.7562345f, sprenLiquidLeft.size.y);
				sprenLiquidRight.size = new Vector2(0.7776791f, sprenLiquidRight.size.y);
				barrelLeft = 0; barrelRight = 0;
				curRot = rotators[0];
				break;
			case 1:
				countcolor = 0;
				animThis.SetTrigger("go");
				ps_litres[6].Play();
				break;
			case 2:
				animThis.SetTrigger("go");
				scrMain.SetState(1);
				break;
		}
	}

	//визуальные эффекты, измерительная аппаратура
	void FixedUpdate ()
	{
		evrfrm++;
		if (evrfrm == everyframe)
		{
			sprenManom.color = new Color(1f, 1f, 1f, Random.Range(0f, 0.25f));
			sprenekranTV.color = new Color(1f, 1f, 1f, Random.Range(0.7f, 1f));
			sprenekranTV2.color = new Color(1f, 1f, 1f, Random.Range(0.7f, 1f));
			sprenText2.color = new Color(1f, 1f, 1f, Random.Range(0.8f, 1f));
			// Translate moves the strip along its own x axis, but the reset tests world y, so it
			// only loops if that axis carries it toward limit.
			if (sprenText2.transform.position.y < limit.position.y)
			{sprenText2.transform.Translate(textspeed, 0f, 0f);}
			else
			{sprenText2.transform.position = startpos.position;}
			sprenGreenLight.color = new Color(sprenGreenLight.color.r, sprenGreenLight.color.g, sprenGreenLight.color.b, Random.Range(0.7f, 1f));
			evrfrm = 0;
		}

		if (arrowAct)
		{
			// The pump arrow eases toward arrPumpAng for tmrArr seconds and then snaps there with
			// a click; with a 0.02 s step the factor is 0.06, leaving about 4.5% of the gap after
			// one second.
			if (tmrArr <= 0)
			{
				arrowAct = false;
				arrowPump.rotation = Quaternion.Euler(0f, 0f, arrPumpAng);
				sors[10].PlayOneShot(sndShelk);
			}
			else
			{
				tmrArr -= Time.fixedDeltaTime;
				arrowPump.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(arrowPump.rotation.eulerAngles.z, arrPumpAng, 3f * Time.fixedDeltaTime));
			}
		}

		if (action)
		{
			// The liquid widths and both gauges ease the same way; when the time runs out only the
			// widths snap, and the idle jitter below takes over the arrows.
			if (tmrActing > 0)
			{
				tmrActing -= Time.fixedDeltaTime;
				sprenLiquidLeft.size = new Vector2(Mathf.Lerp(sprenLiquidLeft.size.x, leftnums[barrelLeft], 3f * Time.fixedDeltaTime), sprenLiquidLeft.size.y);
				sprenLiquidRight.size = new Vector2(Mathf.Lerp(sprenLiquidRight.size.x, rightnums[barrelRight], 3f * Time.fixedDeltaTime), sprenLiquidRight.size.y);
				curRot.Rotate(0f, 0f, 15f);
				arrow.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(arrow.rotation.eulerAngles.z, arrowang[barrelBoth], 3f * Time.fixedDeltaTime));
				arrow2.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(arrow2.rotation.eulerAngles.z, arrowang[barrelBoth], 3f * Time.fixedDeltaTime));
			}
			else
			{
				sprenLiquidLeft.size = new Vector2(leftnums[barrelLeft], sprenLiquidLeft.size.y);
				sprenLiquidRight.size = new Vector2(rightnums[barrelRight], sprenLiquidRight.size.y);
				action = false;
			}
		}
		else
		{
			// When idle, both gauge arrows jitter randomly within about 3 degrees of the angle for
			// the current total.
			arrow.rotation = Quaternion.Euler(0f, 0f, Random.Range(arrowang[barrelBoth] - 3f, arrowang[barrelBoth] + 3.01f));
			arrow2.rotation = Quaternion.Euler(0f, 0f, Random.Range(arrowang[barrelBoth] - 3f, arrowang[barrelBoth] + 3.01f));
		}
	}
	#region Control:
	/// <summary>
	/// Buttons 0 and 1 empty and fill the left barrel, 3 and 4 fill and empty the right, 2 pours in
	/// the pump direction, 5 starts the colour phase, 6 turns the pump and 7–10 are colours; a
	/// press that changes nothing plays no effect.
	/// </summary>
	public void PushTheButton (int num)
	{
		switch (num)
		{
			case 0:
				if (barrelLeft != 0)
				{
					ps_litres[0].Play();
					curRot = rotators[0];
					barrelLeft = 0;
					action = true;
					tmrActing = 1f;
					sors[0].Play();
					sors[5].Play();
				}
				break;
			case 1:
				if (barrelLeft != 4)
				{
					ps_litres[1].Play();
					curRot = rotators[1];
					barrelLeft = 4;
					action = true;
					tmrActing = 1f;
					sors[1].Play();
					sors[6].Play();
				}
				break;
			case 2:
				if (toLeftPump)
				{
					// Pouring moves as much as fits and leaves the rest: left 1 and right 7 poured
					// left make 8, so the right keeps 8 − 4 = 4 and the left is capped at 4.
					if (barrelLeft != 4 && barrelRight != 0)
					{
						barrelLeft += barrelRight;
						if (barrelLeft >= 4)
						{
							barrelRight = barrelLeft - 4;
							barrelLeft = 4;
						}
						else
						{
							barrelRight = 0;
						}
						ps_litres[2].Play();
						curRot = rotators[2];
						action = true;
						tmrActing = 1f;
						sors[2].Play();
						sors[6].Play();
					}
				}
				else
				{
					// Rightward the cap is 7: left 4 poured into right 5 makes 9, so the left
					// keeps 2 and the right holds 7.
					if (barrelLeft != 0 && barrelRight != 7)
					{
						barrelRight += barrelLeft;
						if (barrelRight >= 7)
						{
							barrelLeft = barrelRight - 7;
							barrelRight = 7;
						}
						else
						{
							barrelLeft = 0;
						}
						ps_litres[3].Play();
						curRot = rotators[2];
						action = true;
						tmrActing = 1f;
						sors[2].Play();
						sors[7].Play();
					}
				}
				break;
			case 3:
				if (barrelRight != 7)
				{
					ps_litres[4].Play();
					curRot = rotators[3];
					barrelRight = 7;
					action = true;
					tmrActing = 1f;
					sors[3].Play();
					sors[7].Play();
				}
				break;
			case 4:
				if (barrelRight != 0)
				{
					ps_litres[5].Play();
					curRot = rotators[4];
					barrelRight = 0;
					action = true;
					tmrActing = 1f;
					sors[4].Play();
					sors[8].Play();
				}
				break;
			case 5:
				// Works only after solving; both barrels are emptied, so the light turns yellow,
				// but solved stays true.
				if (state == 0 && solved)
				{
					barrelRight = 0; barrelLeft = 0;
					curRot = rotators[2];
					action = true;
					tmrActing = 1f;
					sors[9].Play();
					SET_STATE(1);
				}
				break;
			case 6:
				ChangePumpDirect();
				break;
			case 7: //светится цвет 1
				if (state == 1)
				{
					sors[11].PlayOneShot(sndColor);
					psColor[0].Play();
					Counting();
				}
				break;
			case 8: //светится цвет 2
				if (state == 1)
				{
					sors[11].PlayOneShot(sndColor);
					psColor[1].Play();
					Counting();
				}
				break;
			case 9: //светится цвет 3
				if (state == 1)
				{
					sors[11].PlayOneShot(sndColor);
					psColor[2].Play();
					Counting();
				}
				break;
			case 10: //светится цвет 4
				if (state == 1)
				{
					sors[11].PlayOneShot(sndColor);
					psColor[3].Play();
					Counting();
				}
				break;
		}
		// Runs after every call, even one that changed nothing: a total of 6 turns the light
		// green, more turns it red and less yellow, while the ring only sounds on the first solve
		// since enable.
		barrelBoth = barrelLeft + barrelRight;
		if (barrelBoth == 6)			//game end
		{
			sprenGreenLight.color = Color.green;
			if (!solved)
			{
				sors[9].PlayOneShot(sndRing);
				if (scrTranslator != null)
				{
					scrTranslator.notchangeHintSprite = true;
				}
				solved = true;
			}


		}
		else if (barrelBoth > 6)	//high
		{
			sprenGreenLight.color = Color.red;
		}
		else											//low
		{
			sprenGreenLight.color = Color.yellow;
		}
	}
	public void Counting ()
	{
		countcolor++;
		// The twelfth press moves on to state 2; PushTheButton counts colour presses only in state
		// 1, so later presses are not counted.
		if (countcolor >= 12)
		{
			SET_STATE(2);
		}
	}
	/// <summary>
	/// Toggles the direction that button 2 pours in, and sets the screen sprite, the target angle
	/// and a 1 s timer that FixedUpdate uses to animate the arrow.
	/// </summary>
	public void ChangePumpDirect ()
	{
		if (toLeftPump)
		{//to right
			sprenekranTV.sprite = sprTV_2;
			arrPumpAng = 0;
		}
		else
		{//to left
			sprenekranTV.sprite = sprTV_1;
			arrPumpAng = 180f;
		}
		tmrArr = 1f;
		toLeftPump = !toLeftPump;
		sors[10].Play();
		arrowAct = true;
	}
	#endregion
	#endregion
}
