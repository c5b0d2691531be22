/*
 * Swaps the door from open to closed the first time an object on layer 10 enters its trigger,
 * playing sor once; enabling the object again reopens it.
 */
using UnityEngine;

public class CloseDoorScript : MonoBehaviour
{
    public GameObject doorOpened;
    public GameObject doorClosed;

    bool closed;
    public AudioSource sor;
    public AudioClip sndTrkTrk;
    public AudioClip sndLockOpen;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        closed = false;
        doorOpened.SetActive(true);
        doorClosed.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Once closed is set, later entries do nothing, so the sound plays only on the first one.
        if(collision.gameObject.layer == 10 && !closed)
        {
            closed = true;
            doorOpened.SetActive(false);
            doorClosed.SetActive(true);
            sor.Play();

        }
    }
}
