using UnityEngine;

/// <summary>
/// Скрипт для лифта
/// </summary>

public class ZavodLiftCollRBSpeedHero : MonoBehaviour
{ 
    public Rigidbody2D rbHero, rbLift;
     public void OnCollisionStay2D(Collision2D collision)
     {
         if (collision.gameObject.CompareTag("Player"))
         {             
             // On every physics step of contact the hero takes the lift's vertical speed, so the
             // hero is carried with the lift.
             rbHero.velocity = new Vector2(rbHero.velocity.x, rbLift.velocity.y);
         }
     }

    public void Update()
    {
        Debug.Log(rbHero.velocity.y.ToString()+"xxx"+ rbLift.velocity.y.ToString());
    }

}
