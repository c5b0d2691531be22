/*
 * Drives an office scene's workstations and props. SetState writes one pose number to two Animator
 * parameters and shows or hides each station's objects and audio for poses 0 to 2. OnEnable resets
 * the scene to pose 0 and re-arms the trigger, and the first contact from a Player-tagged collider
 * then moves it to pose 1 once. The public methods with no callers here each play a clip or swap a
 * sprite on one station. Update blinks four objects on their own random timers.
 */
using UnityEngine;

public class MainOffice : MonoBehaviour {
	public Animator anim;
	/// <summary>
	/// Holds the last value passed to SetState. It is written after the switch, so a value other
	/// than 0 to 2 is still recorded and sent to the Animator, though no objects change.
	/// </summary>
	public int state;
	/// <summary>
	/// Limits the trigger to one switch to pose 1 per enable. OnEnable clears it again.
	/// </summary>
	private bool entered;


	[Header ("Common>>>>>>>>>>>>>>>>>>>>>>>")]
	public AudioClip[] applod;
	[Header ("Common>>>>>>>>>>>>>>>>>>>>>>>")]
	public AudioClip[] applod2;
	public AudioClip sndListShot;
	public AudioClip sndListLong;
	public AudioSource sorCommon;

	[Header ("PC1>>>>>>>>>>>>>>>>>>>>>>>")]
	public GameObject[] arms_pc1;
	public SpriteRenderer sprPC1;
	public SpriteRenderer sprHead;
	public Sprite[] textes;
	public AudioSource sorPC1;

	[Header ("PC2>>>>>>>>>>>>>>>>>>>>>>>")]
	public SpriteRenderer sprKosink;
	public Sprite[] kossprites;
	public GameObject handworc;
    public GameObject handpil;
    public GameObject handNapil;
    public GameObject han;
	public GameObject monitor;
    public AudioSource sorPC2;
    public AudioClip sndNapil1;
    public AudioClip sndNapil2;
    public AudioClip sndPfff;

    [Header ("PC3>>>>>>>>>>>>>>>>>>>>>>>")]
	public GameObject bsod_PC3;

	[Header ("PC4>>>>>>>>>>>>>>>>>>>>>>>")]
	public GameObject bsod_PC4;
	public GameObject loading;
	public GameObject textscrin;
	public GameObject handwork;
    public GameObject handfist;
    public AudioSource sorPC4;
	public AudioClip sndHrap;
	public AudioClip sndTaping;
	public AudioClip sndHitKlava;
	public AudioClip sndHitMonik;
	public AudioClip sndPicBIOS;
	public SpriteRenderer sprPC4;

    [Header ("PC5>>>>>>>>>>>>>>>>>>>>>>>")]
	public GameObject dnldng;
	[Header ("PC5>>>>>>>>>>>>>>>>>>>>>>>")]
	public GameObject bossmonitor;
	public SpriteRenderer sprHead5;
	public AudioSource sorPC5;

	[Header ("Place№1>>Buhoy>>>>>>>>>>>>>>>>>>>>>")]
	public AudioSource sorPlace1;
	public AudioClip sndHmmm;

	[Header ("Place№2>>Taper>>>>>>>>>>>>>>>>>>>>>")]
	public AudioSource sorPlace2;
	public GameObject gudok;
	public AudioClip sndReloadRoll;
	public AudioClip sndVjuh;
	public AudioClip sndPaperCrack;
	public AudioClip sndPaperHit;
	public AudioClip sndGudok;

	[Header ("Place№3>>Editor>>>>>>>>>>>>>>>>>>>>>")]
	public AudioSource sorPlace3;
	public AudioClip sndEditorLine;

	[Header ("Place№4>>Stamper>>>>>>>>>>>>>>>>>>>>>")]
	public AudioSource sorPlace4;
	public AudioClip sndStamp;
	
	[Header ("Place№5>>Writer>>>>>>>>>>>>>>>>>>>>>")]
	public AudioSource sorPlace5;
	
