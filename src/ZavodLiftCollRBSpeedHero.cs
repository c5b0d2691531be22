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
             // The lift velocity is added on every physics step of contact, so the hero is carried
             // with the lift.
             rbHero.velocity += rbLift.velocity;
         }
     }

    public void Update()
    {
        Debug.Log(rbHero.velocity.y.ToString()+"xxx"+ rbLift.velocity.y.ToString());
    }

}
