/*
 * Runs a boardable 2D helicopter as a set of flags that must be completed in order. Holding the
 * key in the trigger fills a round meter and sets fixxxed; a hand contact while the hero holds key
 * slot 2 sets loaded; a later hand contact with both set swaps the hero for the seated figure and
 * starts flight. While working, FixedUpdate eases thrust, propeller spin, engine pitch and rotor
 * alpha toward targets picked from the Vertical, Horizontal and Run axes, then applies them as
 * forces; otherwise it winds them down. Damage and repair move life between 0 and 1, and
 * StartWorking and StopWorking both arm a one-second cooldown before Action can exit.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player-boardable helicopter. The player fixes it with the key, loads the canister, then boards
/// with the hand; a "train" trigger later shuts it down for good, and 31 hammer hits free the
/// jetpack.
/// </summary>
public class HelicopterUnderground : MonoBehaviour
{
	/// <summary>
	/// True while the player flies it; FixedUpdate applies input-driven forces only in this state,
	/// and OnEnable reads it to match the lights, colliders and smoke direction.
	/// </summary>
	public bool working;

	/// <summary>
	/// Set when the key meter fills in OnTriggerStay2D; only SetStartSets clears it, so repair
	/// progress survives re-enabling after stage 0.
	/// </summary>
	public bool fixxxed;

	public bool loaded;

	/// <summary>
	/// Gates the Action exit in Update; it is false for tmroutin seconds after each boarding or
	/// leaving.
	/// </summary>
	public bool canenter;

	/// <summary>
	/// 1 is full health and 0 is destroyed; the value is written straight into the life bar's
	/// fillAmount.
	/// </summary>
	public float life;

	public Image imgLifeBar;

	/// <summary>
	/// Guards Damaging, Repairing and Death; Death clears it, so every later call to those three
	/// does nothing.
	/// </summary>
	public bool live;

	/// <summary>
	/// Set once by the train trigger; it blocks boarding and loading, lets the hero leave, and
	/// opens the hammer stage.
	/// </summary>
	public bool jetready;

	public bool jetpacked;

	public bool fallen;

	public int hamerlives;

	public ParticleSystem psSmoke;

	public ParticleSystem psExplode;

	public ParticleSystem psExplodeElektro;

	public Rigidbody2D rb;

	public Transform prop_lit;

	public Transform prop_big;

	public Transform heroPosOut;

	public SpriteRenderer sprenLight;

	public SpriteRenderer sprenCircleBig;

	public SpriteRenderer sprenCircleLit;

	/// <summary>
	/// Rotor-circle alpha as a byte-scale value, because FixedUpdate casts it to byte for Color32;
	/// alfaNorm, alfaMax and alfaMin are its targets on the same scale.
	/// </summary>
	public float curAlfa;

	public float alfaNorm;

	public float alfaMax;

	public float alfaMin;

	public Light _light;

	public GameObject lightPack;

	public GameObject jetPackObj;

	public GameObject sprenJetOnBoard;

	/// <summary>
	/// Light flicker period in physics steps; evrfrm is raised before the == test, so 1 flickers
	/// every step and 0 or less never matches.
	/// </summary>
	public int everyframe;

	private int evrfrm;

	public GameObject hero;

	public GameObject heroIn;

	public GameObject heroCamTarget;

	public GameObject helicBar;

	public AudioSource sor;

	public AudioSource sorAlert;

	public AudioClip sndExplode;

	public AudioClip sndExplodeElektro;

	public AudioClip sndAlert;

	public AudioClip sndFixed;

	public AudioClip sndCanistra;

	public AudioClip sndShutDown;

	public AudioClip sndFall;

	public AudioClip[] sndIronHit;

	public float propspeed;

	public float propspeedMax;

	public float propspeedMin;

	public float curPropspeed;

	/// <summary>
	/// Lerp factor used each physics step; for example 0.1 closes a tenth of the remaining gap to
	/// the target per step.
	/// </summary>
	public float speedchanges;

	public float upForce;

	public float upForceMax;

	public float upForceMin;

	public float curUpForce;

	public float pitchNorm;

	public float pitchMax;

	public float pitchMin;

	public float curpitch;

	public float rotNorm;

	public float rotForv;

	public float rotBack;

	public float curRot;

	public float horSpeed;

	public float horSpeedMax;

	public float horSpeedMin;

	public float curhorSpeed;

	/// <summary>
	/// Scaled by 10000 into an upward force on every hammer hit, at any stage.
	/// </summary>
	public float upHitFprce;

	private float stoptmr;

	/// <summary>
	/// Seconds left before canenter turns true again.
	/// </summary>
	private float tmroutin;

	public Collider2D colProp_1;

	public Collider2D colProp_2;

	/// <summary>
	/// Shake period in physics steps, counted by evrfrm2 in the same way as everyframe.
	/// </summary>
	public int everyframe2;

	private int evrfrm2;

	/// <summary>
	/// Random shake strength, scaled in FixedUpdate by how damaged the helicopter is.
	/// </summary>
	public float powershake;

	/// <summary>
	/// Camera near/far while flying; outNear and outFar are used once the hero is back on foot.
	/// </summary>
	public float inNear;

	public float inFar;

	public float outNear;

	public float outFar;

	public GameObject canistra;

	public GameObject uiPanHelic;

	public Hero scrHero;

	public GameObject canvazKey;

	public GameObject canvazCanistra;

	public GameObject canvazHam;

	public Image imgRoundKey;

	public Image imgRoundHam;

	public MainScriptUI scrMain;

	/// <summary>
	/// Wipes repair and loading progress; OnEnable calls it only when the main stage is 0, so later
	/// stages keep both flags.
	/// </summary>
	public void SetStartSets()
	{
		loaded = false;
		fixxxed = false;
		uiPanHelic.SetActive(false);
		imgRoundKey.fillAmount = 0f;
	}

	/// <summary>
	/// Restores the per-flight state each time the object is enabled, while the fixed and loaded
	/// flags carry over unless the stage is 0.
	/// </summary>
	public void OnEnable()
	{
		fallen = false;
		if (!helicBar.activeInHierarchy)
		{
			helicBar.SetActive(true);
		}
		if (scrMain.stage == 0)
		{
			SetStartSets();
		}
		// Shows the canister only if it was already loaded, so the visual matches the kept flag.
		if (loaded)
		{
			canistra.SetActive(true);
		}
		else
		{
			canistra.SetActive(false);
		}
		canvazHam.SetActive(false);
		imgRoundHam.fillAmount = 0f;
		psSmoke.Stop();
		psExplode.Stop();
		psExplodeElektro.Stop();
		life = 1f;
		imgLifeBar.fillAmount = life;
		canenter = true;
		stoptmr = 3f;
		// Propellers start at rest and engine pitch at 0, and FixedUpdate eases them from there;
		// lift starts at its idle value.
		curPropspeed = 0f;
		curUpForce = upForce;
		curhorSpeed = horSpeed;
		curRot = rotNorm;
		curpitch = 0f;
		curAlfa = alfaNorm;
		sor.pitch = curpitch;
		// These use 0–1 float alpha, so both rotor circles start fully transparent.
		sprenCircleBig.color = new Color(1f, 1f, 1f, 0f);
		sprenCircleLit.color = new Color(1f, 1f, 1f, 0f);
		sorAlert.Stop();
		jetready = false;
		jetpacked = false;
		jetPackObj.SetActive(false);
		sprenJetOnBoard.SetActive(true);
		hamerlives = 30;
		// working may still be set from before the object was enabled, so lights, propeller
		// colliders and smoke direction are set the same way StartWorking and StopWorking set
		// them.
		if (working)
		{
			lightPack.SetActive(true);
			colProp_1.enabled = true;
			colProp_2.enabled = true;
			ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = psSmoke.velocityOverLifetime;
			velocityOverLifetime.y = -25f;
		}
		else
		{
			lightPack.SetActive(false);
			colProp_1.enabled = false;
			colProp_2.enabled = false;
			ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = psSmoke.velocityOverLifetime;
			velocityOverLifetime.y = 0f;
		}
	}

	/// <summary>
	/// Drains one unit of life per second of contact, because it runs on every collision-stay step;
	/// for example 0.3 s of scraping takes life from 1 to 0.7.
	/// </summary>
	public void Damaging()
	{
		if (!live)
		{
			return;
		}
		if (life > 0f)
		{
			life -= Time.deltaTime;
			imgLifeBar.fillAmount = life;
			if (life < 0.8f)
			{
				if (!psSmoke.isPlaying)
				{
					psSmoke.Play();
				}
				ParticleSystem.EmissionModule emission = psSmoke.emission;
				// Smoke rises as life falls: life 0.6 gives 30 × 0.4 = 12 particles per second.
				emission.rateOverTime = 30f * (1f - life);
			}
			if (life < 0.4f && !sorAlert.isPlaying)
			{
				sorAlert.Play();
			}
		}
		else
		{
			// Death(0) still sees live as true here, so it does the full explosion itself.
			Death(0);
		}
	}

	/// <summary>
	/// Type 0 is the plain explosion and any other value is the electric one; both call StopWorking
	/// first, which puts the hero back at heroPosOut before Hero.instance.Death runs.
	/// </summary>
	public void Death(int type)
	{
		if (live)
		{
			if (type == 0)
			{
				StopWorking();
				psExplode.Play();
				Hero.instance.Death();
				(Hero.instance.deathHero.activeSelf ? Hero.instance.rbdeathHero : Hero.instance.rbdeathHeroLeft).velocity = new Vector2(rb.velocity.x * 3f, rb.velocity.y);
				sorAlert.Stop();
				sorAlert.PlayOneShot(sndExplode);
				live = false;
			}
			else
			{
				StopWorking();
				// The electric death drops life to 0 at once and sets full smoke, instead of
				// reaching it through Damaging.
				life = 0f;
				psExplodeElektro.Play();
				imgLifeBar.fillAmount = life;
				if (!psSmoke.isPlaying)
				{
					psSmoke.Play();
				}
				sorAlert.Play();
				ParticleSystem.EmissionModule emission = psSmoke.emission;
				emission.rateOverTime = 30f;
				Hero.instance.Death();
				(Hero.instance.deathHero.activeSelf ? Hero.instance.rbdeathHero : Hero.instance.rbdeathHeroLeft).velocity = new Vector2(rb.velocity.x * 3f, rb.velocity.y);
				sorAlert.Stop();
				sorAlert.PlayOneShot(sndExplodeElektro);
				live = false;
			}
			CameraShake.Shake(1f, 1.5f, CameraShake.ShakeMode.XY);
			// Turns the lights back on after StopWorking switched them off, so the wreck stays
			// lit.
			lightPack.SetActive(true);
		}
	}

	/// <summary>
	/// Heals 0.05 per second, so going from 0.4 to 0.8 takes 8 s; life is checked before it is
	/// added to, so it can end slightly above 1.
	/// </summary>
	public void Repairing()
	{
		if (live && !(life >= 1f))
		{
			life += Time.deltaTime * 0.05f;
			imgLifeBar.fillAmount = life;
			if (life < 0.8f)
			{
				if (!psSmoke.isPlaying)
				{
					psSmoke.Play();
				}
				ParticleSystem.EmissionModule emission = psSmoke.emission;
				emission.rateOverTime = 30f * (1f - life);
			}
			else if (psSmoke.isPlaying)
			{
				psSmoke.Stop();
			}
			// Stops the alarm above 0.4, mirroring the threshold in Damaging.
			if (life > 0.4f && sorAlert.isPlaying)
			{
				sorAlert.Stop();
			}
		}
	}

	/// <summary>
	/// Hides the walking hero, shows the seated one, points the camera at the helicopter with very
	/// wide bounds, and starts the cooldown so the exit cannot fire straight away.
	/// </summary>
	private void StartWorking()
	{
		heroIn.SetActive(true);
		hero.SetActive(false);
		CameraNovem.init.target = transform;
		CameraNovem.init.SetCameraParameters(inNear, inFar, -10000f, -10000f, 10000f, 10000f, -10000f, 100000f);
		CameraNovem.init.damping = 0.35f;
		working = true;
		lightPack.SetActive(true);
		sor.Play();
		stoptmr = 3f;
		canenter = false;
		tmroutin = 1f;
		colProp_1.enabled = true;
		colProp_2.enabled = true;
		ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = psSmoke.velocityOverLifetime;
		velocityOverLifetime.y = -25f;
	}

	/// <summary>
	/// Also called from Death, so a crash ejects the hero the same way a voluntary exit does.
	/// </summary>
	private void StopWorking()
	{
		hero.SetActive(true);
		HeroSound.instHeroSound.SoundJump();
		heroIn.SetActive(false);
		// Drops the hero at heroPosOut; the upper camera bound is limited to 3142.5 on foot.
		hero.transform.position = heroPosOut.position;
		CameraNovem.init.target = heroCamTarget.transform;
		CameraNovem.init.SetCameraParameters(outNear, outFar, -10000f, -10000f, 3142.5f, 3142.5f, -10000f, 100000f);
		CameraNovem.init.damping = 0.7f;
		working = false;
		lightPack.SetActive(false);
		canenter = false;
		tmroutin = 1f;
		colProp_1.enabled = false;
		colProp_2.enabled = false;
		ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = psSmoke.velocityOverLifetime;
		velocityOverLifetime.y = 0f;
	}

	/// <summary>
	/// The fall sound plays at most once per enable, and only after the shutdown, on the first
	/// contact with layer 14.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.layer == 14 && !fallen && jetready)
		{
			sorAlert.PlayOneShot(sndFall);
			fallen = true;
		}
	}

	/// <summary>
	/// The checks are independent, so one collider can fire more than one branch in the same call.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D col)
	{
		// Stops flight for good but does not call StopWorking, so the hero stays inside while
		// FixedUpdate's wind-down lets the craft settle; Update then allows the exit.
		if (col.CompareTag("train") && !jetready)
		{
			jetready = true;
			helicBar.SetActive(false);
			sorAlert.PlayOneShot(sndShutDown);
			working = false;
			colProp_1.enabled = false;
			colProp_2.enabled = false;
		}
		// Every hammer hit makes a sound and pushes upward; only after the shutdown does it also
		// count toward freeing the jetpack.
		if (col.CompareTag("ham"))
		{
			sorAlert.PlayOneShot(sndIronHit[Random.Range(0, sndIronHit.Length)]);
			rb.AddForce(new Vector2(0f, 10000f * upHitFprce));
			if (jetready && !jetpacked)
			{
				if (hamerlives <= 0)
				{
					canvazHam.SetActive(false);
					jetpacked = true;
					sprenJetOnBoard.SetActive(false);
					// The loose jetpack appears where the on-board sprite was, upright.
					jetPackObj.transform.position = sprenJetOnBoard.transform.position;
					jetPackObj.transform.rotation = Quaternion.identity;
					jetPackObj.SetActive(true);
				}
				else
				{
					hamerlives--;
					// Progress fill: with 20 hits left it is (30 - 20) / 30 ≈ 0.33.
					imgRoundHam.fillAmount = (30f - hamerlives) / 30f;
				}
			}
		}
		if (col.CompareTag("hand") && fixxxed && loaded && !jetready)
		{
			StartWorking();
		}
		// Loading needs key slot 2; the flight panel shows now only if the helicopter is already
		// fixed, otherwise fixing shows it later.
		if (col.CompareTag("hand") && !loaded && scrHero.keys[2])
		{
			scrHero.GetOFFInterObj(2);
			canvazCanistra.SetActive(false);
			canistra.SetActive(true);
			if (fixxxed)
			{
				uiPanHelic.SetActive(true);
			}
			sorAlert.PlayOneShot(sndCanistra);
			loaded = true;
		}
		// The rest runs only for the player and opens the prompt for each step not yet done.
		if (!col.CompareTag("Player"))
		{
			return;
		}
		if (!fixxxed)
		{
			canvazKey.SetActive(true);
		}
		if (!loaded)
		{
			canvazCanistra.SetActive(true);
		}
		if (jetready && !jetpacked)
		{
			canvazHam.SetActive(true);
		}
	}

	/// <summary>
	/// Hides the same prompts under the same conditions that OnTriggerEnter2D used to show them.
	/// </summary>
	private void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag("Player"))
		{
			if (!fixxxed)
			{
				canvazKey.SetActive(false);
			}
			if (!loaded)
			{
				canvazCanistra.SetActive(false);
			}
			if (jetready && !jetpacked)
			{
				canvazHam.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The key does two jobs: it fills the fix meter before fixing, and it repairs life once the
	/// helicopter is both fixed and loaded.
	/// </summary>
	public void OnTriggerStay2D(Collider2D col)
	{
		if (col.CompareTag("key") && fixxxed && loaded)
		{
			Repairing();
		}
		if (col.CompareTag("key") && !fixxxed)
		{
			if (imgRoundKey.fillAmount < 1f)
			{
				// Fills at 1/8 per second, so 8 s of key contact; the return defers completion to
				// the first stay call after the meter reaches 1.
				imgRoundKey.fillAmount += Time.deltaTime / 8f;
				return;
			}
			sorAlert.PlayOneShot(sndFixed);
			canvazKey.SetActive(false);
			uiPanHelic.SetActive(true);
			fixxxed = true;
		}
	}

	private void Update()
	{
		if (working && Input.GetButtonDown("CamDist"))
		{
			CameraNovem.init.ChangeCamDist();
		}
		// Both exit paths need canenter, so the cooldown blocks leaving right after boarding.
		if (canenter)
		{
			if (working && Input.GetButton("Action"))
			{
				StopWorking();
			}
			else if (heroIn.activeInHierarchy && jetready && Input.GetButton("Action"))
			{
				StopWorking();
			}
		}
		else if (tmroutin > 0f)
		{
			tmroutin -= Time.deltaTime;
		}
		else
		{
			canenter = true;
		}
	}

	private void FixedUpdate()
	{
		if (working)
		{
			evrfrm++;
			if (evrfrm == everyframe)
			{
				sprenLight.color = new Color(1f, 1f, 1f, Random.Range(0.5f, 1f));
				_light.intensity = Random.Range(7.11f, 8.99f);
				evrfrm = 0;
			}
			// With no vertical input every value eases back to its normal target; up or down eases
			// toward the max or min targets, and Run exaggerates both.
			if (Input.GetAxis("Vertical") == 0f)
			{
				curUpForce = Mathf.Lerp(curUpForce, upForce, speedchanges);
				curPropspeed = Mathf.Lerp(curPropspeed, propspeed, speedchanges);
				curpitch = Mathf.Lerp(curpitch, pitchNorm, speedchanges);
				curAlfa = Mathf.Lerp(curAlfa, alfaNorm, speedchanges);
				sprenCircleBig.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
				sprenCircleLit.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
				sor.pitch = curpitch;
			}
			else if (Input.GetAxis("Vertical") > 0f)
			{
				if (Input.GetAxis("Run") > 0f)
				{
					curUpForce = Mathf.Lerp(curUpForce, upForceMax * 1.3f, speedchanges);
					curPropspeed = Mathf.Lerp(curPropspeed, propspeedMax * 1.3f, speedchanges);
					curpitch = Mathf.Lerp(curpitch, pitchMax * 1.2f, speedchanges);
					curAlfa = Mathf.Lerp(curAlfa, alfaMax + 7f, speedchanges);
				}
				else
				{
					curUpForce = Mathf.Lerp(curUpForce, upForceMax, speedchanges);
					curPropspeed = Mathf.Lerp(curPropspeed, propspeedMax, speedchanges);
					curpitch = Mathf.Lerp(curpitch, pitchMax, speedchanges);
					curAlfa = Mathf.Lerp(curAlfa, alfaMax, speedchanges);
				}
				sor.pitch = curpitch;
				sprenCircleBig.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
				sprenCircleLit.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
			}
			else if (Input.GetAxis("Run") > 0f)
			{
				curUpForce = Mathf.Lerp(curUpForce, upForceMin - 8f, speedchanges);
				curPropspeed = Mathf.Lerp(curPropspeed, propspeedMin * 0.7f, speedchanges);
				curpitch = Mathf.Lerp(curpitch, pitchMin * 0.75f, speedchanges);
				curAlfa = Mathf.Lerp(curAlfa, alfaMin - 2f, speedchanges);
				sor.pitch = curpitch;
				sprenCircleBig.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
				sprenCircleLit.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
			}
			else
			{
				curUpForce = Mathf.Lerp(curUpForce, upForceMin, speedchanges);
				curPropspeed = Mathf.Lerp(curPropspeed, propspeedMin, speedchanges);
				curpitch = Mathf.Lerp(curpitch, pitchMin, speedchanges);
				curAlfa = Mathf.Lerp(curAlfa, alfaMin, speedchanges);
				sor.pitch = curpitch;
				sprenCircleBig.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
				sprenCircleLit.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
			}
			// Horizontal input picks the speed and tilt targets the same way, with Run scaling
			// speed by 1.3 and tilt by 1.2.
			if (Input.GetAxis("Horizontal") == 0f)
			{
				curhorSpeed = Mathf.Lerp(curhorSpeed, horSpeed, speedchanges);
				curRot = Mathf.Lerp(curRot, rotNorm, speedchanges);
			}
			else if (Input.GetAxis("Horizontal") > 0f)
			{
				if (Input.GetAxis("Run") > 0f)
				{
					curhorSpeed = Mathf.Lerp(curhorSpeed, horSpeedMax * 1.3f, speedchanges);
					curRot = Mathf.Lerp(curRot, rotForv * 1.2f, speedchanges);
				}
				else
				{
					curhorSpeed = Mathf.Lerp(curhorSpeed, horSpeedMax, speedchanges);
					curRot = Mathf.Lerp(curRot, rotForv, speedchanges);
				}
			}
			else if (Input.GetAxis("Run") > 0f)
			{
				curhorSpeed = Mathf.Lerp(curhorSpeed, horSpeedMin * 1.3f, speedchanges);
				curRot = Mathf.Lerp(curRot, rotBack * 1.2f, speedchanges);
			}
			else
			{
				curhorSpeed = Mathf.Lerp(curhorSpeed, horSpeedMin, speedchanges);
				curRot = Mathf.Lerp(curRot, rotBack, speedchanges);
			}
			// Tilt is written directly, and lift is applied relative to the body, so tilting turns
			// part of the lift sideways.
			rb.rotation = curRot;
			rb.AddForce(new Vector2(curhorSpeed * 1000f, 0f));
			rb.AddRelativeForce(new Vector2(0f, curUpForce * 10000f));
			prop_big.Rotate(0f, 0f, curPropspeed);
			prop_lit.Rotate(0f, 0f, -curPropspeed);
			evrfrm2++;
			if (evrfrm2 == everyframe2)
			{
				// Damage amplifies the shake: life 1 gives a factor of 0.1 and life 0 gives 1.1,
				// eleven times stronger.
				rb.AddForce(Random.insideUnitCircle * powershake * (1.1f - life) * 10000f);
				evrfrm2 = 0;
			}
		}
		else if (curUpForce > 1f)
		{
			curpitch = Mathf.Lerp(curpitch, 0f, speedchanges);
			sor.pitch = curpitch;
			curUpForce = Mathf.Lerp(curUpForce, 0f, speedchanges / 2f);
			rb.AddRelativeForce(new Vector2(0f, curUpForce * 10000f));
			curPropspeed = Mathf.Lerp(curPropspeed, 0f, speedchanges);
			prop_big.Rotate(0f, 0f, curPropspeed);
			prop_lit.Rotate(0f, 0f, -curPropspeed);
			// Fades the rotor circles until alpha drops to 0.04.
			if (curAlfa > 0.04f)
			{
				curAlfa = Mathf.Lerp(curAlfa, 0f, speedchanges);
				sprenCircleBig.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
				sprenCircleLit.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)curAlfa);
			}
		}
	}
}
