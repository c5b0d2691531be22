/*
 * Drives the MovingPlatform on the same GameObject from a Lever, a SimpleButtonScript or a
 * TriggerButtonScript, polled every frame. Update runs one mode, chosen by the first set flag in
 * this order: pauseInDownOrLeftLimit, pauseInUpOrRightLimit, turnOffToDownPostion, turnOffOn,
 * buttonController, triggerButtonController. Lever modes act only while the lever reports
 * isFixLever, and they react to leverParameter being exactly 1 or -1. Button modes react to
 * isPushed edges. Modes steer the platform through enableMoving, its two limit-pause flags and
 * ReverseMove.
 */
using UnityEngine;

public class PlatformControllerScript : MonoBehaviour
{
    public float timeOfPause = 1.2f;//Время задержки рычага до возможности вернуться в исходное положение.

    public Lever lever;//Рычаг.

    public bool turnOffOn;//Включается/выключается.

    public bool turnOffToDownPostion;//Отключается и движется вниз.
    
    public bool pauseInDownOrLeftLimit;
    public bool pauseInUpOrRightLimit;
    
    /*Переменные для управления рычагом.*/
    private bool isResetLever;//Флаг, уже дернули (один раз) рычаг.
    /// <summary>
    /// One-shot flags for the lever. A branch runs only while its own flag is still false, so a
    /// lever held at 1 or -1 triggers its action once. Any value other than exactly 1 or -1 leaves
    /// both flags unchanged.
    /// </summary>
    private bool leverTurnOff;//Флаг, рычаг выключен.
    private bool leverTurnOn;//Флаг, рычаг включен.

    /*Управление кнопкой.*/
    public bool buttonController;//Включить габариты для управления кнопкой.
    public SimpleButtonScript button;//Кнопка. 
    public bool triggerButtonController;//Включить габариты для управления кнопкой.
    public TriggerButtonScript triggerButton;//Триггерная кнопка. 
    /// <summary>
    /// Edge flag for the button modes: set on a press and cleared on a release, so each press and
    /// each release is handled once.
    /// </summary>
    private bool isPushedButton;//Была нажата кнопка.

    public bool pushUpMove;//Двигаться вверх по нажатию.
    public bool pushDownMove;//Двигаться вниз по нажатию.

    public bool timingMove;//Если установлена галка, то после нажатия кнопки, платформа будет двигаться в нерабочем положении, а потом вернется обратно.

    /// <summary>
    /// Seconds, counted down in timerTimeToMove from each press edge. A new press while the
    /// countdown runs restarts it from the full value.
    /// </summary>
    public float timeToMove;//Через какое время вернется обратно платформа в исходное положение.

    private float timerTimeToMove;//Время, через которое платформа вернется обратно.

    private MovingPlatform platform;//Платформа.

    private bool startMovingPlatform;//Управление платформой - флаг.

    private float timerPause;

    private void Awake()
    {
        platform = GetComponent<MovingPlatform>();
    }

    private void OnEnable()
    {
        isResetLever = false;
        leverTurnOff = false;
        leverTurnOn = false;

        startMovingPlatform = false;

        timerPause = 0;

        /*Для управления с помощью кнопки.*/
        timerTimeToMove = 0;
        // With isPushedButton false, a button already held when the object is enabled counts as a
        // fresh press on the first poll.
        isPushedButton = false;
    }

    private void Update()
    {
        // A set pause flag shadows every later setting; for example, turnOffOn has no effect while
        // pauseInUpOrRightLimit is set.
        if (pauseInDownOrLeftLimit)
        {
            LeverIsControllingPlatformDownPause();
        }
        else if (pauseInUpOrRightLimit)
        {
            LeverIsControllingPlatformUpPause();
        }
        else
        {
            if (turnOffToDownPostion)
            {
                LeverTurnOff();
            }
            else
            {
                if (turnOffOn)
                {
                    LeverTurnOffOn();
                }
                else
                {
                    if (buttonController)
                    {
                        ButtonController();
                    }
                    else
                    {
                        if (triggerButtonController)
                        {
                            TriggerButtonController();
                        }
                    }
                }
            }
        }
    }

