/*
 * Keeps a static reference to the latest awakened instance and a list of registered masks, and
 * shows or hides every listed mask at once, skipping entries that are null or destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CovidMain : MonoBehaviour
{
    public static CovidMain covMain;
    public List<CovidMask> covidsmasks;
    public void Awake()
    {
        covMain = this; 
    }
    public void MaskOn()
    {
        foreach (var item in covidsmasks)
        {
            if(item != null)
            item.CovidMaskOn();
        }
    }
    public void MaskOff()
    {
        foreach (var item in covidsmasks)
        {
            if (item != null)
                item.CovidMaskOff();
        }
    }
}
