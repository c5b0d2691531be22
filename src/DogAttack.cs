/*
 * Connects a trigger zone to a Dog in one of two modes. With miska set, a "hand" collider entering
 * while the hero holds key numKey gives the bone and removes the key via GetOFFInterObj. In that
 * mode the Player entering or leaving also shows or hides the cloudPack hint until the dog is
 * done. Without miska, any collider on layer 10 makes the dog attack.
 */
using UnityEngine;

public class DogAttack : MonoBehaviour
{
    public Animator anim;
    public bool miska;
    public Hero scrHero;
    public int numKey;
    public Dog scrDog;
    public GameObject cloudPack;

    private void OnEnable()
    {
        if (miska)
        {
            cloudPack.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (miska)
        {
            if (collision.CompareTag("hand"))
            {
                if (!scrDog.done)
                {
                    if (scrHero.keys[numKey] == true)
                    {
                        scrHero.GetOFFInterObj(numKey);
                        scrDog.GetBone();
                        cloudPack.SetActive(false);
                    }
                }
            }
            else if (collision.CompareTag("Player"))
            {
                if (!scrDog.done)
                {
                    cloudPack.SetActive(true);
                }
            }
        }
        else
        {
            // Layer 10 is tested by number; Attack itself ignores repeats once done.
            if (collision.gameObject.layer == 10)
            {
                scrDog.Attack();
            }
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (miska) 
        {
            if (collision.CompareTag("Player"))
            {
                cloudPack.SetActive(false);
            }
        }
        
    }
}
