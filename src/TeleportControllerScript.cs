/*
 * Runs a two-station teleporter from the occupancy counts of startPlace and finalPlace and the
 * state of button. Each frame Update picks the side that holds exactly one object while the other
 * holds none, lets it arm or cancel a countdown, then UpdateTimers advances every countdown. When
 * a 1.8-second countdown ends, that side's door collider becomes a trigger for 0.5 seconds and its
 * tube is shown while the other is hidden. isPushedButton latches after each opening so a held
 * button cannot repeat it.
 */
using UnityEngine;

public class TeleportControllerScript : MonoBehaviour
{
    public SimpleButtonScript button = null;
    public TeleportStartPlaceScript startPlace = null;
    public TeleportStartPlaceScript finalPlace = null;
    public GameObject teleportTube1 = null;
    public GameObject teleportTube2 = null;
    public BoxCollider2D startDoor = null;
    public BoxCollider2D finalDoor = null;
    bool isPushedButton = false;

    bool openStartDoor = false;
    float timerCloseStartDoor = 0;
    bool openFinaltDoor = false;
    float timerCloseFinalDoor = 0;

    bool startTimerTeleSDoor = false;
    public float timerTeleportationStartDoor = 0;
    bool startTimerTeleFDoor = false;
    public float timerTeleportationFinalDoor = 0;
    void OnEnable()
    {
        teleportTube1.SetActive(false);
        teleportTube2.SetActive(false);
        startDoor.isTrigger = false;
        openStartDoor = false;
        finalDoor.isTrigger = false;
        openFinaltDoor = false;
        isPushedButton = false;

        timerTeleportationStartDoor = 0;
        timerTeleportationFinalDoor = 0;
        startTimerTeleSDoor = false;
        startTimerTeleFDoor = false;
    }
    void Update()
    {
        // When neither pattern matches, for example both places empty or both occupied, neither
        // Open method runs, so running countdowns continue and the latch stays set.
        if (startPlace.objectInPlaceCount == 1 && finalPlace.objectInPlaceCount == 0)
        {
            OpenStartDoor();
        }
        else if (startPlace.objectInPlaceCount == 0 && finalPlace.objectInPlaceCount == 1)
        {
            OpenFinalDoor();
        }
        UpdateTimers();
    }

    private void UpdateTimers()
    {
        // A countdown is active only while above zero; setting it to 0 elsewhere cancels it
        // without firing.
        if (timerTeleportationStartDoor > 0)
        {
            timerTeleportationStartDoor -= Time.deltaTime;
            if (timerTeleportationStartDoor <= 0)
            {
                // Setting isPushedButton and openStartDoor stops OpenStartDoor from arming another
                // countdown while the door is open or the button stays held.
                isPushedButton = true;
                openStartDoor = true;
                startDoor.isTrigger = true;
                timerCloseStartDoor = 0.5f;
                teleportTube1.SetActive(true);
                teleportTube2.SetActive(false);
            }
        }
        if (timerTeleportationFinalDoor > 0)
        {
            timerTeleportationFinalDoor -= Time.deltaTime;
            if (timerTeleportationFinalDoor <= 0)
            {
                isPushedButton = true;
                openFinaltDoor = true;
                finalDoor.isTrigger = true;
                timerCloseFinalDoor = 0.5f;
                teleportTube1.SetActive(false);
                teleportTube2.SetActive(true);
            }
        }
        if (timerCloseStartDoor > 0)
        {
            timerCloseStartDoor -= Time.deltaTime;
            if (timerCloseStartDoor <= 0)
            {
                // Clearing startTimerTeleSDoor lets a later press arm a new countdown.
                startDoor.isTrigger = false;
                openStartDoor = false;
                startTimerTeleSDoor = false;
            }
        }
        if (timerCloseFinalDoor > 0)
        {
            timerCloseFinalDoor -= Time.deltaTime;
            if (timerCloseFinalDoor <= 0)
            {
                finalDoor.isTrigger = false;
                openFinaltDoor = false;
                startTimerTeleFDoor = false;
            }
        }
    }

    private void OpenStartDoor()
    {
        if (button.isPushed)
        {
            if (openStartDoor == false)
            {
                if (isPushedButton == false)
                {
                    // startTimerTeleSDoor keeps the 1.8-second value from being rewritten every
                    // frame while the button is held.
                    if (startTimerTeleSDoor == false)
                    {
                        startTimerTeleSDoor = true;
                        timerTeleportationStartDoor = 1.8f;
                    }
                }
            }
        }
        else
        {
            // Releasing the button cancels a pending countdown and clears the latch; a door that
            // is already open still closes on its own timer.
            isPushedButton = false;
            timerTeleportationStartDoor = 0;
            startTimerTeleSDoor = false;
        }
    }
    private void OpenFinalDoor()
    {
        if (button.isPushed)
        {
            if (openFinaltDoor == false)
            {
                if (isPushedButton == false)
                {
                    if (startTimerTeleFDoor == false)
                    {
                        startTimerTeleFDoor = true;
                        timerTeleportationFinalDoor = 1.8f;
                    }
                }
            }
        }
        else
        {
            isPushedButton = false;
            timerTeleportationFinalDoor = 0;
            startTimerTeleFDoor = false;
        }
    }
}
