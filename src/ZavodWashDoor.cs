/*
 * Swaps between an open and a closed child object as a collider tagged herotrig passes through the
 * trigger, playing sor, if set, on each change. OnEnable resets the door to startopened.
 */
using UnityEngine;

public class ZavodWashDoor : MonoBehaviour
{
    public bool startopened;
    public bool once_enter;
    public GameObject opend;
    public GameObject closed;
    bool done;
    public AudioSource sor;
    bool opened;
    private void OnEnable()
    {
        done = false;
        if (startopened)
        {
            opend.SetActive(true);
            closed.SetActive(false);
        }
        else
        {
            
            opend.SetActive(false);
            closed.SetActive(true);
        }

        opened = startopened;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("herotrig"))
        {
            if (!once_enter)
                OpenDor();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("herotrig"))
        {
            // The door closes only when the hero's transform is to the right of the door's at
            // exit, so leaving back to the left keeps it open.
            if (collision.transform.position.x > transform.position.x)
            {
                // With once_enter, entering never opens the door; the first rightward exit closes
                // it and sets done, after which OpenDor refuses until OnEnable runs again.
                if (once_enter)
                {
                    if (!done)
                    {
                        ClosedDor();
                        done = true;
                    }
                        
                }
                else
                {
                    ClosedDor();
                        
                }
            }
        }
    }
    public void OpenDor()
    {
        if (!opened && !done)
        {
            opend.SetActive(true);
            closed.SetActive(false);
            if (sor != null)
            {
                sor.Play();
            }
            opened = true;
        }
    }
    public void ClosedDor()
    {
        if (opened)
        {
            opend.SetActive(false);
            closed.SetActive(true);
            if (sor != null)
            {
                sor.Play();
            }
            opened = false;
        }
    }

}
