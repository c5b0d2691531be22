/*
 * Turns a mechanism on once an object tagged "key" has stayed in its trigger for 2.5 seconds in
 * total. It then sets the animator flag, plays smoke, shows the jet and sets scrHero.jet.
 */
using UnityEngine;

public class MechanismTemp : MonoBehaviour
{
    public Animator             anim;
    public ParticleSystem       psSmoke;
    public bool on;
    private float timer=2.5f;
    public GameObject           jet;
    public Hero                 scrHero;
    void OnTriggerStay2D(Collider2D collision){
        if(collision.tag == "key" && !on){
            // The countdown is never reset, so time from separate stays adds up.
            if(timer<=0){
                anim.SetBool("on",true);
                psSmoke.Play();scrHero.jet=true;jet.SetActive(true);
                on=true;
            }else timer-=Time.deltaTime;
        }
    }

}
