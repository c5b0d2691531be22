/*
 * Either a counter button or, when check is set, the button that starts the boiler check. A
 * counter starts at a random 1 to 3, and each hand press cycles it 1, 2, 3, 0 and reports the
 * value to BoilerRoom; presses do nothing once the boiler is done.
 */
using UnityEngine;

public class BoilerRoomButton : MonoBehaviour
{
    public bool check;
    public BoilerRoom scrBoilermain;
    public Animator anim, animEkran, animTube;
    public AudioSource sor, sorTube;
    public int num, count;

    public void OnEnable()
    {
        // Integer Random.Range excludes 4, so a counter never starts at the solved value 0.
        count = Random.Range(1, 4);
        if (!check)
            animEkran.SetFloat("speed", Random.Range(0.81f, 1.19f));
        SetVarToMain();
    }

    public void SetVarToMain()
    {
        if (!check)
        {
            animTube.SetInteger("state", count);
            scrBoilermain.SetVars(num, count);
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand") && !scrBoilermain.done)
        {
            sor.Play();
            if (!check)
                sorTube.Play();
            anim.SetTrigger("go");
            if (check)
            {
                scrBoilermain.Check();
                return;
            }

            count++;
            if (count == 4)
                count = 0;
            if (!check)
            {
                if (count == 0)
                    animEkran.SetBool("done", true);
                else
                    animEkran.SetBool("done", false);
                SetVarToMain();
            }
        }
    }
}
