/*
 * On every hand touch, with no once-only guard, plays the click, triggers the press animation and
 * calls the lift's button method.
 */
using UnityEngine;

public class ZavodLiftButton : MonoBehaviour {
    public Animator anim;
    public AudioSource sor;
    public LiftZavod scrLift;
	public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand"))
        {
            sor.Play();
            anim.SetTrigger("go");
            scrLift.PushTheButtonDontPushTheButton();
        }
    }
}
