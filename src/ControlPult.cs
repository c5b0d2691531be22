/*
 * A control panel the hero can stand at. On trigger enter it registers itself on the hero (onPult,
 * right, targetMain, controlPult). While the hero stays and is onPulting with this panel as its
 * controlPult, move copies leverParameter. On exit the hero's panel state and animator bools are
 * cleared and move resets to 0. FixedUpdate turns buttonParaneter values of exactly 1 or -1 into
 * the up or down pushed state, sprites and sound; other values leave the state unchanged.
 */
using UnityEngine;

public class ControlPult : MonoBehaviour
{
    public Hero scrHero;

    public Transform target;

    public GameObject upSpritePushed;
    public GameObject downSpritePushed;

    public bool right;
    public float move = 0;
    
    public float buttonParaneter;
    public bool isFixLever;
    /// <summary>
    /// OnEnable resets this to -1 for a fixed lever and to 0 otherwise.
    /// </summary>
    public float leverParameter = -1f;
    Vector2 leftStartPosition = new Vector2(-0.9f, 1f);
    Vector2 rightStartPosition = new Vector2(0.8f, 1f);

    public bool upPushed;
    public bool downPushed;
    public bool upPushing = false;
    public bool downPushing = false;

    public bool isUpLimPosition;
    public bool isDownLimPosition;
    public bool isReturnStartPosition;
    public AudioSource sor;

    /// <summary>
    /// Counts down by one each physics step until it stops at 0.
    /// </summary>
    public int enableHandPositionCount = 0;

    void Awake()
    {
        // Runs in Awake, so both pushed sprites must already be assigned.
        buttonReset();
    }
    void Start()
    {
        // Cached in Start; all three trigger handlers use it.
        scrHero=Hero.instance;
    }
    void OnEnable()
    {
        if (isFixLever)
        {
            leverParameter = -1f;
        }
        else
        {
            leverParameter = 0;
        }
        
        move=0;
        
    }

    void FixedUpdate()
    {       
            if (enableHandPositionCount > 0) {
                enableHandPositionCount--;
            }
        
        // Exact float comparisons, so only values set to exactly 1 or -1 change the state.
        if (buttonParaneter == 1f)
        {   
            upPushed=true;
            downPushed=false;
            upSpritePushed.SetActive(true);
            downSpritePushed.SetActive(false);
            // The audio source is optional and restarts only if it is not already playing.
            if (sor != null && !sor.isPlaying) sor.Play();
        }
        else if (buttonParaneter == -1f)
        {
            upPushed=false;
            downPushed=true;
            upSpritePushed.SetActive(false);
            downSpritePushed.SetActive(true);
            if (sor != null && !sor.isPlaying) sor.Play();
        }
    }


    

    public void buttonReset()
    {
        upPushed=false;
        downPushed=false;
        upSpritePushed.SetActive(false);
        downSpritePushed.SetActive(false);
    }

    public void OutOfLimited()
    {
        // Clears both limit flags; the two methods below each set exactly one of them.
        isUpLimPosition = isDownLimPosition = false;
    }
    public void haveUpLimited()
    {
        isUpLimPosition = true;
        isDownLimPosition = false;
    }
    public void haveDownLimited()
    {
        isUpLimPosition = false;
        isDownLimPosition = true;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            scrHero.onPult=true;
            scrHero.right=right;
            scrHero.targetMain=target;
            scrHero.controlPult = this;
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Only the panel the hero registered on responds, so overlapping panels do not both
            // write move.
            if (scrHero.onPulting && scrHero.controlPult == this)
            {
                if (scrHero.onPulting == true)
                {
                    move=leverParameter; 
                }
                 else
                {
                    move=scrHero.moveHor;

                }
            }
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Clears the hero's panel state and animator bools, and unregisters any panel the hero
            // held.
            scrHero.onPult=false;
            scrHero.onPulting=false;
            scrHero.anim.SetBool("onpulting",false);
            scrHero.anim.SetBool("button",false);
            move=0;
            scrHero.controlPult = null;
        }
    }
}
