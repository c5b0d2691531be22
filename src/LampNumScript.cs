/*
 * Shows sprLampOn while the assigned button reports pushed and hides it otherwise, polling every
 * frame; OnEnable starts it off.
 */
using UnityEngine;

public class LampNumScript : MonoBehaviour
{
    bool lampOn;

    public GameObject sprLampOn;

    public SimpleButtonScript button;

    void Start()
    {
        
    }

    private void OnEnable()
    {
        lampOn = false;
        sprLampOn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (button.isPushed)
        {
            LampOn();
        }
        else
        {
            LampOff();
        }
    }

    public void LampOn()
    {
        // The lampOn flag makes SetActive run only when the state actually changes.
        if (!lampOn)
        {
            lampOn = true;
            sprLampOn.SetActive(true);
        }
    }
    public void LampOff()
    {
        if (lampOn)
        {
            lampOn = false;
            sprLampOn.SetActive(false);
        }
    }
}
