/*
 * Waits for the linked button queue to report completion, then plays this object's audio once and
 * sets the animator's "move" flag; re-enabling the object arms it again.
 */
using UnityEngine;

public class BLPuzzleSoundScript : MonoBehaviour
{
    private AudioSource sor;
    public ButtonQueueList bqList;
    private bool isPlaySound;
    public Animator anim;

    private void OnEnable()
    {
        // Arms the one-shot trigger again and stops any sound still playing from an earlier
        // activation.
        isPlaySound = false;

        if (sor)
        {
            sor.Stop();
        }
    }

    private void Awake()
    {
        sor = GetComponent<AudioSource>();
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        if (sor && bqList)
        {
            if (!isPlaySound)
            {
                if (bqList.isQueueCompleted)
                {
                    isPlaySound = true;
                    sor.Play();

                    if (anim != null)
                    {
                        anim.SetBool("move", true);
                    }
                }
            }
        }
    }
}
