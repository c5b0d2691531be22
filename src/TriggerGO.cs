/*
 * Fires animator trigger trigname when a collider tagged objtag enters. With notonce false, it
 * fires once until OnEnable or SetGettedOff clears getted; with notonce true, it fires on every
 * entry. A missing or disabled animator skips the trigger, but getted is still set.
 */
using UnityEngine;

public class TriggerGO : MonoBehaviour
{
    bool getted;
    public Animator anim;
    public string trigname, objtag;
    public bool notonce;
    public void OnEnable()
    {
        getted = false;
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (notonce == false)
        {
            if (col.CompareTag(objtag))
            {
                if (!getted)
                {
                    if (anim != null)
                    {
                        if (anim.enabled)
                        {
                            anim.SetTrigger(trigname);
                        }
                    }
                    getted = true;
                }
            }
        }
        else if (col.CompareTag(objtag))
        {
            if (anim != null)
            {
                if (anim.enabled)
                {
                    anim.SetTrigger(trigname);
                }
            }
        }
    }

    public void SetGettedOff()
    {
        getted = false;
    }
}
