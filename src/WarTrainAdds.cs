/*
 * Sits on parts of a war train and takes one of three trigger roles picked by maskin and
 * ordergroup: holding a mask transform in place while the hero is inside, switching the train's
 * SortingGroup off while the hero is inside, or boarding the train through scrTrain.GetInside when
 * a hand touches it. The remaining methods start and stop the sorMag, sorClaw, sorManip and
 * sorCoal sources or play one-shot clips on them, and three activators each close a repair stage
 * on scrTrain.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class WarTrainAdds : MonoBehaviour
{
	public WarTrainMain scrTrain;

	public bool maskin;

	public bool ordergroup;

	public GameObject goHero;

	public Transform trMask;

	public Transform trMaskTarget;

	public Transform trMaskOut;

	public SortingGroup sgTrain;

	public AudioSource sorMag_1;

	public AudioSource sorMag_2;

	public AudioSource sorClaw_1;

	public AudioSource sorClaw_2;

	public AudioSource sorManip_1;

	public AudioSource sorManip_2;

	public AudioSource sorCoal;

	public AudioClip sndCoalOut;

	public AudioClip sndMagnit;

	public AudioClip sndShelk;

	public AudioClip sndShelk_1;

	public AudioClip sndShelk_2;

	public AudioClip sndShelk_3;

	public AudioClip sndShelk_4;

	public AudioClip sndShelk_5;

	public ParticleSystem psCoal_1;

	public ParticleSystem psCoal_2;

	public COMPS_Train_7 scrComp_1;

	public COMPS_Train_7 scrComp_2;

	public COMPS_Train_7 scrComp_3;

	public GameObject goToAct_0;

	public GameObject goToDeAct_0;

	public GameObject goToAct_1;

	public GameObject goToDeAct_1;

	public GameObject goToAct_2;

	public GameObject goToDeAct_2;

	/// <summary>
	/// While the hero trigger stays inside, trMask is held at trMaskTarget every physics step;
	/// leaving puts it at trMaskOut.
	/// </summary>
	public void OnTriggerStay2D(Collider2D col)
	{
		if (maskin && !ordergroup && col.CompareTag("herotrig"))
		{
			trMask.position = trMaskTarget.position;
		}
	}

	public void OnTriggerExit2D(Collider2D col)
	{
		if (maskin && !ordergroup && col.CompareTag("herotrig"))
		{
			trMask.position = trMaskOut.position;
		}
		// sgTrain is off while the hero trigger is inside and turned back on when it leaves.
		if (ordergroup && col.CompareTag("herotrig"))
		{
			sgTrain.enabled = true;
		}
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		// Only with both flags false does a hand board the train; trMask is optional here and
		// parked at trMaskOut when set.
		if (!maskin && !ordergroup && col.CompareTag("hand"))
		{
			scrTrain.GetInside();
			if (trMask != null)
			{
				trMask.position = trMaskOut.position;
			}
		}
		if (ordergroup && col.CompareTag("herotrig"))
		{
			sgTrain.enabled = false;
		}
	}

	/// <summary>
	/// Every Snd method that takes an int follows this rule: 0 stops that source, any other value
	/// plays it.
	/// </summary>
	public void SndMagneto(int z)
	{
		if (z == 0)
		{
			sorMag_1.Stop();
		}
		else
		{
			sorMag_1.Play();
		}
	}

	public void SndMagneto4()
	{
		sorMag_1.PlayOneShot(sndShelk_3);
	}

	public void SndMagneto_2(int z)
	{
		if (z == 0)
		{
			sorMag_2.Stop();
		}
		else
		{
			sorMag_2.Play();
		}
	}

	public void SndMagShelk()
	{
		sorMag_1.PlayOneShot(sndMagnit);
	}

	public void SndClaw(int z)
	{
		if (z == 0)
		{
			sorClaw_1.Stop();
		}
		else
		{
			sorClaw_1.Play();
		}
	}

	public void SndClawInterThing()
	{
		sorClaw_1.PlayOneShot(sndShelk_3);
	}

	public void SndClaw_2(int z)
	{
		if (z == 0)
		{
			sorClaw_2.Stop();
		}
		else
		{
			sorClaw_2.Play();
		}
	}

	public void SndClawOutLitUg()
	{
		sorClaw_2.PlayOneShot(sndShelk_1);
	}

	public void SndClawInterBig()
	{
		sorClaw_2.PlayOneShot(sndShelk);
	}

	public void SndManipul(int z)
	{
		if (z == 0)
		{
			sorManip_1.Stop();
		}
		else
		{
			sorManip_1.Play();
		}
	}

	public void SndManipSetLeftUg()
	{
		sorManip_1.PlayOneShot(sndShelk_2);
	}

	public void SndManipul_2(int z)
	{
		if (z == 0)
		{
			sorManip_2.Stop();
		}
		else
		{
			sorManip_2.Play();
		}
	}

	public void SndManipProbka()
	{
		sorManip_2.PlayOneShot(sndShelk_4);
	}

	public void SndManipSmallAds()
	{
		sorManip_2.PlayOneShot(sndShelk_2);
	}

	public void SndCoal(int z)
	{
		if (z == 0)
		{
			sorCoal.Stop();
		}
		else
		{
			sorCoal.Play();
		}
	}

	public void StartPSCoal()
	{
		sorCoal.PlayOneShot(sndCoalOut);
		psCoal_1.Play();
		psCoal_2.Play();
	}

	/// <summary>
	/// Each activator runs FinaleOutHero on its COMPS_Train_7, turns one object on and one off, and
	/// sends repair state 1, 4 or 6 to scrTrain.
	/// </summary>
	public void ActivatorCoverTender()
	{
		scrComp_1.FinaleOutHero();
		goToAct_0.SetActive(true);
		goToDeAct_0.SetActive(false);
		scrTrain.SetStateRepair(1);
	}

	public void ActivatorCoverGun()
	{
		scrComp_2.FinaleOutHero();
		goToAct_1.SetActive(true);
		goToDeAct_1.SetActive(false);
		scrTrain.SetStateRepair(4);
	}

	public void ActivatorCoverBoiler()
	{
		scrComp_3.FinaleOutHero();
		goToAct_2.SetActive(true);
		goToDeAct_2.SetActive(false);
		scrTrain.SetStateRepair(6);
	}
}
