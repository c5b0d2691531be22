/*
 * When the Player enters the trigger, sets the animator's invisible flag and hides the arrow; Off
 * deactivates the whole object, and OnEnable clears the public invisible field.
 */
using UnityEngine;

public class BlackRoomOff : MonoBehaviour
{
    public bool turnOnAndOf;
    public bool invisible;
    public Animator anim;
    public GameObject arrow;

    void OnEnable()
    {
        invisible = false;
    }

    public void Off()
    {
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            anim.SetBool("invisible", true);
            arrow.SetActive(false);
        }
    }
}
