/*
 * Runs a rocket puzzle. On hand contact, if it is not yet solved and the hero's key at index
 * scrIntObvjRocklet is set, it triggers the rocket's fire animation, marks the firework box solved
 * and calls GetOFFInterObj with that index. BigBAng plays the explosion, sets every npc walking at
 * speed 7, lets npcMentWall walk and swaps heads on npcFace.
 */
using UnityEngine;

public class RocketQuestDemostration : MonoBehaviour
{
    public Animator animRocket;
    public NPC_A[] npc, npcFace;
    public NPC_A npcMentWall;
    public AudioSource sorRocket, sorBadaBOOm;
    public bool solved;
    public Hero scrHero;
    public int scrIntObvjRocklet;
    public BoxFireworks scrBox;
    public AudioClip sndBiiigBadaBoom, sndFireStarter, sndFireFly, sndStartFly;
    public ParticleSystem psBigBang;
    private void OnEnable()
    {
        solved = false;
    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand"))
        {
            // solved stops a second firing; OnEnable clears it, so the puzzle can be done again
            // after re-enabling.
            if (!solved && scrHero.keys[scrIntObvjRocklet])
            {
                animRocket.SetTrigger("fire");
                scrBox.solved = true;
                scrHero.GetOFFInterObj(scrIntObvjRocklet);
                solved = true;
            }
        }
    }

    public void BigBAng()
    {
        psBigBang.Play();
        sorBadaBOOm.Play();
        sorBadaBOOm.PlayOneShot(sndBiiigBadaBoom);
        foreach (NPC_A n in npc)
        {
            n.walking = true;
            n.speed = 7f;
        }

        npcMentWall.walking = true;
        npcMentWall.HeroDontCollissing();
        foreach (NPC_A n in npcFace)
        {
           
            n.SetAnotherHead();
        }

    }

    public void SNDGetFired()
    {
        sorRocket.PlayOneShot(sndFireStarter);
    }

    public void SNDLaubchRocket()
    {
        sorRocket.PlayOneShot(sndFireFly);
        sorRocket.PlayOneShot(sndStartFly);

    }

}
