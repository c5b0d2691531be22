/*
 * Lets the hero pass up through a stair or platform collider from below and drop through it from
 * above. It does this by toggling Physics2D.IgnoreCollision between the hero's standing and
 * crawling colliders and stairCol2D. Update decides each frame from the hero's height and the
 * vertical axis. For platforms, dropping also needs enableDownfall, which OnCollisionStay2D and
 * UpdateDawnfallEnable set only after down has been held fully for a while on top.
 */
using UnityEngine;

public class StairStandingScript : MonoBehaviour
{
    public Collider2D stairCol2D;

    private PolygonCollider2D heroCol2D;

    private int collisionCount;

    /// <summary>
    /// True while the hero's colliders are set to ignore stairCol2D; every toggle checks it first,
    /// so each IgnoreCollision call is made once per change.
    /// </summary>
    private bool ignor;

    /// <summary>
    /// Chooses the branch in Update: false lets any downward input drop through, while true also
    /// requires enableDownfall.
    /// </summary>
    public bool isPlatform;
    private bool enableDownfall = false;
    private Collider2D ignoreCollider2D;
    bool ignoreColliderAfterDeath;
    private float timerDisable;
    private float timerEnable;
    private bool startTimerEnable;
    private float verticalInputTime;
    private bool playerOnPlatform;
    private float playerOutPlatformTimer;
    void Awake()
    {
    }
    void Start()
    {
        
    }

    /// <summary>
    /// Resets only the flags; ignore pairs set earlier stay as they are in Physics2D.
    /// </summary>
    private void OnEnable()
    {
        ignor = false;
        ignoreColliderAfterDeath = false;
    }

    /// <summary>
    /// Once per death, while the hero is passing through, this object's first Collider2D is set to
    /// ignore every collider under both death hero objects. After that, ignor is cleared whenever
    /// the hero is dead; only the flag changes, not the Physics2D pair.
    /// </summary>
    public void IgnorColliderDeath()
    {
        if (ignor && Hero.instance.isDeath && !ignoreColliderAfterDeath)
        {
            ignoreColliderAfterDeath = true;
            ignoreCollider2D = gameObject.GetComponent<Collider2D>();
            foreach (Collider2D collider in Hero.instance.deathHero.GetComponentsInChildren<Collider2D>()) {
                Physics2D.IgnoreCollision(ignoreCollider2D, collider);
            }
            foreach (Collider2D collider in Hero.instance.deathHeroLeft.GetComponentsInChildren<Collider2D>()) {
                Physics2D.IgnoreCollision(ignoreCollider2D, collider);
            }
        }
        if (ignor && Hero.instance.isDeath)
        {
            ignor = false;
        }

    }
    void Update()
    {
        IgnorColliderDeath();
        if (!isPlatform)
        {
            // Hero's feet more than 0.4 below the stair top means it is below or inside the
            // collider, so it passes through.
            if (Hero.instance.colStand.bounds.min.y < stairCol2D.bounds.max.y - 0.4f)
            {
                if (!ignor)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                    ignor = true;
                }
            }
            else if (Input.GetAxis("Vertical") < 0)
            {
                if (!ignor)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                    ignor = true;
                }

            }
            else
            {
                if (ignor)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D, false);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D, false);
                    ignor = false;
                }
            }
        }
        else
        {
            if (Hero.instance.colStand.bounds.min.y < stairCol2D.bounds.max.y - 0.4f)
            {
                if (!ignor)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                    ignor = true;
                }
            }
            else if (enableDownfall)
            {
                if (Input.GetAxis("Vertical") < 0)
                {
                    if (!ignor)
                    {
                        Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D);
                        Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D);
                        ignor = true;
                    }

                }
                else
                {
                    if (ignor)
                    {
                        Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D, false);
                        Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D, false);
                        ignor = false;
                    }
                }
            }
            else 
            {
                if (ignor)
                {
                    Physics2D.IgnoreCollision(Hero.instance.colStand, stairCol2D, false);
                    Physics2D.IgnoreCollision(Hero.instance.colCrawl, stairCol2D, false);
                    ignor = false;
                }
            }
        }

        // Runs after the toggle, so a change to enableDownfall takes effect on the next frame.
        UpdateDawnfallEnable();
    }

    void UpdateDawnfallEnable()
    {
        // Every contact resets timerDisable, so it only reaches zero 0.15 s after the last contact
        // callback.
        if(timerDisable > 0)
        {
            timerDisable -= Time.deltaTime;
            if(timerDisable <= 0) {
                enableDownfall = false;
            }
            
        }
        if(timerEnable > 0)
        {
            timerEnable -= Time.deltaTime;
            if (timerEnable <= 0)
            {
                enableDownfall = true;
                startTimerEnable = false;
            }

        }
        if(playerOutPlatformTimer > 0)
        {
            playerOutPlatformTimer -= Time.deltaTime;
            if(playerOutPlatformTimer <= 0)
            {
                playerOnPlatform = false;
            }
        }
        // Hold time counts only while the axis reads exactly -1, full downward input, and the hero
        // is on the platform; any other value resets it and cancels drop-through.
        if (Input.GetAxis("Vertical") == -1 && playerOnPlatform)
        {
            verticalInputTime += Time.deltaTime;
        }
        else
        {
            verticalInputTime = 0;
            enableDownfall = false;
            startTimerEnable = false;
        }
    }
    /// <summary>
    /// Each contact frame refreshes the on-platform timeout to 0.1 s and the disable timer to 0.15
    /// s. For example, while down is held on top, verticalInputTime passes 0.2 s and the next
    /// contact starts a 0.1 s timer. About 0.3 s after the press, enableDownfall turns true and
    /// Update ignores the collision.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {

            if (Hero.instance.colStand.bounds.min.y > stairCol2D.bounds.max.y - 0.4f)
            {
                playerOnPlatform = true;
                playerOutPlatformTimer = 0.1f;
            }
            timerDisable = 0.15f;
            if (Hero.instance.colStand.bounds.min.y > stairCol2D.bounds.max.y - 0.4f && Input.GetAxis("Vertical") == -1 && verticalInputTime > 0.2f)
            {
                if (!startTimerEnable)
                {
                    startTimerEnable = true;
                    timerEnable = 0.1f;
                }

            }
        }
    }
}
