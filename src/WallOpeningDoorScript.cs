/*
 * A door worked by colliders tagged hand. When blocked it only plays sndTrkTrk. When locked it
 * checks Hero.instance.keys[keyNum], either unlocking and handing the key to GetOFFInterObj or
 * playing a sound and showing cloud for 2 seconds. When unlocked, each touch toggles between
 * OpenDoor and CloseDoor.
 */
using UnityEngine;

public class WallOpeningDoorScript : MonoBehaviour
{
    public bool blocked = false;
    public bool _locked = false;
    public int keyNum = 0;
    /// <summary>
    /// Working copy of _locked, taken on every enable, so disabling and re-enabling relocks a door
    /// unlocked at runtime.
    /// </summary>
    bool locked;
    public GameObject doorOpened;
    public GameObject doorClosed;
    public Collider2D closedCollider;
    public AudioSource sor;
    public AudioClip sndTrkTrk;
    public AudioClip sndLockOpen;
    public GameObject cloud;
    bool open = false;
    float timer = 0f;
    bool cloudOn = false;
    private void OnEnable()
    {
        locked = _locked;
        open = false;
        doorOpened.SetActive(false);
        doorClosed.SetActive(true);
        closedCollider.isTrigger = false;
        cloud.SetActive(false);
        cloudOn = false;
    }
    void Update()
    {
        if (cloudOn)
        {
            // The cloud stays up until timer, counted down per frame, reaches zero.
            if (timer <= 0)
            {
                cloud.SetActive(false);
                cloudOn = false;
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }
    public void OpenDoor()
    {
        doorOpened.SetActive(true);
        doorClosed.SetActive(false);
        // Making the closed collider a trigger removes its solid blocking while the door is open.
        closedCollider.isTrigger = true;
        open = true;
        sor.Play();
    }
    public void CloseDoor()
    {
        doorOpened.SetActive(false);
        doorClosed.SetActive(true);
        closedCollider.isTrigger = false;
        open = false;
        sor.Play();
    }
    private void OnTriggerEnter2D(Collider2D co)
    {
        if (co.tag == "hand")
        {
            if (!blocked)
            {
                if (locked)
                {
                    if (Hero.instance.keys[keyNum])
                    {
                        sor.PlayOneShot(sndLockOpen);
                        Hero.instance.GetOFFInterObj(keyNum);
                        // Unlocking does not open the door; the next hand touch does.
                        locked = false;
                    }
                    else
                    {
                        sor.PlayOneShot(sndTrkTrk);
                        timer = 2f;
                        cloudOn = true;
                        cloud.SetActive(true);
                    }
                }
                else
                {
                    if (open == false)
                    {
                        OpenDoor();
                    }
                    else
                    {
                        CloseDoor();
                    }
                }
            }
            else
            {
                sor.PlayOneShot(sndTrkTrk);
            }
        }
    }
}
