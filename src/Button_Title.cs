/*
 * Forwards mouse hover to MenuScript with this button's num and itself. Settings buttons also
 * reset the settings state to 0. SendPushing plays the press particles when the menu allows
 * pushing. A demo button that can't play is darkened in Awake and plays the not-available sound
 * instead.
 */
using UnityEngine;
public class Button_Title : MonoBehaviour
{
    public bool demo;
    public bool canplay;
    public int num;
    public MenuScript scrMenu;
    public ParticleSystem psEnter;
    public ParticleSystem psDown;
    public SpriteRenderer spren;
    public bool forsetButton;

    private void Awake()
    {
        psDown.Stop();
        psEnter.Stop();
        if (demo)
        {
            spren = GetComponent<SpriteRenderer>();
            if (!canplay) spren.color = new Color(0.1f, 0.05f, 0.05f);
        }
    }
    public void OnMouseEnter()
    {
        scrMenu.MouseIn(num, this);
        if (forsetButton) scrMenu.SetSettingsState(0);
    }


    public void OnMouseExit()
    {
        psEnter.Stop(); 
        scrMenu.MouseOut();
    }
    public void SendPushing()
    {
        if (scrMenu.canPush)
        {
            if (!demo)
            {
                psDown.Play();
            }
            else
            {
                if (canplay)
                {
                    psDown.Play();
                }
                else scrMenu.SndNA();
            }
        }
    }
}
