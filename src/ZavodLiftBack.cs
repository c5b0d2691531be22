using UnityEngine;

public class ZavodLiftBack : MonoBehaviour
{
    public AudioSource sorLift;
    public Animator anim;
	public GameObject npc;
	Vector3 startpos;
	
	public void OnEnable () {
		startpos = npc.transform.localPosition;
		// Random.Range with ints excludes 2, so it gives 0 or 1 and the lift starts up or down with
		// even odds.
        anim.SetBool("up", Random.Range(0,2) < 1);
	}
	public void NPC_ON()
	{
		npc.SetActive(true);
		// The NPC is put back at the position it had when the component was enabled.
		npc.transform.localPosition = startpos;
		anim.SetFloat("speed",Random.Range(0.95f,1.55f));
	}
	public void NPC_OFF()
	{
		npc.SetActive(false);
	}
}
