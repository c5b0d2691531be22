/*
 * Runs a magpie scene as a small state machine driven through SET_State. State 0 is the reset
 * look, with the door closed, the wire whole and both letters shown. State 1 fetches the hero and
 * takes off, and state 2 keeps the bird turned toward the hero and lets a "hand" collider take the
 * letter. State 3 starts the leaving animation and hides the letters. faceleft tracks the x scale
 * of magpieAnimObj and changes only through Flip.
 */
using UnityEngine;

public class MagpieBiggunovo : MonoBehaviour
{
    public int letternum;

    public GameObject magpieAnimObj;
    public GameObject doorClosed, doorOpen;
    public GameObject wire;
    public GameObject wirebroken;
    public GameObject letter_0;
    public GameObject letter_1;
    public GameObject bodyvert, bodyhor;
    public GameObject hero;

    public AudioSource sorMagpie, sorDoor;
    public AudioClip doorWireBroke;
    public AudioClip doorWireShutDown;
    public AudioClip sndMagpie, sndMagpie2, sndWireCut_0, sndWireCut_1;

    public Animator animMain;
    public Animator animMagpie;
    public int state;

    public ParticleSystem psWire;
    private void OnEnable()
    {
        SET_State(0);
        // A negative x scale is flipped positive, and faceleft ends true either way, so after
        // enable a positive scale goes with faceleft true.
        if(magpieAnimObj.transform.localScale.x<0)
        {
            faceleft = false;
            Flip();
        }
        else
        {
            faceleft = true;
        }
        
    }

    void Update()
    {
        // Facing follows the hero only in state 2 and only once hero has been set.
        if (state == 2)
        {
            if (hero != null)
            {
                if (faceleft)
                {
                    if (hero.transform.position.x > transform.position.x)
                    {
                        Flip();
                    }
                }
                else
                {
                    if (hero.transform.position.x < transform.position.x)
                    {
                        Flip();
                    }
                }
            }
        }
    }



    public void SET_State(int stt)
    {
        state = stt;
        switch (state)
        {

            case 0:
                doorClosed.SetActive(true);
                doorOpen.SetActive(false);
                wire.SetActive(true);
                wirebroken.SetActive(false);
                letter_0.SetActive(true);
                letter_1.SetActive(true);
                bodyvert.SetActive(false);
                bodyhor.SetActive(true);
                break;

            case 1://wirebraking

                // The hero reference is fetched from Hero.instance here; while hero is still null,
                // the state 2 tracking in Update is skipped.
                hero = Hero.instance.gameObject;
                sorMagpie.Play();
                animMagpie.SetBool("ground",false);
                break;

            case 2:
                break;

            case 3:
                animMain.SetTrigger("go");
                // Turns the bird before the "go" animation if it currently faces left.
                if (faceleft)
                {
                    Flip();
                }
                letter_0.SetActive(false);
                letter_1.SetActive(false);
                break;
        }
    }

    public void SetHor()
    {
        bodyvert.SetActive(false);
        bodyhor.SetActive(true);
    }

    public void SetVer()
    {
        bodyvert.SetActive(true);
        bodyhor.SetActive(false);
    }

    public void WireBrake()
    {
        psWire.Play();
        wire.SetActive(false);
        wirebroken.SetActive(true);
        sorMagpie.PlayOneShot(doorWireBroke);
        // The second argument scales this clip's volume to 0.4.
        sorDoor.PlayOneShot(doorWireShutDown,0.4f);

    }

    public void DoorOpen()
    {
        doorClosed.SetActive(false);
        doorOpen.SetActive(true);
        sorDoor.Play();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // A "hand" contact counts only in state 2; it hands over the letter and moves to state 3,
        // so it happens once until the state is set back.
        if (state == 2)
        {
            if (col.CompareTag("hand"))
            {
                LetterTake();
                SET_State(3);
            }
        }
    }
    public void SndMagpie(int x)
    {
        // Values outside 0 to 3 play nothing.
        switch (x)
        {
            case 0:
                sorMagpie.PlayOneShot(sndMagpie);
                break;

            case 1:
                sorMagpie.PlayOneShot(sndMagpie2);
                break;

            case 2:
                sorMagpie.PlayOneShot(sndWireCut_0);
                break;

            case 3:
                 sorMagpie.PlayOneShot(sndWireCut_1);
                break;

        }
    }

    private bool faceleft;

    public void Flip()
    {
        Vector3 theScale = magpieAnimObj.transform.localScale;
        theScale.x *= -1;
        magpieAnimObj.transform.localScale = theScale;

        faceleft = !faceleft;
    }

    public void LetterTake()
    {
        // Rings the hero's bell and opens story entry letternum through the UI singleton.
        HeroSound.instHeroSound.RingMyBell();
        MainScriptUI.mainInst.StoryON(letternum);
    }
}
