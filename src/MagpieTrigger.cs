/*
 * Fires the animator trigger named by triggername the first time a "Player" collider enters while
 * active is true; getted then blocks any repeat while it stays true.
 */
using UnityEngine;

public class MagpieTrigger : MonoBehaviour
{
    public Animator anim;
    public string triggername;
    public bool getted;
    public bool active;
    void OnEnable()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            if (!getted)
            {
                if (active)
                {
                    anim.SetTrigger(triggername);
                    getted = true;
                }
            }
        }
    }

}
