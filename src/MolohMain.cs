using UnityEngine;

public class MolohMain : MonoBehaviour
{
	private void Awake()
	{
		MolohMain.init = this;
	}

	/// <summary>
	/// Each enable returns the puzzle to unsolved with the starting worker pattern; work_or_not
	/// holds 12 entries, so the worker arrays must not exceed that.
	/// </summary>
	public void OnEnable()
	{
		this.sorElektroBox.Stop();
		this.solved = false;
		this.pswork = false;
		this.animEkran.SetBool("on", false);
		this.ResetWorkers(0, 12);
		foreach (ParticleSystem particleSystem in this.pss)
		{
			particleSystem.Stop();
		}
	}

	public void ResetWorkers(int _min, int _max)
	{
		for (int i = 0; i < this.scrWorkers.Length; i++)
		{
			this.scrWorkers[i].wrk = this.start_work_or_not[i];
			this.scrWorkers[i].anim.SetBool("work", this.start_work_or_not[i]);
			this.work_or_not[i] = this.start_work_or_not[i];
		}
	}

	public void SETWorkers(bool[] vars)
	{
		// Assumed solved, then cleared by any worker left idle, so the puzzle is won only when
		// every worker works after the toggle.
		this.solved = true;
		for (int i = 0; i < this.scrWorkers.Length; i++)
		{
			// vars must be at least as long as scrWorkers.
			if (vars[i])
			{
				this.scrWorkers[i].wrk = !this.scrWorkers[i].wrk;
				this.work_or_not[i] = !this.work_or_not[i];
				this.scrWorkers[i].anim.SetBool("work", this.work_or_not[i]);
			}
			if (!this.work_or_not[i])
			{
				this.solved = false;
			}
		}
		if (this.solved)
		{
			this.SolvationFunc();
		}
	}

	public void SolvationFunc()
	{
		CameraShake.Shake(2f, 1.5f, CameraShake.ShakeMode.XYZ);
		this.scrLightning.TurnOn();
		this.anim.SetBool("molochon", true);
		this.sor.PlayOneShot(this.sndSolvation);
		this.sor.Play();
		ZavodTramDED.init.SetState(1);
		if (ZavorTramWire.init.connected)
		{
			ZavorTramWire.init.ConnectionOnOFF();
		}
		this.animEkran.SetBool("on", true);
		this.sorElektroBox.Play();
		if (this.scrAchives != null)
		{
			this.scrAchives.SetAchive();
		}
		// Particles start 2 seconds after solving, counted down in Update.
		this.tmrps = 2f;
	}

	private void Update()
	{
		// Every tmrval seconds each worker gets a small random delay before changing pose, so they
		// do not move in unison.
		if (this.tmr <= 0f)
		{
			MolohWorker[] array = this.scrWorkers;
			for (int i = 0; i < array.Length; i++)
			{
				array[i].StartTimer();
			}
			this.tmr = this.tmrval;
		}
		else
		{
			this.tmr -= Time.deltaTime;
		}
		if (this.solved && !this.pswork)
		{
			// Runs once per solve; pswork stops the particles and sound from repeating.
			if (this.tmrps <= 0f)
			{
				foreach (ParticleSystem particleSystem in this.pss)
				{
					particleSystem.Play();
				}
				this.sor.PlayOneShot(this.sndPs);
				this.pswork = true;
				return;
			}
			this.tmrps -= Time.deltaTime;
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
