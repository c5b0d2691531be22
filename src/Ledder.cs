/*
 * Registers this ladder with the Hero singleton while the player is inside its trigger. Entering
 * copies the target, facing, up and down limits and this script into the hero. Leaving clears
 * them, stops the "ledding" animation and sets the hero's gravity scale to 10. LedderTopTrigger
 * calls the same two public functions from a second trigger.
 */
using UnityEngine;

public class Ledder : MonoBehaviour
{
    public Transform target;
    public Rigidbody2D parentRB;
    public Hero scrHero;
    public bool right;
    public bool ledding;
    public bool isSimple;
    public bool endJump;
    public bool enableVertUpJump;
    public bool enableUpJump = true;
    public BoxCollider2D floorCol;
    public Transform upLim;
    public Transform downLim;
    void Start()
    {
        scrHero = Hero.instance;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignored while the hero is working a panel or lever, so using one does not grab or
        // release the ladder.
        if (collision.tag == "Player" && !scrHero.onPulting)
        {
            onTriggerEnterFunction();
        }
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player" && !scrHero.onPulting)
        {
            onTriggerExitFunction();
        }
    }
    /// <summary>
    /// isSimple ladders skip this, so floorCol is not touched on them.
    /// </summary>
    public void TurnOnOffFloorCol(bool onOff)
    {
        if (!isSimple)
            floorCol.enabled = onOff;
    }

    public void onTriggerEnterFunction()
    {
        scrHero.ledder = true;
        scrHero.scrled = this;
        scrHero.targetMain = target;
        scrHero.right = right;
        scrHero.ledlimUp = upLim;
        scrHero.ledlimDown = downLim;
    }

    public void onTriggerExitFunction()
    {
        scrHero.ledder = false;
        scrHero.ledding = false;
        scrHero.scrled = null;
        scrHero.anim.SetBool("ledding", false);
        // Gravity is set to a fixed 10 on leaving, whatever it was before.
        scrHero.rb.gravityScale = 10;
        scrHero.ledlimUp = null;
        scrHero.ledlimDown = null;
    }
}