	public GameObject morg1;
	public GameObject morg2;
	public GameObject morg3;
	public GameObject morg4;
	/// <summary>
	/// Countdown in seconds for each blinker. At zero or below, the next Update flips that blinker,
	/// so the Inspector's starting values set when each first blink happens.
	/// </summary>
	public float timer1;
	public float timer2;
	public float timer3;
	public float timer4;
	/// <summary>
	/// Tracks whether the matching morg object is shown by its blink cycle. It starts false, so the
	/// first expiry shows the object.
	/// </summary>
	bool mig1;
	bool mig2;
	bool mig3;
	bool mig4;

	void OnEnable() {
		entered = false;
		SetState (0);
	}

	public void SetState(int _state){
		// The same number goes to a float and an int parameter, so Animator transitions can test
		// either one.
		anim.SetFloat ("stt", _state);
		anim.SetInteger ("sttint", _state);
		switch (_state){
		case 0:
			// Every element of arms_pc1 is switched off before the pose's arm objects are turned
			// on, so one state never leaves another's arms showing. State 0 needs at least 1 element,
			// state 1 at least 2 and state 2 at least 4.
			foreach(GameObject g in arms_pc1) g.SetActive(false);
			arms_pc1[0].SetActive(true);

			sorPC1.Stop();
			// The head sprites use sorting order 14 here and 24 in poses 1 and 2. The higher order
			// draws them over renderers ordered between those values.
			sprHead.sortingOrder = 14;
			handworc.SetActive(false);
			handpil.SetActive(true);
			handNapil.SetActive(true);
			han.SetActive(false);
            monitor.SetActive(false);
			bsod_PC3.SetActive(false);
			bsod_PC4.SetActive(false);
			loading.SetActive(false);
			textscrin.SetActive(false);
			handwork.SetActive(false);
			handfist.SetActive(true);
			sorPC4.clip = sndHrap;
			sorPC4.Play ();

			dnldng.SetActive(false);
			sprHead5.sortingOrder = 14;
			bossmonitor.SetActive(false);


			gudok.SetActive(false);
			break;
		// sorPC4 is stopped but keeps sndHrap as its clip from pose 0. sorPC1 is left as it is,
		// and sorCommon plays whatever clip it already holds.
		case 1:
			sorCommon.Play();
			foreach(GameObject g in arms_pc1) g.SetActive(false);
			arms_pc1[1].SetActive(true);

			sprHead.sortingOrder = 24;
			handworc.SetActive(true);
			handpil.SetActive(false);
			handNapil.SetActive(false);
			han.SetActive(true);
            monitor.SetActive(false);

			bsod_PC3.SetActive(false);
			bsod_PC4.SetActive(false);
			loading.SetActive(false);
			textscrin.SetActive(false);
			handwork.SetActive(false);
			handfist.SetActive(true);
			sorPC4.Stop ();

			dnldng.SetActive(false);
			sprHead5.sortingOrder = 24;
			bossmonitor.SetActive(false);



			// The gudok object is shown only in this pose. Stopping sorPlace2 cuts any looping
			// clip on it that Place2_StartTapeSound started.
			gudok.SetActive(true);
			sorPlace2.Stop();
			break;
		// This case leaves loading, textscrin, handwork, handfist and bsod_PC4 untouched. They
		// keep what the previous pose set, which is hidden, hidden, hidden, shown and hidden after
		// pose 0 or 1.
		case 2:
			foreach(GameObject g in arms_pc1) g.SetActive(false);
			arms_pc1[2].SetActive(true);
			arms_pc1[3].SetActive(true);

			sorPC1.Play();
			sprHead.sortingOrder = 24;
			handworc.SetActive(true);
			handpil.SetActive(false);
			handNapil.SetActive(false);
			han.SetActive(true);
            monitor.SetActive(true);
			bsod_PC3.SetActive(true);
			sorPC4.clip = sndTaping;
			// The clip is swapped and the source stopped, so a later PC4_StartTape plays typing
			// instead of snoring.
			sorPC4.Stop ();

			dnldng.SetActive(true);
			sprHead5.sortingOrder = 24;
			bossmonitor.SetActive(true);

			gudok.SetActive(false);
			break;
		}
		state = _state;
	}

