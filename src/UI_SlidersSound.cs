/*
 * At Start, this passes the scene's two sliders to the MainScriptUI singleton and then forwards UI
 * events to it. scrMain is replaced by that singleton in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SlidersSound : MonoBehaviour
{
    public Slider _sldrMusic, _sldrAll;
    public MainScriptUI scrMain;
    void Start()
    {
        scrMain = MainScriptUI.mainInst;
        scrMain.sldrAll = _sldrAll;
        scrMain.sldrMusic = _sldrMusic;
        scrMain.SetSliders();
    }
    public void SetVolAll()
    {
        scrMain.SetVolumeAll();
    }
    public void SetVolMusic()
    {
        scrMain.SetVolumeMusic();
    }
    public void SlidersINNN()
    {
        scrMain.SlidersIn();
    }
    public void SlidersOUTTT()
    {
        scrMain.SlidersOut();
    }
}
