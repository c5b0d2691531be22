/*
 * Each frame while the hero's act flag is set and its animator's "action" bool is false, counts
 * frames and sets "action" true on the 21st, resetting the count. A second counter runs while the
 * animator speed is zero and wraps to 0 after 21 frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HammerCollusionScript : MonoBehaviour
{
    int timeCount;
    int timeCount2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Hero.instance.act && !Hero.instance.anim.GetBool("action"))
        {
            timeCount2++;
            if (timeCount2 > 20)
            {
                timeCount2 = 0;
                Hero.instance.anim.SetBool("action", true);
            }
        }

        if (Hero.instance.act && Hero.instance.anim.speed == 0)
        {
            timeCount++;
            if (timeCount > 20)
            {
                timeCount = 0;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        int collisionLayer = collision.gameObject.layer;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        int collisionLayer = collision.gameObject.layer;
    }
}
