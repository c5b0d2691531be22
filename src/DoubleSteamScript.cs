/*
 * Turns a group of steam vents on or off together: each entry of steams supplies an AudioSource, a
 * ParticleSystem and a BoxCollider2D, which are started or stopped as one.
 */
using UnityEngine;

public class DoubleSteamScript : MonoBehaviour
{
    public GameObject[] steams;
    public AudioSource[] sors;
    public ParticleSystem[] pses;
    public BoxCollider2D[] cols;

    private void Awake()
    {
        // Awake replaces whatever the inspector put in these arrays, so index i of each belongs to
        // steams[i]; GetComponentInChildren also searches steams[i] itself.
        sors = new AudioSource[steams.Length];
        pses = new ParticleSystem[steams.Length];
        cols = new BoxCollider2D[steams.Length];

        for (int i = 0; i < steams.Length; i++)
        {
            sors[i] = steams[i].GetComponent<AudioSource>();
            pses[i] = steams[i].GetComponent<ParticleSystem>();
            cols[i] = steams[i].GetComponentInChildren<BoxCollider2D>();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OffSteams()
    {
        for(int i = 0; i < steams.Length; i++)
        {
            sors[i].Stop();
            pses[i].Stop();
            cols[i].enabled = false;
            
        }
    }

    public void OnSteams()
    {
        for (int i = 0; i < steams.Length; i++)
        {
            sors[i].Play();
            pses[i].Play();
            cols[i].enabled = true;

        }
    }
}
