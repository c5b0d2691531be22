/*
 * A second trigger at a ladder's top that forwards enter and exit to its Ledder. Exit is also
 * ignored while the hero is climbing, so leaving this zone mid-climb keeps the ladder registered.
 */
using UnityEngine;

public class LedderTopTrigger : MonoBehaviour
{
    public Ledder ledderScript;
    public Hero scrHero;
    void Start()
    {
        scrHero = Hero.instance;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && !scrHero.onPulting)
        {
            ledderScript.onTriggerEnterFunction();
        }
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player" && !scrHero.onPulting && !scrHero.ledding)
        {
            ledderScript.onTriggerExitFunction();
        }
    }
    public void TurnOnOffFloorCol(bool onOff)
    {
    }
}
