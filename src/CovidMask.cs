/*
 * Registers its renderer in the CovidMain list while enabled and sets its visibility from the
 * stored "covid" preference: hidden at 0, shown otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class CovidMask : MonoBehaviour
{
    public SpriteRenderer spRen;

    private void OnEnable()
    {
        if (CovidMain.covMain != null)
        {
            CovidMain.covMain.covidsmasks.Add(this);
            // GetInt returns 0 for a missing key, so masks stay hidden until the preference holds
            // a nonzero value.
            if (PlayerPrefs.GetInt("covid") == 0)
            {
                CovidMaskOff();
            }
            else
            {
                CovidMaskOn();
            }
        }
    }
    /// <summary>
    /// Covers the case where CovidMain.covMain was still null during OnEnable; Start comes after
    /// Awake in Unity's order, and the Contains check avoids a second list entry.
    /// </summary>
    public void Start()
    {
        if (CovidMain.covMain != null)
        {
            if (!CovidMain.covMain.covidsmasks.Contains(this))
            {
                CovidMain.covMain.covidsmasks.Add(this);
                if (PlayerPrefs.GetInt("covid") == 0)
                {
                    CovidMaskOff();
                }
                else
                {
                    CovidMaskOn();
                }
            }
        }
    }

    public void CovidMaskOn()
    {
        spRen.enabled = true;
    }
    public void CovidMaskOff()
    {
        spRen.enabled = false;
    }
    public void OnDisable()
    {
        if (CovidMain.covMain != null)
        {
            if (CovidMain.covMain.covidsmasks.Contains(this))
            {
                CovidMain.covMain.covidsmasks.Remove(this);
            }
        }
    }
}
