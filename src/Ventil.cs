/*
 * Toggles a group of steam objects. Awake builds arrays of each object's audio source, particle
 * system and child box collider, indexed like steams, plus a list of its BlinkSteam components.
 * OnEnable copies the inspector flag on into the runtime state _on and applies it. Each "hand"
 * contact calls OnOff, which flips _on, updates the animator and plays this valve's sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ventil : MonoBehaviour
{
    public GameObject[] steams;
    public AudioSource[] sors;
    public ParticleSystem[] pses;
    public List<BlinkSteam> bsList;
    public AudioSource sorThis;
    public BoxCollider2D[] cols;
    public Animator anim;
    public bool on, once;
    private bool _on;
    public Povariha scrPov;

    public GameObject deactivatableGO;

    private void Awake()
    {
        // These arrays are rebuilt here, replacing any inspector values. Each steam object needs
        // all three components, or later Play and enabled calls fail.
        sors = new AudioSource[steams.Length];
        pses = new ParticleSystem[steams.Length];
        cols = new BoxCollider2D[steams.Length];

        for (int i = 0; i < steams.Length; i++)
        {
            sors[i] = steams[i].GetComponent<AudioSource>();
            pses[i] = steams[i].GetComponent<ParticleSystem>();
            cols[i] = steams[i].GetComponentInChildren<BoxCollider2D>();

            // bsList is appended to, not cleared, so entries already set in the inspector stay in
            // it.
            if (steams[i].GetComponent<BlinkSteam>())
            {
                bsList.Add(steams[i].GetComponent<BlinkSteam>());
            }
        }
    }

    void OnEnable()
    {
        // on only sets the starting state; later toggles change _on alone.
        _on = on;
        
        if(deactivatableGO != null)
            deactivatableGO.SetActive(true);

        if (_on)
        {
            for (int i = 0; i < steams.Length; i++)
            {
                sors[i].Play();
                pses[i].Play();
                cols[i].enabled = true;
            }
        }
        else
        {
            // An off valve turns its jets off again, even if they were on when it was disabled.
            for (int i = 0; i < steams.Length; i++)
            {
                sors[i].Stop();
                pses[i].Stop();
                cols[i].enabled = false;
            }
            foreach (var Blstm in bsList)
            {
                Blstm.enabledSteam = false;
            }
        }
        anim.SetBool("on", _on);
    }
    public void OnTriggerEnter2D(Collider2D co)
    {
        if(co.tag=="hand")
        {
            OnOff();
        }
    }
    public void OnOff()
    {
        if (_on)
        {
            for (int i = 0; i < steams.Length; i++)
            {
                sors[i].Stop();
                pses[i].Stop();
                cols[i].enabled = false;
            }
            foreach(var Blstm in bsList)
            {
                Blstm.enabledSteam = false;
            }
            // Scenes without a Povariha leave scrPov empty. A saved Povariha is not told about the
            // steam.
            if (scrPov != null)
                if (!scrPov.saved)
                {
                    scrPov.steam = true;
                    scrPov.CheckStatus();
                }
            if (deactivatableGO != null)
                deactivatableGO.SetActive(false);

            _on = false;
        }
        else
        {
            // With once set, turning the valve back on flips _on and the animator, but the steam
            // stays off, so the jets can only be shut.
            if (!once)
            {
                for (int i = 0; i < steams.Length; i++)
                {
                    sors[i].Play();
                    pses[i].Play();
                    cols[i].enabled = true;
                }
                foreach (var Blstm in bsList)
                {
                    Blstm.enabledSteam = true;
                }
            }
            _on = true;
        }
        anim.SetBool("on", _on);
        sorThis.Play();
    }
}
