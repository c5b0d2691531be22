/*
 * Plays the AudioSource once each time the platform on this GameObject comes back down to its
 * downLimit, checked in FixedUpdate.
 */
using UnityEngine;

public class PlatformStopSoundsScript : MonoBehaviour
{
    public AudioSource sor;

    private MovingPlatform platform;

    private bool moveToDown;

    private bool playToStopDown;

    private void Awake()
    {
        platform = GetComponent<MovingPlatform>();
    }

    private void Start()
    {
        moveToDown = false;

        playToStopDown = false;
    }

    private void OnEnable()
    {
        moveToDown = false;

        playToStopDown = false;
    }

    void FixedUpdate()
    {
        UpdateSounds();
    }

    private void UpdateSounds()
    {
        if (sor && platform)
        {
            // Being above downLimit arms the sound, so it plays only on arrival from above, not on
            // every step spent at the limit.
            if (transform.position.y > platform.downLimit)
            {
                moveToDown = true;
            }

            if (moveToDown && transform.position.y <= platform.downLimit)
            {
                moveToDown = false;

                sor.Play();
            }
        }
    }
}
