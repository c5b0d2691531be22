/*
 * Runs a short dialogue with a character reached by the hero's hand. Action moves state on when
 * WashLiftMech was touched (state 0) or WashShkaf was touched (state 1), and from 2 to 3
 * unconditionally. SetStates then shows that state's speech sprites and starts a 2.5 s timer.
 * Update shows the big cloud and a reply one second in and ends the dialogue when the timer runs
 * out. Update also moves scrintObj along z while it flies after VoiceUp drops it in state 2.
 */
using UnityEngine;

public class WashMKF : MonoBehaviour
{
    public Hero scrHero;
    public Transform targetinob;


    public WashShkaf scrShkaf;
    public WashLiftMech scrWashMain;
    public InterObj scrintObj;


    public GameObject cloudSmall;
    public GameObject cloudBig;
    public GameObject sprBque;
    public GameObject sprBshkaf;
    public GameObject sprLque;
    public GameObject sprLmech;
    public GameObject sprLkey;
    /// <summary>
    /// Dialogue stage 0-3. Action never moves it past 3, so later touches replay the state 3
    /// sprites.
    /// </summary>
    public int state;

    /// <summary>
    /// True while a dialogue is on screen; OnTriggerEnter2D ignores touches during that time.
    /// </summary>
    private bool visible;

    private bool flying;
    /// <summary>
    /// timer counts the dialogue's 2.5 s, and tmr counts the dropped object's one-second flight.
    /// </summary>
    private float timer;
    private float tmr;

    public float interspeed;

    public AudioSource sorDown;
    public AudioSource sorUp;
    public AudioSource sorKeyFall;
    public AudioClip sndVjuhKey;
    public AudioClip sndEndCall;
    public AudioClip[] sndUp;
    public AudioClip[] sndDown;


    public void OnEnable()
    {
        visible = false;
        flying = false;
        state = 0;
        cloudSmall.SetActive(false);
        cloudBig.SetActive(false);
        scrHero.GetOFFInterObj(scrintObj.numKey);

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if ((collision.CompareTag("hand")) && !visible) Action();
    }
    public void Action()
    {
        switch (state)
        {
            case 0:
                // State advances at most one step per touch, and SetStates runs even when it does
                // not advance, so an unmet condition replays the current lines.
                if (scrWashMain.touched) state++;
                break;
            case 1:

                if (scrShkaf.touched) state++;
                break;
            case 2:
                state++;
                break;
        }
        SetStates();
        
    }
    
    public void VoiceUp()
    {
        // Action always moves 2 on to 3, so only the dialogue that enters state 2 places the
        // object at targetinob and starts its flight.
        if(state == 2)
        {
            tmr = 1;
            scrintObj.gameObject.transform.position = targetinob.position;
            scrintObj.gameObject.SetActive(true);
            sorUp.PlayOneShot(sndVjuhKey);
            flying = true;
        }
        // Random.Range with ints excludes the upper bound, so any clip in sndUp can be picked; an
        // empty array makes the index fail.
        sorUp.PlayOneShot(sndUp[Random.Range(0, sndUp.Length)]);
    }
    public void VoiceDown()
    {
        // The reply cuts off sorUp, stopped rather than paused so that VoiceUp's sounds on it are
        // heard; Play starts it again when the dialogue ends.
        sorUp.Stop();
        sorDown.PlayOneShot(sndDown[Random.Range(0, sndDown.Length)]);
    }
    public void SetStates()
    {
        switch (state)
        {
            case 0:
                sprBque.SetActive(true);
                sprBshkaf.SetActive(false);
                sprLque.SetActive(true);
                sprLmech.SetActive(false);
                sprLkey.SetActive(false);
                timer = 2.5f;
                visible = true;
                VoiceDown();
                break;
            case 1:
                sprBque.SetActive(false);
                sprBshkaf.SetActive(true);
                sprLque.SetActive(false);
                sprLmech.SetActive(true);
                sprLkey.SetActive(false);
                timer = 2.5f;
                visible = true;
                VoiceDown();
                break;
            case 2:
                sprBque.SetActive(false);
                sprBshkaf.SetActive(true);
                sprLque.SetActive(false);
                sprLmech.SetActive(false);
                sprLkey.SetActive(true);
                timer = 2.5f;
                visible = true;
                VoiceDown();
                break;
            case 3:
                sprBque.SetActive(true);
                sprBshkaf.SetActive(false);
                sprLque.SetActive(true);
                sprLmech.SetActive(false);
                sprLkey.SetActive(false);
                timer = 2.5f;
                visible = true;
                VoiceDown();
                break;
        }
        // The small cloud is shown for every state.
        cloudSmall.SetActive(true);
    }
    void Update()
    {
        if (flying)
        {
            // The flight lasts about one second: the object moves along z at interspeed per
            // second, then z is set to 0 and the fall sound plays.
            if (tmr < 0)
            {
                scrintObj.gameObject.transform.position = new Vector3(scrintObj.gameObject.transform.position.x, scrintObj.gameObject.transform.position.y, 0);
                sorKeyFall.Play();
                flying = false;
            }
            else
            {
                scrintObj.gameObject.transform.Translate(0, 0, interspeed * Time.deltaTime);
                tmr -= Time.deltaTime;
            }
        }
        if (visible)
        {
            // The cloudBig check makes the reply start once, 1 s into the 2.5 s dialogue; the end
            // of the timer hides cloudBig again.
            if (timer < 1.5f & !cloudBig.activeInHierarchy)
            {
                cloudBig.SetActive(true);
                VoiceUp();
            }
            if (timer < 0)
            {
                cloudSmall.SetActive(false);
                cloudBig.SetActive(false);
                visible = false;
                sorUp.Play();
                sorDown.PlayOneShot(sndEndCall);
            }
            else timer -= Time.deltaTime;
        }
        
    }
   
   
}
