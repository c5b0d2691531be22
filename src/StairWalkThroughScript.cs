/*
 * Lets the hero walk up a diagonal stair or drop through it by switching Physics2D collision on
 * and off between the hero's standing and crawling colliders and stairCol2D. Each frame Update
 * picks the plain or mirrored variant by isReverse. That variant first checks that the hero is
 * inside the box spanned by downLim and upLim plus a 2-unit margin. If so, it claims
 * Hero.instance.scrStairWalk when nobody holds it and runs the stair logic; if not, it releases
 * the claim when this instance held it.
 */
using UnityEngine;

public class StairWalkThroughScript : MonoBehaviour
{
    public Collider2D stairCol2D = null;
    /// <summary>
    /// When true the stair is mirrored: the x range in ReverseUpdate runs from upLim.x - 2 to
    /// downLim.x + 2, so downLim sits to the right of upLim.
    /// </summary>
    public bool isReverse = false;
    public Transform upLim = null;
    public Transform downLim = null;
    public bool isFallingDown = false;
    PolygonCollider2D heroCol2D = null;
    int collisionCount = 0;
    /// <summary>
    /// True while collision with stairCol2D is ignored; every toggle checks it so IgnoreCollision
    /// is called only on a change, and isFallingDown is kept equal to it for other code to read.
    /// </summary>
    bool ignor = false;
    void Awake()
    {
        
    }

    void Start()
    {
        ignor = false;
        isFallingDown = false;
        collisionCount = 0;
    }

    void OnEnable()
    {
        ignor = false;
        isFallingDown = false;
        collisionCount = 0;
    }

    void Update()
    {
        if (isReverse == false)
        {
            NonReverseUpdate();
        }
        else
        {
            ReverseUpdate();
        }
    }
    void ReverseUpdate()
    {
        // The hero's x must lie within 2 units of the stair span, and the bottom of its standing
        // collider within 2 units of the vertical span; otherwise the claim is dropped below.
        if (Hero.instance.transform.position.x < downLim.position.x + 2 && Hero.instance.transform.position.x > upLim.position.x - 2)
        {
            if (Hero.instance.colStand.bounds.min.y > downLim.position.y - 2)
            {
                if (Hero.instance.colStand.bounds.min.y < upLim.position.y + 2)
                {
                    if (Hero.instance.scrStairWalk == null)
                    {
                        Hero.instance.scrStairWalk = this;
                    }
                    // Runs whether or not this instance holds the claim, so every stair in range
                    // applies its own collision logic.
                    StairUpdateReverse();
                    return;
                }
            }
        }
        // Only the owning stair clears the claim, so leaving one stair does not release another
        // stair's hold on the hero.
        if (Hero.instance.scrStairWalk == this)
        {
            Hero.instance.scrStairWalk = null;
        }
    }
    void NonReverseUpdate()
    {
        if (Hero.instance.transform.position.x > downLim.position.x - 2 && Hero.instance.transform.position.x < upLim.position.x + 2)
        {
            if (Hero.instance.colStand.bounds.min.y > downLim.position.y - 2)
            {
                if (Hero.instance.colStand.bounds.min.y < upLim.position.y + 2)
                {
                    if (Hero.instance.scrStairWalk == null)
                    {
                        Hero.instance.scrStairWalk = this;
                    }
                    StairUpdate();
                    return;
                }
            }  
        }
        if (Hero.instance.scrStairWalk == this)
        {
            Hero.instance.scrStairWalk = null;
        }
    }
    void StairUpdateReverse()
    {
        // Mirrored form of StairUpdate: the approach side is right of downLim, and horizontal
        // distance is downLim.x minus the hero x.
        if (Hero.instance.transform.position.x > downLim.position.x && Input.GetAxis("Vertical") <= 0)
        {
            if (ignor == false)
            {
                Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                ignor = true;
                isFallingDown = true;
            }
        }
        else if (Hero.instance.transform.position.x > downLim.position.x && Input.GetAxis("Vertical") > 0 && ignor == true)
        {
            Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D, false);
            Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D, false);
            ignor = false;
            isFallingDown = false;
        }

        // Example: hero 3 units left of downLim with feet 4 units above it gives 4 > 3, so this
        // branch is skipped and the next one decides by input.
        if (Hero.instance.colStand.bounds.min.y - downLim.position.y <= downLim.position.x - Hero.instance.transform.position.x && Hero.instance.transform.position.x < downLim.position.x && Hero.instance.transform.position.x > upLim.position.x)
        {
            Debug.Log("ignor=" + ignor);
            if (ignor == false)
            {
                Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                ignor = true;
                isFallingDown = true;
            }
        }
        else if(Hero.instance.colStand.bounds.min.y - downLim.position.y > downLim.position.x - Hero.instance.transform.position.x && Hero.instance.transform.position.x < downLim.position.x && Hero.instance.transform.position.x > upLim.position.x + 0.5f)
        {
            
            if (Input.GetAxis("Vertical") < 0)
            {
                if (ignor == false)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                    ignor = true;
                    isFallingDown = true;
                }
            }
            else
            {
                if (ignor == true)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D, false);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D, false);
                    ignor = false;
                    isFallingDown = false;
                }
            }
        }
    }
    void StairUpdate()
    {
        // Past the bottom end the hero passes through unless holding up on the vertical axis;
        // pressing up there restores collision so the hero can step onto the stair.
        if (Hero.instance.transform.position.x < downLim.position.x && Input.GetAxis("Vertical") <= 0)
        {
            if (ignor == false)
            {
                Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                ignor = true;
                isFallingDown = true;
            }
        }
        else if (Hero.instance.transform.position.x < downLim.position.x && Input.GetAxis("Vertical") > 0 && ignor == true)
        {
            Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D, false);
            Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D, false);
            ignor = false;
            isFallingDown = false;
        }

        // The slope is treated as 45 degrees through downLim: feet rising above downLim by no more
        // than the horizontal distance from it count as below the surface, so the hero passes
        // through. Example: 3 units right of downLim with feet 2 units up gives 2 <= 3, so
        // collision is ignored.
        if (Hero.instance.colStand.bounds.min.y - downLim.position.y <= Hero.instance.transform.position.x - downLim.position.x && Hero.instance.transform.position.x > downLim.position.x && Hero.instance.transform.position.x < upLim.position.x)
        {
            if (ignor == false)
            {
                Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                ignor = true;
                isFallingDown = true;
            }
        }
        else if (Hero.instance.colStand.bounds.min.y - downLim.position.y > Hero.instance.transform.position.x - downLim.position.x && Hero.instance.transform.position.x > downLim.position.x && Hero.instance.transform.position.x < upLim.position.x - 0.5f)
        {
            if (Input.GetAxis("Vertical") < 0)
            {
                if (ignor == false)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                    ignor = true;
                    isFallingDown = true;
                }
            }
            else
            {
                if (ignor == true)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D, false);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D, false);
                    ignor = false;
                    isFallingDown = false;
                }
            }
        }
    }
}
