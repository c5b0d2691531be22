/*
 * Moves the hero between the two stops of a lift by hiding it, playing the ride animation and, 2.5
 * seconds later, placing it at trUp or trDown. The lift starts locked on each enable; SetUnlock
 * opens the lower door and swaps the active polygon colliders so the lift can be used. While
 * riding, all doors are shown. `up` records the stop of arrival, which ExitLift uses to pick the
 * exit point, the door to open and whether the sorting group is on.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Lift_LastLev : MonoBehaviour
{
    public bool up;
    public bool inside;
    public bool locked;
    public GameObject goHero,door_Down,door_Up,doorLift;
    public Animator anim;
    public Transform trDown, trUp;

    public AudioSource sor;
    public AudioClip sndDoor;

    public SortingGroup sg;
    public PolygonCollider2D colPolyUp, colPolyDown;
    private void OnEnable()
    {
        SetLock();
    }

    public void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject == goHero)
        {
            if (Input.GetAxis("Vertical") > 0.85f)
            {
                if (!inside)
                {
                    if (!locked)
                    {
                        // Flipping first makes `up` the destination: from the default false, the
                        // first ride sets it true and ExitLift places the hero at trUp.
                        up = !up;
                        sg.enabled = false;
                        inside = true;
                        goHero.SetActive(false);
                        anim.SetBool("up", up);
                        // Invoke finds ExitLift by its name string, so renaming the method stops
                        // the exit from running.
                        Invoke("ExitLift", 2.50f);
                        door_Down.SetActive(true);
                        door_Up.SetActive(true);
                        doorLift.SetActive(true);
                        sor.PlayOneShot(sndDoor);
                        sor.Play();
                    }
                }
            }
        }
    }

    public void SetUnlock()
    {
        locked = false;
        door_Down.SetActive(false);
        door_Up.SetActive(true);
        sor.PlayOneShot(sndDoor);
        sg.enabled = false;
        colPolyUp.enabled = false;
        // The lower collider is on and the upper one off, the reverse of SetLock.
        colPolyDown.enabled = true;
    }
    
    public void SetLock()
    {
        locked = true;
        door_Down.SetActive(true);
        door_Up.SetActive(true);
        sor.PlayOneShot(sndDoor);
        sg.enabled = true;
        colPolyUp.enabled = true;
        colPolyDown.enabled= false;
    }

    public void ExitLift()
    {
        doorLift.SetActive(false);
        goHero.SetActive(true);

        inside = false;
        sor.Stop();
        sor.PlayOneShot(sndDoor);
        if (up)
        {
            door_Up.SetActive(false);
            goHero.transform.position = trUp.position;
            // The sorting group is on at the upper stop and off at the lower one.
            sg.enabled = true;
        }
        else
        {
            door_Down.SetActive(false);
            goHero.transform.position = trDown.position;
            sg.enabled = false;
        }
    }
}
