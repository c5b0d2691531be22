/*
 * A floor button pressed by trigger contact from objects tagged Player or pull. It switches
 * between sprite children for released, pressed, pressed-without-power and released-powered looks
 * and plays a sound on each change. Contact keeps countPoped at 3, and FixedUpdate releases the
 * button three fixed steps after the last contact. Optional modes: a queue button must be pressed
 * in order through a shared ButtonQueueList, a power-gated button only presses while isPowered,
 * and a timed-power button stays latched for timeForPower seconds after a press.
 */
using UnityEngine;

public class SimpleButtonScript : MonoBehaviour
{
    public GameObject popedSprite;
    public GameObject pushedSprite;
    public GameObject pushedSpriteNoPower;
    public GameObject popedSpritePower;
    public bool isQueueList = false;
    [HideInInspector] public bool isPowered;
    public bool isWorkingByPower = false;
    public bool isTimingForPower = false;
    public float timeForPower = 0;
    private float timerTimeForPower;
    public bool isPushed = false;
    public bool isPushedInQueue = false;
    [HideInInspector] public ButtonQueueList queueList;
    [HideInInspector] public int queueIndex = 0;
    /// <summary>
    /// Fixed steps left until release; 0 means no release is pending.
    /// </summary>
    [HideInInspector] public int countPoped = 0; 
    private AudioSource sor;
    public AudioClip snd1;
    public AudioClip snd2;
    public AudioClip sndWrong;
    public AudioClip sndRight;
    private void Awake()
    {
        popedSprite.SetActive(true);
        pushedSprite.SetActive(false);
        if (pushedSpriteNoPower)
        {
            pushedSpriteNoPower.SetActive(false);
        }
        isPushed = false;
        isPushedInQueue = false;
        countPoped = 0;
        sor = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Repeats the Awake reset for each activation. A timed-power button always starts powered.
    /// </summary>
    private void OnEnable()
    {
        popedSprite.SetActive(true);
        pushedSprite.SetActive(false);
        if (pushedSpriteNoPower)
        {
            pushedSpriteNoPower.SetActive(false);
        }
        if (popedSpritePower)
        {
            popedSpritePower.SetActive(false);
        }
        isPushed = false;
        isPushedInQueue = false;
        isPowered = false;
        countPoped = 0;
        timerTimeForPower = 0;
        if (isTimingForPower)
        {
            isPowered = true;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Same countdown for both kinds, except that a queue button accepted in sequence
        // (isPushedInQueue) stays down when it reaches zero.
        if (!isQueueList)
        {
            if (countPoped > 0)
            {
                countPoped--;
                if (countPoped == 0)
                {
                    Poped();
                }
            }
        }else if (countPoped > 0)
            {
                countPoped --;
                if ((countPoped == 0)&& !isPushedInQueue)
                {
                    Poped();
                }
            }
        // Counts seconds of fixed time; reaching zero shows the timed button's power as gone.
        if (timerTimeForPower>0)
        {
            timerTimeForPower -= Time.fixedDeltaTime;
            if (timerTimeForPower <= 0)
            {
                timerTimeForPower = 0;
                OffPowerTimingButton();
            }
        }
    }
    /// <summary>
    /// While a timed button's timer is still running, releasing keeps it latched: the
    /// powered-release sprite shows and isPushed stays true. Otherwise it goes back to the plain
    /// released look.
    /// </summary>
    public void Poped()
    {
        if (!isTimingForPower)
        {
            popedSprite.SetActive(true);
            pushedSprite.SetActive(false);
            if (pushedSpriteNoPower)
            {
                pushedSpriteNoPower.SetActive(false);
            }
            if (popedSpritePower)
            {
                popedSpritePower.SetActive(false);
            }
            isPushed = false;
        }

        else if (timerTimeForPower <= 0)
        {
            popedSprite.SetActive(true);
            pushedSprite.SetActive(false);
            if (pushedSpriteNoPower)
            {
                pushedSpriteNoPower.SetActive(false);
            }
            if (popedSpritePower)
            {
                popedSpritePower.SetActive(false);
            }
            isPushed = false;
        }
        else
        {
            popedSprite.SetActive(false);
            pushedSprite.SetActive(false);
            if (pushedSpriteNoPower)
            {
                pushedSpriteNoPower.SetActive(false);
            }
            if (popedSpritePower)
            {
                popedSpritePower.SetActive(true);
            }
            isPushed = true;
        }
        if (sor&&snd2)
        {
            sor.clip = snd2;
            sor.Play();
        }

        countPoped = 0;
        isPushedInQueue = false;
    }
    private void Pushed()
    {
        if (isQueueList)
        {
            // An already pressed queue button ignores new contact, so a latched correct press
            // cannot be counted twice.
            if (!isPushed)
            {

                popedSprite.SetActive(false);
                pushedSprite.SetActive(true);
                if (pushedSpriteNoPower)
                {
                    pushedSpriteNoPower.SetActive(false);
                }
                isPushed = true;
                if (sor && snd1)
                {
                    sor.clip = snd1;
                    sor.Play();
                }
                countPoped = 3;
                //Проверка очереди
                if (queueIndex == queueList.pushedButtonCount)
                {
                    if (queueList.IsNotPushedButton(queueIndex))
                    {
                        queueList.pushedButtonCount += 1;
                        isPushedInQueue = true;
                        if (sor && sndRight)
                        {
                            sor.PlayOneShot(sndRight,0.4f);
                        }
                    }
                }
                else
                {
                    queueList.ResetQueueList(queueIndex);
                    if (sor && sndWrong)
                    {
                        sor.PlayOneShot(sndWrong,0.3f);
                    }
                }
            }
        }
        else
        {
            if (!isWorkingByPower)
            {
                popedSprite.SetActive(false);
                pushedSprite.SetActive(true);
                if (pushedSpriteNoPower)
                {
                    pushedSpriteNoPower.SetActive(false);
                }
                isPushed = true;
                if (sor && snd1)
                {
                    sor.clip = snd1;
                    sor.Play();
                }
                countPoped = 3;
            } else if(isPowered ) {
                popedSprite.SetActive(false);
                pushedSprite.SetActive(true);
                if (pushedSpriteNoPower)
                {
                    pushedSpriteNoPower.SetActive(false);
                }
                if (popedSpritePower)
                {
                    popedSpritePower.SetActive(false);
                }
                isPushed = true;
                if (sor && snd1)
                {
                    sor.clip = snd1;
                    sor.Play();
                }
                countPoped = 3;
                if (isTimingForPower)
                {
                    timerTimeForPower =timeForPower;
                }
            }
            else
            {
                // Unpowered press: shows the no-power sprite but leaves isPushed false, then
                // releases after the usual countdown.
                popedSprite.SetActive(false);
                pushedSprite.SetActive(false);
                if (pushedSpriteNoPower)
                {
                    pushedSpriteNoPower.SetActive(true);
                }
                if (popedSpritePower)
                {
                    popedSpritePower.SetActive(false);
                }
                if (sor && snd1)
                {
                    sor.clip = snd1;
                    sor.Play();
                }
                countPoped = 3;
            }


        }
    }
    /// <summary>
    /// If the hero is still on the button when time runs out, it switches to the no-power sprite
    /// and releases three steps after contact ends. If it was already released (latched), only the
    /// countdown is set, and the next Poped shows the plain released look because the timer is now
    /// 0.
    /// </summary>
    private void OffPowerTimingButton() // Если кнопка работает по времени при включении
    {
        if (pushedSprite.activeSelf)
        {
            popedSprite.SetActive(false);
            pushedSprite.SetActive(false);
            if (pushedSpriteNoPower)
            {
                pushedSpriteNoPower.SetActive(true);
            }
            if (popedSpritePower)
            {
                popedSpritePower.SetActive(false);
            }
        }
        isPushed = false;
        if (sor && snd1)
        {
            sor.clip = snd1;
            sor.Play();
        }
        countPoped = 3;

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" || collision.tag == "pull")
        {
            Pushed();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Refreshing the countdown on every contact step delays release until three fixed steps
        // after contact ends.
        if (collision.tag == "Player" || collision.tag == "pull") { 
        countPoped = 3;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
    }
}
