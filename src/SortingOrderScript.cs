/*
 * Keeps this sprite's draw order consistent with whatever it touches on the whatIsSorting layers.
 * It probes four thin strips just outside its collider bounds and rewrites the sorting orders of
 * the neighbours it finds there. Awake captures the collider, whichever renderer the object uses
 * and its starting order. Update then runs SortingNeighbor every frame, which reads the current
 * order and puts a neighbour on the left or above in front of this sprite, and one on the right or
 * below behind it. SortingSelf runs the same probes with a wider side offset and, when nothing is
 * found, returns this sprite to the order it had at Awake.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SortingOrderScript : MonoBehaviour
{
    /// <summary>
    /// Layer mask passed to every OverlapArea probe; colliders on other layers are never found or
    /// reordered.
    /// </summary>
    public LayerMask whatIsSorting;

    public bool isOverlap;
    /// <summary>
    /// The four colOverlap fields hold the collider each probe found on the latest pass and are
    /// cleared to null at the start of each pass; SortingSelf reads them afterwards to decide
    /// whether to reset.
    /// </summary>
    public Collider2D colOverlapLeft;
    public Collider2D colOverlapRight;
    public Collider2D colOverlapTop;
    public Collider2D colOverlapBottom;
    /// <summary>
    /// Outer edge of each probe strip, measured from the collider bounds; the inner edge sits 0.2
    /// out, so the strip depth is borderOverlap minus 0.2, e.g. 0.8 with the default of 1.
    /// </summary>
    public float borderOverlap = 1f;
    /// <summary>
    /// Sorting order read in Awake, restored only by SortingSelf when no neighbour is found.
    /// </summary>
    private int defaultOrder;
    /// <summary>
    /// Snapshot of this sprite's order taken at the start of each pass, so all four comparisons use
    /// the same base even as neighbours are rewritten.
    /// </summary>
    private int thisSpriteOrderInLayer;

    [Header("Self Settings")]
    public SpriteShapeController thisSpriteShapeController;
    public SpriteRenderer thisSpriteRenderer;
    public Collider2D col;
    /// <summary>
    /// A SpriteShapeController takes priority over a SpriteRenderer, and only the matching
    /// reference is filled in; the passes test those references to know where to read this object's
    /// order from.
    /// </summary>
    private void Awake()
    {
        col = GetComponent<Collider2D>();
        if(GetComponent<SpriteShapeController>()) {
            defaultOrder = GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder;
            thisSpriteShapeController = GetComponent<SpriteShapeController>();
        } else {
            defaultOrder = GetComponent<SpriteRenderer>().sortingOrder;
            thisSpriteRenderer = GetComponent<SpriteRenderer>();
        }
        
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Runs every frame, so the rules are re-applied continuously as objects move or other
        // scripts change orders.
        SortingNeighbor(); 
    }

    private void FixedUpdate() {
    }

    public void SortingNeighbor()
    {
        colOverlapLeft = null;
        colOverlapRight = null;
        colOverlapTop = null;
        colOverlapBottom = null;
        // If neither renderer reference is set, the snapshot keeps its value from the previous
        // pass.
        if(thisSpriteShapeController) {
            thisSpriteOrderInLayer = thisSpriteShapeController.spriteShapeRenderer.sortingOrder;
        } else if (thisSpriteRenderer)
        {
            thisSpriteOrderInLayer = thisSpriteRenderer.sortingOrder;
        }
        // Left strip runs from borderOverlap to 0.2 left of the bounds, with 0.1 trimmed off its
        // top and bottom, so it stays clear of this collider and of the corners. OverlapArea
        // returns a single collider, so only one left neighbour is handled per pass.
        colOverlapLeft = Physics2D.OverlapArea(new Vector2(col.bounds.min.x - borderOverlap, col.bounds.max.y - 0.1f), new Vector2(col.bounds.min.x - 0.2f, col.bounds.min.y + 0.1f), whatIsSorting);
        if (colOverlapLeft)
        {
            // A SpriteRenderer on the neighbour is checked before a SpriteShapeController; a
            // collider with neither is found but left untouched.
            if (colOverlapLeft.GetComponent<SpriteRenderer>())
            {
                // Only a neighbour at or below this order is raised, to one above it: with this
                // order 5, a left neighbour at 3 becomes 6, while one at 8 stays.
                if (colOverlapLeft.GetComponent<SpriteRenderer>().sortingOrder <= thisSpriteOrderInLayer)
                {
                    colOverlapLeft.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer + 1;
                }
            }
            else if (colOverlapLeft.GetComponent<SpriteShapeController>())
            {
                if (colOverlapLeft.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder <= thisSpriteOrderInLayer)
                {
                    colOverlapLeft.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer + 1;
                }
            }
        }
        // Right strip mirrors the left one; a neighbour at or above this order drops to one below
        // it, e.g. 7 becomes 4 when this order is 5.
        colOverlapRight = Physics2D.OverlapArea(new Vector2(col.bounds.max.x + 0.2f, col.bounds.max.y - 0.1f), new Vector2(col.bounds.max.x + borderOverlap, col.bounds.min.y + 0.1f), whatIsSorting);
        if (colOverlapRight)
        {
            if (colOverlapRight.GetComponent<SpriteRenderer>())
            {
                if (colOverlapRight.GetComponent<SpriteRenderer>().sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapRight.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer - 1;
                }
            }
            else if (colOverlapRight.GetComponent<SpriteShapeController>())
            {
                if (colOverlapRight.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapRight.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer - 1;
                }
            }
        }
        // Top strip spans the width minus 0.1 per side, from 0.2 to borderOverlap above the
        // bounds.
        colOverlapTop = Physics2D.OverlapArea(new Vector2(col.bounds.min.x + 0.1f, col.bounds.max.y + borderOverlap), new Vector2(col.bounds.max.x - 0.1f, col.bounds.max.y + 0.2f), whatIsSorting);
        // A collider already handled as the left or right neighbour is skipped, so it is not moved
        // twice in one pass.
        if (colOverlapTop && colOverlapTop != colOverlapRight && colOverlapTop != colOverlapLeft)
        {
            if (colOverlapTop.GetComponent<SpriteRenderer>())
            {
                if (colOverlapTop.GetComponent<SpriteRenderer>().sortingOrder <= thisSpriteOrderInLayer)
                {
                    // Vertical neighbours move by 4 rather than 1: with this order 5, a top
                    // neighbour at 5 becomes 9.
                    colOverlapTop.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer + 4;
                }
            }
            else if (colOverlapTop.GetComponent<SpriteShapeController>())
            {
                if (colOverlapTop.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder <= thisSpriteOrderInLayer)
                {
                    colOverlapTop.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer + 4;
                }
            }
        }
        // Bottom strip mirrors the top one below the bounds; a match at or above this order drops
        // to this order minus 4, e.g. 5 becomes 1.
        colOverlapBottom = Physics2D.OverlapArea(new Vector2(col.bounds.min.x + 0.1f, col.bounds.min.y - 0.2f), new Vector2(col.bounds.max.x - 0.1f, col.bounds.min.y - borderOverlap), whatIsSorting);
        if (colOverlapBottom && colOverlapBottom != colOverlapLeft && colOverlapBottom != colOverlapRight)
        {
            if (colOverlapBottom.GetComponent<SpriteRenderer>())
            {
                if (colOverlapBottom.GetComponent<SpriteRenderer>().sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapBottom.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer - 4;
                }
            }
            else if (colOverlapBottom.GetComponent<SpriteShapeController>())
            {
                if (colOverlapBottom.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapBottom.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer - 4;
                }
            }
        }
    }
    /// <summary>
    /// Uses the same four probes and vertical offset of 4 as SortingNeighbor, but side neighbours
    /// move by 2, e.g. a left neighbour at 5 becomes 7 when this order is 5. Nothing in this class
    /// calls it.
    /// </summary>
    public void SortingSelf()
    {
        colOverlapLeft = null;
        colOverlapRight = null;
        colOverlapTop = null;
        colOverlapBottom = null;
        if (thisSpriteShapeController) {
            thisSpriteOrderInLayer = thisSpriteShapeController.spriteShapeRenderer.sortingOrder;
        } else if (thisSpriteRenderer)
        {
            thisSpriteOrderInLayer = thisSpriteRenderer.sortingOrder;
        }
        colOverlapLeft = Physics2D.OverlapArea(new Vector2(col.bounds.min.x - borderOverlap, col.bounds.max.y - 0.1f), new Vector2(col.bounds.min.x - 0.2f, col.bounds.min.y + 0.1f), whatIsSorting);
        if (colOverlapLeft)
        {
            if (colOverlapLeft.GetComponent<SpriteRenderer>())
            {
                if (colOverlapLeft.GetComponent<SpriteRenderer>().sortingOrder <= thisSpriteOrderInLayer)
                {
                    colOverlapLeft.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer + 2;
                }
            }
            else if (colOverlapLeft.GetComponent<SpriteShapeController>())
            {
                if (colOverlapLeft.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder <= thisSpriteOrderInLayer)
                {
                    colOverlapLeft.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer + 2;
                }
            }
        }
        colOverlapRight = Physics2D.OverlapArea(new Vector2(col.bounds.max.x + 0.2f, col.bounds.max.y - 0.1f), new Vector2(col.bounds.max.x + borderOverlap, col.bounds.min.y + 0.1f), whatIsSorting);
        if (colOverlapRight)
        {
            if (colOverlapRight.GetComponent<SpriteRenderer>())
            {
                if (colOverlapRight.GetComponent<SpriteRenderer>().sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapRight.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer - 2;
                }
            }
            else if (colOverlapRight.GetComponent<SpriteShapeController>())
            {
                if (colOverlapRight.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapRight.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer - 2;
                }
            }
        }
        colOverlapTop = Physics2D.OverlapArea(new Vector2(col.bounds.min.x + 0.1f, col.bounds.max.y + borderOverlap), new Vector2(col.bounds.max.x - 0.1f, col.bounds.max.y + 0.2f), whatIsSorting);
        if (colOverlapTop && colOverlapTop != colOverlapRight && colOverlapTop != colOverlapLeft)
        {
            if (colOverlapTop.GetComponent<SpriteRenderer>())
            {
                if (colOverlapTop.GetComponent<SpriteRenderer>().sortingOrder <= thisSpriteOrderInLayer)
                {
                    colOverlapTop.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer + 4;
                }
            }
            else if (colOverlapTop.GetComponent<SpriteShapeController>())
            {
                if (colOverlapTop.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder <= thisSpriteOrderInLayer)
                {
                    colOverlapTop.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer + 4;
                }
            }
        }
        colOverlapBottom = Physics2D.OverlapArea(new Vector2(col.bounds.min.x + 0.1f, col.bounds.min.y - 0.2f), new Vector2(col.bounds.max.x - 0.1f, col.bounds.min.y - borderOverlap), whatIsSorting);
        if (colOverlapBottom && colOverlapBottom != colOverlapLeft && colOverlapBottom != colOverlapRight)
        {
            if (colOverlapBottom.GetComponent<SpriteRenderer>())
            {
                if (colOverlapBottom.GetComponent<SpriteRenderer>().sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapBottom.GetComponent<SpriteRenderer>().sortingOrder = thisSpriteOrderInLayer - 4;
                }
            }
            else if (colOverlapBottom.GetComponent<SpriteShapeController>())
            {
                if (colOverlapBottom.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder >= thisSpriteOrderInLayer)
                {
                    colOverlapBottom.GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = thisSpriteOrderInLayer - 4;
                }
            }
        }

        //backward to default
        if (!colOverlapLeft && !colOverlapRight && !colOverlapTop && !colOverlapBottom)
        {
            // The reset tests the stored fields, so a top or bottom hit that was skipped for
            // matching a side collider still counts and blocks it. Here SpriteRenderer is checked
            // before SpriteShapeController, the reverse of the order Awake uses.
            if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().sortingOrder = defaultOrder;
            }
            else if (GetComponent<SpriteShapeController>())
            {
                GetComponent<SpriteShapeController>().spriteShapeRenderer.sortingOrder = defaultOrder;
            }
        }
    }
}
