/*
 * Runs a scripted scene with a war machine animator, a minigun and four soldier animators.
 * OnEnable resets them, the first Player entering the trigger starts the machine animation and
 * sound, and the other public methods set animator parameters or play sounds on request.
 */
using UnityEngine;

public class WarMachine : MonoBehaviour
{
	public Animator animWarMachine;

	public Animator animMinigun;

	public Animator[] animWar;

	public bool done;

	public AudioSource sorMainWar;

	public AudioSource sorMinigun;

	public AudioSource sorMachine;

	public AudioClip sndDoor;

	public void OnEnable()
	{
		// Soldier 0 gets stategun 0 and the others 1, and each gets its own IdleMult between 0.871
		// and 1.11, rerolled on every enable.
		done = false;
		animMinigun.SetBool("go", false);
		animWar[0].SetFloat("stategun", 0f);
		animWar[0].SetFloat("IdleMult", Random.Range(0.871f, 1.11f));
		animWar[1].SetFloat("stategun", 1f);
		animWar[1].SetFloat("IdleMult", Random.Range(0.871f, 1.11f));
		animWar[2].SetFloat("stategun", 1f);
		animWar[2].SetFloat("IdleMult", Random.Range(0.871f, 1.11f));
		animWar[3].SetFloat("stategun", 1f);
		animWar[3].SetFloat("IdleMult", Random.Range(0.871f, 1.11f));
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		// done makes this fire once per enable; later entries do nothing until OnEnable clears it.
		if (!done && col.CompareTag("Player"))
		{
			animWarMachine.SetBool("go", true);
			sorMachine.Play();
			done = true;
		}
	}

	public void OpenDoor()
	{
		sorMachine.PlayOneShot(sndDoor);
	}

	public void SetSpeachMainWar()
	{
		sorMainWar.Play();
	}

	/// <summary>
	/// act 0 fires jump, 1 and 2 turn run on and off, 3 fires gun_check, other values do nothing;
	/// SetWar_1 to SetWar_3 do the same for soldiers 1 to 3.
	/// </summary>
	public void SetWar_0(int act)
	{
		int soldier = 0;
		switch (act)
		{
		case 0:
			animWar[soldier].SetTrigger("jump");
			break;
		case 1:
			animWar[soldier].SetBool("run", true);
			break;
		case 2:
			animWar[soldier].SetBool("run", false);
			break;
		case 3:
			animWar[soldier].SetTrigger("gun_check");
			break;
		}
	}

	public void SetWar_1(int act)
	{
		int soldier = 1;
		switch (act)
		{
		case 0:
			animWar[soldier].SetTrigger("jump");
			break;
		case 1:
			animWar[soldier].SetBool("run", true);
			break;
		case 2:
			animWar[soldier].SetBool("run", false);
			break;
		case 3:
			animWar[soldier].SetTrigger("gun_check");
			break;
		}
	}

	public void SetWar_2(int act)
	{
		int soldier = 2;
		switch (act)
		{
		case 0:
			animWar[soldier].SetTrigger("jump");
			break;
		case 1:
			animWar[soldier].SetBool("run", true);
			break;
		case 2:
			animWar[soldier].SetBool("run", false);
			break;
		case 3:
			animWar[soldier].SetTrigger("gun_check");
			break;
		}
	}

	public void SetWar_3(int act)
	{
		int soldier = 3;
		switch (act)
		{
		case 0:
			animWar[soldier].SetTrigger("jump");
			break;
		case 1:
			animWar[soldier].SetBool("run", true);
			break;
		case 2:
			animWar[soldier].SetBool("run", false);
			break;
		case 3:
			animWar[soldier].SetTrigger("gun_check");
			break;
		}
	}

	/// <summary>
	/// 0 stops the minigun animation; any other value starts it and plays sorMinigun.
	/// </summary>
	public void MinigunRot(int gunrot)
	{
		if (gunrot == 0)
		{
			animMinigun.SetBool("go", false);
			return;
		}
		animMinigun.SetBool("go", true);
		sorMinigun.Play();
	}
}
