/*
 * Runs the worker puzzle. Buttons call ResetWorkers or SETWorkers, which keep work_or_not, each
 * worker's wrk and its "work" animator flag in step. The puzzle is solved when every worker works.
 * Solving shakes the camera, starts the lightning, sets the tram state, turns on the screen, and
 * two seconds later Update plays the particles once. Update also calls StartTimer on every worker
 * each tmrval seconds. init exposes the instance.
 */
using UnityEngine;

public class MolohMain : MonoBehaviour
{
	private void Awake()
	{
		init = this;
	}

	public void OnEnable()
	{
		sorElektroBox.Stop();
		solved = false;
		pswork = false;
		animEkran.SetBool("on", false);
		ResetWorkers(0, 12);
		foreach (ParticleSystem particleSystem in pss)
		{
			particleSystem.Stop();
		}
	}

	public void ResetWorkers(int _min, int _max)
	{
		for (int i = 0; i < scrWorkers.Length; i++)
		{
			// start_work_or_not and the 12-entry work_or_not must each have at least
			// scrWorkers.Length entries.
			scrWorkers[i].wrk = start_work_or_not[i];
			scrWorkers[i].anim.SetBool("work", start_work_or_not[i]);
			work_or_not[i] = start_work_or_not[i];
		}
	}

	public void SETWorkers(bool[] vars)
	{
		// Assumes solved and clears it on any idle worker. For example, switching on the last idle
		// worker leaves it true and triggers SolvationFunc.
		solved = true;
		for (int i = 0; i < scrWorkers.Length; i++)
		{
			if (vars[i])
			{
				scrWorkers[i].wrk = !scrWorkers[i].wrk;
				work_or_not[i] = !work_or_not[i];
				scrWorkers[i].anim.SetBool("work", work_or_not[i]);
			}
			if (!work_or_not[i])
			{
				solved = false;
			}
		}
		if (solved)
		{
			SolvationFunc();
		}
	}

	public void SolvationFunc()
	{
		CameraShake.Shake(2f, 1.5f, CameraShake.ShakeMode.XYZ);
		scrLightning.TurnOn();
		anim.SetBool("molochon", true);
		sor.PlayOneShot(sndSolvation);
		sor.Play();
		ZavodTramDED.init.SetState(1);
		if (ZavorTramWire.init.connected)
		{
			ZavorTramWire.init.ConnectionOnOFF();
		}
		animEkran.SetBool("on", true);
		sorElektroBox.Play();
		if (scrAchives != null)
		{
			scrAchives.SetAchive();
		}
		// Delays the particle burst that Update plays.
		tmrps = 2f;
	}

	private void Update()
	{
		if (tmr <= 0f)
		{
			for (int i = 0; i < scrWorkers.Length; i++)
			{
				scrWorkers[i].StartTimer();
			}
			tmr = tmrval;
		}
		else
		{
			tmr -= Time.deltaTime;
		}
		if (solved && !pswork)
		{
			if (tmrps <= 0f)
			{
				foreach (ParticleSystem particleSystem in pss)
				{
					particleSystem.Play();
				}
				sor.PlayOneShot(sndPs);
				pswork = true;
				return;
			}
			tmrps -= Time.deltaTime;
		}
	}

	public SteamAchives scrAchives;

	public float tmrval;

	private float tmr;

	private float tmrps;

	public MolohWorker[] scrWorkers;

	public bool[] start_work_or_not;

	public bool solved;

	public bool pswork;

	public AudioSource sor;

	public AudioSource sorElektroBox;

	public AudioClip sndSolvation;

	public AudioClip sndPs;

	public Animator anim;

	public Animator animEkran;

	public ParticleSystem[] pss;

	private bool[] work_or_not = new bool[12];

	public static MolohMain init;

	public MolochLightning scrLightning;
}
