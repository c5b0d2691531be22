/*
 * A lever the hero works inside its trigger; machines read its leverParameter and move. Entering
 * registers this lever, its target and its facing with the Hero singleton. While the hero is
 * pulting on this lever, move follows leverParameter and the IK target or a bone follows the
 * hero's hand. Leaving clears the hero's lever state and move. A free lever springs back: each
 * physics step without pulting brings leverParameter 0.1 closer to 0 and resets the IK target. A
 * fixed lever keeps its value and sets the IK target to a left or right offset for -1 or 1.
 */
using UnityEngine;

public class Lever : MonoBehaviour
{
    public Hero scrHero;
    public Transform target;

    public Transform handTarget;
    public Transform leverIK;
    public Transform IKStartPos;
    public bool right;
    public float move;

    /// <summary>
    /// Defaults to -1. Free levers reset it to 0 on enable; fixed levers restore the value captured
    /// in Awake.
    /// </summary>
    public float leverParameter = -1;
    /// <summary>
    /// Offsets from IKStartPos for the fixed lever's left (-1) and right (1) positions.
    /// </summary>
    private Vector2 leftStartPosition = new Vector2(-0.9f, 1f);
    private Vector2 rightStartPosition = new Vector2(0.8f, 1f);
    private float startLeverParameter;
    public bool isFixLever;
    [HideInInspector]
    public bool _2xPositionLever;
    [HideInInspector]
    public bool _3xPositionLever;
    [HideInInspector]
    public bool _4xPositionLever;
    public AudioSource sor;

    public bool newLever;
    public Transform bonetorot;
    Vector2 _direction;

    public int enableHandPositionCount;
    void Awake()
    {
        // Captured before anything changes it, so OnEnable can restore the scene-set value.
        startLeverParameter = leverParameter;
        if (isFixLever)
        {
            // Values other than exactly -1 or 1 leave leverIK where it is.
            if (leverParameter == -1)
            {
                leverIK.position = new Vector2(IKStartPos.position.x + leftStartPosition.x, IKStartPos.position.y + leftStartPosition.y);
            }
            else if (leverParameter == 1)
            {
                leverIK.position = new Vector2(IKStartPos.position.x + rightStartPosition.x, IKStartPos.position.y + rightStartPosition.y);
            }
        }
    }
    private void Start()
    {
        scrHero = Hero.instance;
    }
    private void OnEnable()
    {
        if (isFixLever)
        {
            leverParameter = startLeverParameter;
        }
        else
        {
            leverParameter = 0;
        }
        move = 0;
        if (isFixLever)
        {
            if (leverParameter == -1)
            {
                leverIK.position = new Vector2(IKStartPos.position.x + leftStartPosition.x, IKStartPos.position.y + leftStartPosition.y);
            }
            else if (leverParameter == 1)
            {
                leverIK.position = new Vector2(IKStartPos.position.x + rightStartPosition.x, IKStartPos.position.y + rightStartPosition.y);
            }
        }
    }
    private void FixedUpdate()
    {
        // Counts down once per step. While it is above 0, the IK target does not follow the hand.
        if(enableHandPositionCount > 0)
        {
            enableHandPositionCount--;
        }
        if (!isFixLever && !scrHero.onPulting)
        {
            // Example: 0.25 becomes 0.15, then 0.05, then -0.05 is clamped to 0, so it rests after
            // three steps.
            if (leverParameter < 0)
            {
                leverParameter += 0.1f;
                if (leverParameter > 0)
                {
                    leverParameter = 0;
                }
            }
            if (leverParameter > 0)
            {
                leverParameter -= 0.1f;
                if (leverParameter < 0)
                {
                    leverParameter = 0;
                }
            }
            // This runs every idle step of a free lever, so its IK target stays at the start
            // position.
            leverIK.position = IKStartPos.position;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            scrHero.onPult = true;
            handTarget = scrHero.hand;
            scrHero.right = right;
            scrHero.targetMain = target;
            scrHero.lever = this;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Only the lever the hero is registered to responds, so overlapping levers do not both
        // react.
        if (collision.tag == "Player" && scrHero.onPulting && scrHero.lever == this)
        {
            if (scrHero.onPulting)
            {
                move = leverParameter;
            }
            else
            {
                move = scrHero.moveHor;
            }
            if(!newLever)
            {
                if (isFixLever)
                {
                    if (enableHandPositionCount == 0)
                        leverIK.position = handTarget.position;
                }
                else
                {
                    if (enableHandPositionCount == 0)
                        leverIK.position = handTarget.position;
                }
            }
            else
            {
                // New-style levers rotate a bone toward the hand.
                _direction = (handTarget.position - bonetorot.position).normalized;
                // Atan2 gives the angle from the x axis in radians. Converted to degrees and
                // applied around z, it turns the bone's x axis toward the hand.
                bonetorot.rotation = Quaternion.AngleAxis(Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg, Vector3.forward);
            }
        }
    }
    /// <summary>
    /// Leaving clears move, so the lifts it drives stop.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Also clears the hero's pulting state and animator bool, so the hero stops working
            // the lever as it leaves.
            scrHero.onPult = false;
            scrHero.onPulting = false;
            scrHero.anim.SetBool("onpulting", false);

            move = 0;
            scrHero.lever = null;
        }
    }

    /// <summary>
    /// Only fixed levers accept a value. The int is stored as a float, and -1 or 1 also move the IK
    /// target.
    /// </summary>
    public void SetLeverParameter(int parameter_)
    {
        if (isFixLever)
        {
            leverParameter = parameter_;
            if (leverParameter == -1)
            {
                leverIK.position = new Vector2(IKStartPos.position.x + leftStartPosition.x, IKStartPos.position.y + leftStartPosition.y);
            }
            else if (leverParameter == 1)
            {
                leverIK.position = new Vector2(IKStartPos.position.x + rightStartPosition.x, IKStartPos.position.y + rightStartPosition.y);
            }
        }
    }
}
