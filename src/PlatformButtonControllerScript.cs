/*
 * Drives the MovingPlatform on the same GameObject from a SimpleButtonScript, which is polled
 * every frame. Update picks one mode: turnOffToDownPostion runs ButtonTurnOff, otherwise turnOffOn
 * runs ButtonTurnOffOn, and with neither set nothing happens. Both modes turn the button's held
 * state into one-shot edges using the leverTurnOn and leverTurnOff pair. They act on the platform
 * by writing its enableMoving switch or by clearing its two limit-pause flags.
 */
using UnityEngine;

public class PlatformButtonControllerScript : MonoBehaviour
{
    public float timeOfPause = 1.2f;//Время задержки рычага до возможности вернуться в исходное положение.

    [HideInInspector]
    public Lever lever;//Рычаг.

    /// <summary>
    /// Tested with Unity's object truth check, so a missing or destroyed button makes both button
    /// modes do nothing.
    /// </summary>
    public SimpleButtonScript button;//Кнопка.

    public bool turnOffOn;//Включается/выключается.

    public bool turnOffToDownPostion;//Отключается и движется вниз.

    public bool pauseInDownOrLeftLimit;
    public bool pauseInUpOrRightLimit;
    
    /*Переменные для управления рычагом.*/
    private bool isResetLever;//Флаг, уже дернули (один раз) рычаг.
    /// <summary>
    /// Edge-detection pair. A branch fires only while its own flag is still false, so each push or
    /// release is acted on once rather than every frame. Both start false, so the first poll always
    /// fires one branch.
    /// </summary>
    private bool leverTurnOff;//Флаг, рычаг выключен.
    private bool leverTurnOn;//Флаг, рычаг включен.

    private MovingPlatform platform;//Платформа.

    private bool startMovingPlatform;//Управление платформой - флаг.

    private float timerPause;

    private void Awake()
    {
        // Requires a MovingPlatform on this same GameObject; every mode reads or writes it without
        // a null check.
        platform = GetComponent<MovingPlatform>();
    }

    private void OnEnable()
    {
        // Clearing the flags on each enable makes the first poll after re-enabling act on the
        // button's current state again.
        isResetLever = false;
        leverTurnOff = false;
        leverTurnOn = false;

        startMovingPlatform = false;

        timerPause = 0;
    }

    private void Update()
    {
        // turnOffToDownPostion wins when both mode flags are set.
        if (turnOffToDownPostion)
        {
            ButtonTurnOff();
        }
        else if (turnOffOn)
        {
            ButtonTurnOffOn();
        }
    }

    private void LeverIsControllingPlatformDownPause()
    {
        if (lever && lever.isFixLever)
        {
            if (lever.leverParameter == 1f && leverTurnOn == false)
            {
                leverTurnOn = true;
                leverTurnOff = false;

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

            if (platform.downOrLeftLimPause && isResetLever == false)
            {
                isResetLever = true;

                lever.SetLeverParameter(-1);

                Hero.instance.DoNotOnPulting();
            }

            if (platform.upOrRightLimPause)
            {
                isResetLever = false;
                platform.upOrRightLimPause = false;
            }
        }

        if (timerPause > 0f)
        {
            timerPause -= Time.deltaTime;

            if (timerPause <= 0f)
            {
                platform.downOrLeftLimPause = false;
            }
        }
    }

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
    
    /// <summary>
    /// Maps the button straight onto platform.enableMoving: holding it switches movement on and
    /// releasing it switches movement off. For example, right after enabling with the button up,
    /// the release branch fires on the first frame and sets enableMoving to false.
    /// </summary>
    private void ButtonTurnOffOn()
    {
        if (button)
        {
            if (button.isPushed && leverTurnOn == false)
            {
                platform.enableMoving = true;

                leverTurnOn = true;
                leverTurnOff = false;
            }

            if (button.isPushed == false && leverTurnOff == false)
            {

                platform.enableMoving = false;

                leverTurnOn = false;
                leverTurnOff = true;
            }

            // Checked on every poll, not only on edges. While enableControlLimPause is set,
            // neither limit-pause flag stays set past this poll.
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

    /// <summary>
    /// Leaves enableMoving alone and works only through the pause flags.
    /// </summary>
    private void ButtonTurnOff()
    {
        if (button)
        {
            if (button.isPushed && leverTurnOn == false)
            {
                leverTurnOn = true;
                leverTurnOff = false;
            }

            if (button.isPushed == false && leverTurnOff == false)
            {
                leverTurnOn = false;
                leverTurnOff = true;
            }

            // Cleared whether or not the button is pushed, so a pause at the up/right limit never
            // outlasts this poll.
            if (platform.upOrRightLimPause)
            {

                platform.upOrRightLimPause = false;
            }

            // By this point leverTurnOn matches button.isPushed. Releasing the button therefore
            // lets the down/left pause stay set, and a platform waiting there keeps it until the
            // next push.
            if (platform.downOrLeftLimPause && leverTurnOn)
            {

                platform.downOrLeftLimPause = false;
            }
        }
    }
}
