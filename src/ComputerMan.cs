/*
 * Every 4 to 17 whole seconds, fires the animator's "go" trigger and sets Blend_A to a random
 * integer from 0 to 9. ChangeStateB sets Blend_B from 0 to 10 in the same way.
 */
using UnityEngine;

public class ComputerMan : MonoBehaviour
{
     public Animator anim;

    private float tmr;

     void OnEnable()
     {
         
        anim=GetComponent<Animator>();
        ChangeState();
     }

     public void ChangeState()
     {
         // The int overload excludes 18, so the wait is a whole number from 4 to 17.
         tmr=Random.Range(4,18);
         anim.SetTrigger("go");
         int newNum=Random.Range(0,10);
            anim.SetFloat("Blend_A",newNum);
     }

     public void ChangeStateB()
     {
        int newNum=Random.Range(0,11);
           anim.SetFloat("Blend_B",newNum);

     }

     void Update()
     {
         if (tmr<=0)
         {
             ChangeState();
         }else
         {
             tmr-=Time.deltaTime;
         }
     }
}