	void Start () {
		
	}


    /// <summary>
    /// Only objects tagged Player count. Later entries are ignored until the component is enabled
    /// again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D co) {
        if (co.gameObject.CompareTag("Player")) {
	        if (!entered){  
	        	SetState (1);
	        	entered = true;
	        }
        }
    }

	void Update () {
		// Each blinker shows its object for 0.2 s, then hides it for a random 1 to 5.2 s. The
		// decrement sits in the else branch, so a flip frame subtracts nothing and any overshoot
		// is dropped. For example, 0.01 s left minus a 0.016 s frame gives -0.006, and the next
		// frame flips.
		if (timer1 <= 0) {
			if (!mig1) {
				morg1.SetActive (true);
				mig1 = true;
				timer1 = 0.2f;
			} else {
				morg1.SetActive (false);
				mig1 = false;
				// The int 1 converts to float, so Random.Range takes its float overload and can
				// return any value from 1 to 5.2, both ends included.
				timer1 = Random.Range (1, 5.2f);
			}
		} else {
			timer1 -= Time.deltaTime;
		}

		if (timer2 <= 0) {
			if (!mig2) {
				morg2.SetActive (true);
				mig2 = true;
				timer2 = 0.2f;
			} else {
				morg2.SetActive (false);
				mig2 = false;
				timer2 = Random.Range (1, 5.2f);
			}
		} else {
			timer2 -= Time.deltaTime;
		}

		if (timer3 <= 0) {
			if (!mig3) {
				morg3.SetActive (true);
				mig3 = true;
				timer3 = 0.2f;
			} else {
				morg3.SetActive (false);
				mig3 = false;
				timer3 = Random.Range (1, 5.2f);
			}
		} else {
			timer3 -= Time.deltaTime;
		}

		if (timer4 <= 0) {
			if (!mig4) {
				morg4.SetActive (true);
				mig4 = true;
				timer4 = 0.2f;
			} else {
				morg4.SetActive (false);
				mig4 = false;
				timer4 = Random.Range (1, 5.2f);
			}
		} else {
			timer4 -= Time.deltaTime;
		}
	}

	public void PC1_SetRandText(){
		// The int overload of Random.Range leaves out its upper bound, so the index runs from 0 to
		// Length - 1. An empty textes array makes the index 0 out of range. PC4_SetRandText draws
		// from the same array.
		sprPC1.sprite = textes [Random.Range (0, textes.Length)];
	}

	public void PC1_Applodisment(){
		// PC1, PC4, Place1, Place4 and Place5 draw from applod. PC2, PC5, Place2 and Place3 draw
		// from applod2.
		sorPC1.PlayOneShot (applod [Random.Range (0, applod.Length)]);
	}

	public void PC2_SetRandKosinka(){
		sprKosink.sprite = kossprites [Random.Range (0, kossprites.Length)];
	}

	public void PC2_Applodisment(){
		sorPC2.PlayOneShot (applod2 [Random.Range (0, applod2.Length)]);
	}

    public void PC2_Nap_1()
    {
        // The 0.5 volume scale plays this clip at half of sorPC2's volume. PC2_Nap_2 does the
        // same.
        sorPC2.PlayOneShot(sndNapil1, 0.5f);
    }
    public void PC2_Nap_2()
    {
        sorPC2.PlayOneShot(sndNapil2, 0.5f);
    }

    public void PC2_Nap_Pfff()
    {
        sorPC2.PlayOneShot(sndPfff);
    }


    public void PC4_Applodisment(){
		sorPC4.PlayOneShot (applod [Random.Range (0, applod.Length)]);
	}

	public void PC4_SetRandText(){
		sprPC4.sprite = textes [Random.Range (0, textes.Length)];
	}
	public void PC4_Hit_Klava(){
		sorPC4.PlayOneShot (sndHitKlava);
	}

	public void PC4_Hit_Monik(){
		sorPC4.PlayOneShot (sndHitMonik);
	}

	/// <summary>
	/// Plays whatever clip sorPC4 holds: sndTaping after pose 2, or sndHrap after poses 0 and 1.
	/// </summary>
	public void PC4_StartTape(){
		sorPC4.Play();
	}
	public void PC4_StopTape(){
		sorPC4.Stop();
	}

	public void PC4_PicBIOS(){
		sorPC4.PlayOneShot (sndPicBIOS);
	}

	public void PC5_Applodisment(){
		sorPC5.PlayOneShot (applod2 [Random.Range (0, applod2.Length)]);
	}


	public void Place1_Applodismentos(){
		sorPlace1.PlayOneShot (applod [Random.Range (0, applod.Length)]);
	}

	public void Place1_Hmmm(){
		sorPlace1.PlayOneShot (sndHmmm);
	}

	/// <summary>
	/// Plays the clip assigned to sorPlace1 in the Inspector. Place1_HrapOff stops that clip.
	/// </summary>
	public void Place1_HrapOn(){
		sorPlace1.Play ();
	}

	public void Place1_HrapOff(){
		sorPlace1.Stop ();
	}

	public void Place2ReloadRoll(){
		// The Stop first ends a clip started by Place2_StartTapeSound, and then the reload sound
		// plays as a one-shot.
		sorPlace2.Stop();
		sorPlace2.PlayOneShot (sndReloadRoll);
	}

	public void Place2_CrackPaper(){
		sorPlace2.PlayOneShot (sndPaperCrack);
	}

	public void Place2_Vjuh(){
		sorPlace2.PlayOneShot (sndVjuh);
		// Also fires the paperfly trigger on the Animator that SetState drives, so the sound and
		// the animation start on the same call.
		anim.SetTrigger ("paperfly");
	}

	public void Place2_PaperHit(){
		sorPlace2.PlayOneShot (sndPaperHit);
	}

	public void Place2_StartTapeSound(){
		sorPlace2.Play ();
	}

	public void Place2_TriggerPaperHit(){
		// Only fires the Animator's awake trigger. No clip is played here.
		anim.SetTrigger ("awake");
	}

	/// <summary>
	/// sndListShot is shared with the ListShort methods of places 3 to 5, each on its own source.
	/// </summary>
	public void Place2_ListShot(){
		sorPlace2.PlayOneShot (sndListShot);
	}

	public void Place2_Gudok(){
		sorPlace2.PlayOneShot (sndGudok);
	}

	public void Place2_Applodismentos(){
		sorPlace2.PlayOneShot (applod2 [Random.Range (0, applod2.Length)]);
	}
	public void Place3_ListLong(){
		sorPlace3.PlayOneShot (sndListLong);
	}
	public void Place3_ListShort(){
		sorPlace3.PlayOneShot (sndListShot);
	}

	public void Place3_Lined(){
		sorPlace3.PlayOneShot (sndEditorLine);
	}

	public void Place3_Applodismentos(){
		sorPlace3.PlayOneShot (applod2 [Random.Range (0, applod2.Length)]);
	}

	public void Place4_ListLong(){
		sorPlace4.PlayOneShot (sndListLong);
	}
	public void Place4_ListShort(){
		sorPlace4.PlayOneShot (sndListShot);
	}

	public void Place4_Stamp(){
		sorPlace4.PlayOneShot (sndStamp);
	}

	public void Place4_Applodismentos(){
		sorPlace4.PlayOneShot (applod [Random.Range (0, applod.Length)]);
	}


	public void Place5_ListLong(){
		sorPlace5.PlayOneShot (sndListLong);
	}
	public void Place5_ListShort(){
		sorPlace5.PlayOneShot (sndListShot);
	}

	public void Place5_Applodismentos(){
		sorPlace5.PlayOneShot (applod [Random.Range (0, applod.Length)]);
	}
}