    private void TriggerButtonController()
    {
        if (triggerButton)
        {
            if (pushUpMove)
            {
                if (timingMove)
                {
                    // Press edge in timed mode: starts the return countdown, clears any down/left
                    // pause and, if the platform is heading down, reverses it so it heads up.
                    if (triggerButton.isPushed && isPushedButton == false)
                    {
                        isPushedButton = true;

                        timerTimeToMove = timeToMove;

                        if (platform.downOrLeftLimPause)
                        {
                            platform.downOrLeftLimPause = false;
                        }

                        if (platform.GetMoveToDown())
                        {
                            platform.ReverseMove();
                        }
                    }

                    // Release only re-arms the press edge; in timed mode the return is driven by
                    // the timer, not by letting go.
                    if (triggerButton.isPushed == false && isPushedButton)
                    {
                        isPushedButton = false;
                    }

                    // Runs whether or not the button is held. Example: with timeToMove 3, a press
                    // at t = 0 gives the return at about t = 3, and a second press at t = 2 moves
                    // it to about t = 5.
                    if (timerTimeToMove > 0f)
                    {
                        timerTimeToMove -= Time.deltaTime;

                        if (timerTimeToMove <= 0f)
                        {
                            timerTimeToMove = 0f;

                            // If the platform is waiting at the up/right limit, clearing that
                            // pause lets it leave; if it is still travelling, ReverseMove turns it
                            // back at once.
                            if (platform.upOrRightLimPause)
                            {
                                platform.upOrRightLimPause = false;
                            }
                            else
                            {
                                platform.ReverseMove();
                            }
                        }
                    }
                }
                else
                {
                    // Untimed mode follows the button. A press releases a down/left pause or
                    // reverses a moving platform, and a release does the same toward the up/right
                    // end.
                    if (triggerButton.isPushed && isPushedButton == false)
                    {
                        isPushedButton = true;

                        if (platform.downOrLeftLimPause)
                        {
                            platform.downOrLeftLimPause = false;
                        }
                        else
                        {
                            platform.ReverseMove();
                        }
                    }

                    if (triggerButton.isPushed == false && isPushedButton)
                    {
                        isPushedButton = false;

                        if (platform.upOrRightLimPause)
                        {
                            platform.upOrRightLimPause = false;
                        }
                        else
                        {
                            platform.ReverseMove();
                        }
                    }
                }
            }

            // Mirrors the untimed up mode with the limits swapped; there is no timed variant.
            if (pushDownMove)
            {
                if (triggerButton.isPushed && isPushedButton == false)
                {
                    isPushedButton = true;

                    if (platform.upOrRightLimPause)
                    {
                        platform.upOrRightLimPause = false;
                    }
                    else
                    {
                        platform.ReverseMove();
                    }
                }

                if (triggerButton.isPushed == false && isPushedButton)
                {
                    isPushedButton = false;

                    if (platform.downOrLeftLimPause)
                    {
                        platform.downOrLeftLimPause = false;
                    }
                    else
                    {
                        platform.ReverseMove();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same behaviours as TriggerButtonController, read from the SimpleButtonScript's isPushed.
    /// </summary>
    private void ButtonController()
    {
        if (button)
        {
            if (pushUpMove)
            {
                if (timingMove)
                {
                    if (button.isPushed && isPushedButton == false)
                    {
                        isPushedButton = true;

                        timerTimeToMove = timeToMove;

                        if (platform.downOrLeftLimPause)
                        {
                            platform.downOrLeftLimPause = false;
                        }
                        
                        // A press reverses only a platform heading down; one already heading up
                        // keeps going.
                        if (platform.GetMoveToDown())
                        {
                            platform.ReverseMove();
                        }
                    }

                    if (button.isPushed == false && isPushedButton)
                    {
                        isPushedButton = false;
                    }

                    if (timerTimeToMove > 0f)
                    {
                        timerTimeToMove -= Time.deltaTime;

                        if (timerTimeToMove <= 0f)
                        {
                            timerTimeToMove = 0f;

                            if (platform.upOrRightLimPause)
                            {
                                platform.upOrRightLimPause = false;
                            }
                            else
                            {
                                platform.ReverseMove();
                            }
                        }
                    }
                }
                else
                {
                    if (button.isPushed && isPushedButton == false)
                    {
                        isPushedButton = true;

                        if (platform.downOrLeftLimPause)
                        {
                            platform.downOrLeftLimPause = false;
                        }
                        else
                        {
                            platform.ReverseMove();
                        }
                    }

                    if (button.isPushed == false && isPushedButton)
                    {
                        isPushedButton = false;

                        if (platform.upOrRightLimPause)
                        {
                            platform.upOrRightLimPause = false;
                        }
                        else
                        {
                            platform.ReverseMove();
                        }
                    }
                }
            }

            if (pushDownMove)
            {
                if (button.isPushed && isPushedButton == false)
                {
                    isPushedButton = true;

                    if (platform.upOrRightLimPause)
                    {
                        platform.upOrRightLimPause = false;
                    }
                    else
                    {
                        platform.ReverseMove();
                    }
                }

                if (button.isPushed == false && isPushedButton)
                {
                    isPushedButton = false;

                    if (platform.downOrLeftLimPause)
                    {
                        platform.downOrLeftLimPause = false;
                    }
                    else
                    {
                        platform.ReverseMove();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds the platform at the down/left limit until the lever is pulled to 1, then releases it
    /// timeOfPause seconds later. Example with 1.2: the platform stops, the lever is forced back to
    /// -1 and the player pulls it to 1. The timer starts at 1.2, and about 1.2 s later the pause is
    /// cleared. Pulling back to -1 before then zeroes the timer, so the platform keeps waiting.
    /// </summary>
    private void LeverIsControllingPlatformDownPause()
    {
        if (lever && lever.isFixLever)
        {
            if (lever.leverParameter == 1f && leverTurnOn == false)
            {
                leverTurnOn = true;
                leverTurnOff = false;

                // Starts only if the lever was already reset at this limit and the platform is
                // still waiting there, so a pull during travel starts nothing.
                if (isResetLever && platform.downOrLeftLimPause)
                {
                    timerPause = timeOfPause;
                }
            }

            if (lever.leverParameter == -1f && leverTurnOff == false)
            {
                leverTurnOn = false;
                leverTurnOff = true;

                timerPause = 0f;
            }

            // First frame of a down/left wait: marks the reset done, forces the lever back to -1
            // and calls Hero.instance.DoNotOnPulting. isResetLever keeps this from repeating on
            // later frames of the same wait.
            if (platform.downOrLeftLimPause && isResetLever == false)
            {
                isResetLever = true;

                lever.SetLeverParameter(-1);

                Hero.instance.DoNotOnPulting();
            }

            // Reaching the opposite limit re-arms the reset for the next visit and clears that
            // pause at once.
            if (platform.upOrRightLimPause)
            {
                isResetLever = false;
                platform.upOrRightLimPause = false;
            }
        }

        // Sits outside the isFixLever check, so a started countdown keeps running even if the
        // lever stops reporting isFixLever.
        if (timerPause > 0f)
        {
            timerPause -= Time.deltaTime;

            if (timerPause <= 0f)
            {
                platform.downOrLeftLimPause = false;
            }
        }
    }

    /// <summary>
    /// Mirror of LeverIsControllingPlatformDownPause with the limits swapped: the wait happens at
    /// the up/right limit, and the down/left pause is cleared immediately.
    /// </summary>
    private void LeverIsControllingPlatformUpPause()
    {
        if (lever && lever.isFixLever)
        {
            if (lever.leverParameter == 1f && leverTurnOn == false)
            {
                leverTurnOn = true;
                leverTurnOff = false;

                if (isResetLever && platform.upOrRightLimPause)
                {
                    timerPause = timeOfPause;
                }
            }

            if (lever.leverParameter == -1f && leverTurnOff == false)
            {
                leverTurnOn = false;
                leverTurnOff = true;

                timerPause = 0f;
            }

            if (platform.upOrRightLimPause && isResetLever == false)
            {
                isResetLever = true;

                lever.SetLeverParameter(-1);

                Hero.instance.DoNotOnPulting();
            }

            if (platform.downOrLeftLimPause)
            {
                isResetLever = false;
                platform.downOrLeftLimPause = false;
            }
        }

        if (timerPause > 0f)
        {
            timerPause -= Time.deltaTime;

            if (timerPause <= 0f)
            {
                platform.upOrRightLimPause = false;
            }
        }
    }

    /// <summary>
    /// The up/right pause is always cleared, but the down/left pause only while the lever is at 1.
    /// With the lever at -1, a platform reaching the down/left limit stays paused there.
    /// </summary>
    private void LeverTurnOff()
    {
        if (lever && lever.isFixLever)
        {
            if (lever.leverParameter == 1f && leverTurnOn == false)
            {
                leverTurnOn = true;
                leverTurnOff = false;
            }

            if (lever.leverParameter == -1f && leverTurnOff == false)
            {
                leverTurnOn = false;
                leverTurnOff = true;
            }

            if (platform.upOrRightLimPause)
            {
                
                platform.upOrRightLimPause = false;
            }

            if (platform.downOrLeftLimPause && leverTurnOn)
            {
                
                platform.downOrLeftLimPause = false;
            }
        }
    }

    /// <summary>
    /// A change to 1 sets enableMoving true and a change to -1 sets it false, each once per change.
    /// </summary>
    private void LeverTurnOffOn()
    {
        if (lever && lever.isFixLever)
        {
            if (lever.leverParameter == 1f && leverTurnOn == false)
            {
                platform.enableMoving = true;

                leverTurnOn = true;
                leverTurnOff = false;
            }

            if (lever.leverParameter == -1f && leverTurnOff == false)
            {

                platform.enableMoving = false;

                leverTurnOn = false;
                leverTurnOff = true;
            }

            // Clears both pauses on every frame the lever reports isFixLever, not only on changes.
            if (platform.enableControlLimPause)
            {
                if (platform.upOrRightLimPause)
                {
                    platform.upOrRightLimPause = false;
                }

                if (platform.downOrLeftLimPause)
                {
                    platform.downOrLeftLimPause = false;
                }
            }
        }
    }
    
}
