/*
 * Runs a box that counts hits from objects tagged "ham", bounces on most hits and breaks on the
 * 3rd and 10th. Awake records the start position. OnEnable restores the position, hit count,
 * sprite, collider and a dynamic body. Each FixedUpdate probes four strips around the collider and
 * shifts the sorting order of neighbours on whatIsSorting. Left and top neighbours draw in front;
 * right and bottom neighbours draw behind. With fallingDenis set, the box plays a woosh on enable
 * and one-time sounds when it first hits the player and the ground.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
    
    public bool fallingDenis;
    public bool psOnce;
    public bool destroyable;
    bool hitGr;
    bool hitHer;
    public GameObject frontSprite;
    public GameObject upSprite;
    public Rigidbody2D rbBox;
    public ParticleSystem psBox;
    public ParticleSystem psBoxOnce;
    public SpriteRenderer spren;
    public Sprite spr1;
    public Sprite spr2;
    public Sprite spr3;
    public Sprite spr4;
    public Sprite spr5;
    public int life;
    public float jumpForce;
    public float torgueForce;
    public Hero scrHero;
    public AudioSource sor;
    public AudioClip hit;
    public AudioClip hit2;
    public AudioClip hitHero;
    public AudioClip hitGround;
    public AudioClip woosh;
    /// <summary>
    /// Captured once in Awake. OnEnable moves the box back here on every enable.
    /// </summary>
    Vector2 startpos;
    public PhysicsMaterial2D _0;
    public PhysicsMaterial2D _04;
    public PolygonCollider2D col;
    public LayerMask whatIsSorting;
    public bool isOverlap;
    public Collider2D colOverlapLeft;
    public Collider2D colOverlapRight;
    public Collider2D colOverlapTop;
    public Collider2D colOverlapBottom;
    int defaultOrder;

    private void Awake()
    {
        startpos = transform.position;
        defaultOrder = GetComponent<SpriteRenderer>().sortingOrder;
    }
    private void OnEnable()
    {
        hitGr = false;
        hitHer = false;
        if (fallingDenis) sor.PlayOneShot(woosh, 0.2f);
        transform.position = startpos;
        // Sprites hidden at hit 10 are shown again.
        if (life >= 10)
        {
            frontSprite.SetActive(true);
            upSprite.SetActive(true);
        }
        // The count is reset only after the life >= 10 check above, which needs the count from
        // before the reset.
        life = 0;
        col.enabled = true;
        spren.sprite = spr1;
        // A break makes the body static, so it is switched back to dynamic here.
        rbBox.bodyType = RigidbodyType2D.Dynamic;
    }
    public void Start()
    {
        // Replaces any hero assigned in the inspector with Hero.instance.
        scrHero = Hero.instance;
    }
    private void FixedUpdate()
    {
        // The fields are cleared each step, so they hold only this step's probe results.
        colOverlapLeft = null;
        colOverlapRight = null;
        colOverlapTop = null;
        colOverlapBottom = null;

        // The left probe covers 0.2 to 1 unit left of the box, inset 0.1 at top and bottom.
        // Example: bounds x 2..4 and y 0..1 give an area of x 1..1.8, y 0.1..0.9. A neighbour at
        // or below this box's order gets order + 1.
        colOverlapLeft = Physics2D.OverlapArea(new Vector2(col.bounds.min.x - 1f, col.bounds.max.y - 0.1f),
               new Vector2(col.bounds.min.x - 0.2f, col.bounds.min.y + 0.1f), whatIsSorting);

        if (colOverlapLeft && colOverlapLeft.GetComponent<SpriteRenderer>() && colOverlapLeft.GetComponent<SpriteRenderer>().sortingOrder <= GetComponent<SpriteRenderer>().sortingOrder)
        {            
            colOverlapLeft.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        }

        // The right probe mirrors the left one. A neighbour at or above this box's order gets
        // order - 1, so it draws behind.
        colOverlapRight = Physics2D.OverlapArea(new Vector2(col.bounds.max.x + 0.2f, col.bounds.max.y - 0.1f),
               new Vector2(col.bounds.max.x + 1f, col.bounds.min.y + 0.1f), whatIsSorting);
        if (colOverlapRight && colOverlapRight.GetComponent<SpriteRenderer>().sortingOrder >= GetComponent<SpriteRenderer>().sortingOrder)
        {
            colOverlapRight.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder - 1;
        }

        // The top strip lies 0.2 to 1 unit above. A collider already found by a side probe is
        // skipped, so the +5 shift doesn't overwrite the side adjustment.
        colOverlapTop = Physics2D.OverlapArea(new Vector2(col.bounds.min.x + 0.1f, col.bounds.max.y + 1f), 
            new Vector2(col.bounds.max.x - 0.1f, col.bounds.max.y + 0.2f), whatIsSorting);
        if (colOverlapTop && colOverlapTop != colOverlapRight && colOverlapTop != colOverlapLeft && colOverlapTop.GetComponent<SpriteRenderer>().sortingOrder <= GetComponent<SpriteRenderer>().sortingOrder)
        {
            colOverlapTop.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 5;
        }

        // The bottom strip lies 0.2 to 1 unit below, with the same side exclusion. A neighbour at
        // or above this box's order drops to order - 5.
        colOverlapBottom = Physics2D.OverlapArea(new Vector2(col.bounds.min.x + 0.1f, col.bounds.min.y - 0.2f),
              new Vector2(col.bounds.max.x - 0.1f, col.bounds.min.y - 1f), whatIsSorting);
        if (colOverlapBottom && colOverlapBottom != colOverlapLeft && colOverlapBottom != colOverlapRight && colOverlapBottom.GetComponent<SpriteRenderer>().sortingOrder >= GetComponent<SpriteRenderer>().sortingOrder)
        {
            colOverlapBottom.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder - 5;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "ham"&& destroyable)
        {
            life++;
            sor.PlayOneShot(hit, 0.4f);

            // The switch runs on the new count. Hits 1, 2 and 5 to 9 bounce the box up with
            // jumpForce and torgueForce. Hits 2, 6 and 8 also change the sprite. Hits 3 and 10
            // break it. Hit 4 and hits past 10 only play the hit sound.
            switch (life)
            {
                case 1:
                    rbBox.AddForce(new Vector2(0, jumpForce));
                    rbBox.AddTorque(torgueForce);
                    if(psOnce)psBoxOnce.Play(); 
                break;
                case 2:                    
                    spren.sprite = spr2;
                    rbBox.AddForce(new Vector2(0, jumpForce));
                    rbBox.AddTorque(torgueForce);
                    if (psOnce) psBoxOnce.Play(); 
                    break;
                case 3:
                    sor.PlayOneShot(hit2, 1f);
                    spren.sprite = null;
                    // Breaking clears the sprite, freezes the body, turns the collider off and
                    // makes the hero PullOff.
                    rbBox.bodyType = RigidbodyType2D.Static;                    
                    psBox.Play();
                    col.enabled = false;
                    scrHero.PullOff();  
                    break;
                case 5:
                    rbBox.AddForce(new Vector2(0, jumpForce));
                    rbBox.AddTorque(torgueForce);
                    if (psOnce) psBoxOnce.Play(); 
                    break;
                case 6:
                    spren.sprite = spr4;
                    rbBox.AddForce(new Vector2(0, jumpForce));
                    rbBox.AddTorque(torgueForce);
                    if (psOnce) psBoxOnce.Play(); 
                    break;
                case 7:
                    
                    rbBox.AddForce(new Vector2(0, jumpForce));
                    rbBox.AddTorque(torgueForce);
                    if (psOnce) psBoxOnce.Play(); 
                    break;
                case 8:
                    spren.sprite = spr5;
                    rbBox.AddForce(new Vector2(0, jumpForce));
                    rbBox.AddTorque(torgueForce);
                    if (psOnce) psBoxOnce.Play(); 
                    break;
                case 9:
                    rbBox.AddForce(new Vector2(0, jumpForce));
                    rbBox.AddTorque(torgueForce); 
                    if (psOnce) psBoxOnce.Play();
                    break;
                case 10:
                    sor.PlayOneShot(hit2, 1f);
                    spren.sprite = null;
                    rbBox.bodyType = RigidbodyType2D.Static;
                    psBox.Play();
                    col.enabled = false;
                    // The 10th hit also hides both extra sprites. OnEnable shows them again.
                    frontSprite.SetActive(false);
                    upSprite.SetActive(false);
                    scrHero.PullOff();
                  
                    break;
            }         
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
       
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Once hitGr is set, no collision sound plays until the next enable. hitHer stops only the
        // player sound. Each Stop cuts off the woosh that is still playing.
        if (fallingDenis && !hitGr)
        {
            if (!hitHer)
            {
                if (collision.gameObject.CompareTag("Player"))
                {
                    sor.Stop();
                    sor.PlayOneShot(hitHero);
                    hitHer = true;
                }
            }
                
            // A collision with an object on layer 14 or 8 plays hitGround and sets hitGr.
            if (collision.gameObject.layer == 14 || collision.gameObject.layer == 8)
            {
                sor.Stop();
                sor.PlayOneShot(hitGround);
                hitGr = true;
            }
        }
    }
}
