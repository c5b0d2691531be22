/*
 * Switches one steam jet on or off: its audio, particles and child box collider start or stop
 * together, and a stop flag makes repeated calls do nothing until the opposite call arrives.
 */
using UnityEngine;

public class BlinkSteam : MonoBehaviour
{
    [HideInInspector] public AudioSource sors;
    [HideInInspector] public ParticleSystem pses;
    [HideInInspector] public BoxCollider2D cols;

    public bool enabledSteam = true;
    private bool isStopSteam = true;

    private void Awake()
    {
        isStopSteam = enabledSteam;

        sors = GetComponent<AudioSource>();
        pses = GetComponent<ParticleSystem>();
        cols = GetComponentInChildren<BoxCollider2D>();
    }

    private void OnEnable()
    {
        enabledSteam = true;
        // Marks the jet as stopped, so the first StartSteam after enabling plays, whatever state
        // the jet was left in.
        isStopSteam = enabledSteam;
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void StopSteam()
    {
        // While enabledSteam is false, both StopSteam and StartSteam do nothing.
        if (enabledSteam)
        {
            if (!isStopSteam)
            {
                sors.Stop();
                pses.Stop();
                cols.enabled = false;
                isStopSteam = true;
            }
        }
    }

    public void StartSteam()
    {
        if (enabledSteam)
        {
            if (isStopSteam)
            {
                sors.Play();
                pses.Play();
                cols.enabled = true;
                isStopSteam = false;
            }
        }
    }
}
