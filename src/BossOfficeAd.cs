/*
 * Sets the animator's given1 flag each time this object is enabled.
 */
using UnityEngine;

public class BossOfficeAd : MonoBehaviour
{
    public Animator anim;
    public void OnEnable()
    {
        anim.SetBool("given1", true);
    }
}
