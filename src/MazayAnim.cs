/*
 * Plays a scripted scene. OnEnable resets the idle animations and the crow sound, and the first
 * Player contact triggers "go", starts three NPCs walking and sets the achievement. BusEscape and
 * Shoot are public steps that play the bus departure and the shot effects.
 */
using UnityEngine;

public class MazayAnim : MonoBehaviour
{
	public SteamAchives scrAchives;
    public Animator             anim;
    public Animator             animbus;
    public ParticleSystem       psShoot;
    public ParticleSystem       psCrowCrowd;
    public AudioSource          sor,sorCrow,sorBus;
    public AudioClip            sndCrowLoop,sndCrowFade;
    /// <summary>
    /// Set by the first Player contact so the scene runs once per enable; OnEnable clears it.
    /// </summary>
    private bool                getted;
    public NPC_A                npc1;
    public NPC_A                npc2;
    public NPC_A                npc3;
    public NPC_A                npc4;

    void OnEnable() {
        sorCrow.Play();
        anim.enabled=true;
        getted=false;
        animbus.Play("Animbus_Idle");
        anim.Play("Mazay_Idle");
    }

    void OnTriggerEnter2D(Collider2D col) {
        if(col.CompareTag("Player") && !getted) {
            anim.SetTrigger("go");
            npc1.ChangeHeroCollis();npc1.walking=true;
            npc2.ChangeHeroCollis();npc2.walking=true;
            npc3.ChangeHeroCollis();npc3.walking=true;
            getted=true;
			if(scrAchives!=null){
				scrAchives.SetAchive();
			}
        }
    }
    public void BusEscape(){        
        psCrowCrowd.Stop();
        sorCrow.Stop();
        sorCrow.PlayOneShot(sndCrowFade);
        // The Mazay animator is turned off before the bus trigger, which freezes it on its current
        // pose.
        anim.enabled=false;
        animbus.SetTrigger("go");        
        sorBus.Play();
    }

    public void Shoot(){        
        psShoot.Play();
        sor.Play();
    }
}
