/*
 * Switches the hero's skin, a pair of sprite renderers and a pair of objects as the player passes
 * through a trigger zone. With right_back false, the first entry switches to skinOut and nothing
 * more happens until the component is enabled again. With right_back true, entry is ignored and
 * each exit picks skinIn or skinOut from the side the player leaves by. Every switch flips spren
 * against sprenAnother and toActivateOBJ against toDisActivateOBJ together. Null checks let any of
 * those four stay unassigned.
 */
using UnityEngine;

public class SkinChanger : MonoBehaviour
{
    public int skinIn;
    public int skinOut;
    public bool changed;
    public GameObject toActivateOBJ;
    public GameObject toDisActivateOBJ;
    public SpriteRenderer spren;
    public SpriteRenderer sprenAnother;
    public bool right_back;
    public bool lefttoright;

    /// <summary>
    /// Re-enabling restores the "inside" look: spren shown, sprenAnother hidden, toActivateOBJ off,
    /// toDisActivateOBJ on, and re-arms the one-way change.
    /// </summary>
    private void OnEnable()
    {
        changed = false;
        if (sprenAnother != null)
        {
            sprenAnother.enabled = false;
        }
        if (spren != null)
        {
            spren.enabled = true;
        }
        if (toActivateOBJ != null)
        {
            toActivateOBJ.SetActive(false);
        }
        if (toDisActivateOBJ != null)
        {
            toDisActivateOBJ.SetActive(true);
        }
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // One-way mode: when right_back is false the skin changes once on entry and changed blocks
        // any repeat until the zone is enabled again.
        if (col.CompareTag("Player") && !changed && !right_back)
        {
            // SetSkins and the skin field always get the same value, here and in every exit
            // branch, so the two stay in step.
            Hero.instance.SetSkins(skinOut);
            Hero.instance.skin = skinOut;
            if (spren != null)
            {
                spren.enabled = false;
            }
            if (sprenAnother != null)
            {
                sprenAnother.enabled = true;
            }
            changed = true;
            if (toActivateOBJ != null)
            {
                toActivateOBJ.SetActive(true);
            }
            if (toDisActivateOBJ != null)
            {
                toDisActivateOBJ.SetActive(false);
            }
        }
    }
    public void OnTriggerExit2D(Collider2D col)
    {
        // In right_back mode only exits act, and changed is neither read nor set, so the skin can
        // flip back and forth any number of times.
        if (col.CompareTag("Player") && right_back)
        {
            // The side is judged by the hero's x against the zone's x at the moment of exit; an
            // equal x counts as the left side.
            if (col.transform.position.x>transform.position.x)
            {
                // lefttoright swaps which side counts as inside: with it false, leaving to the
                // right gives skinIn and to the left skinOut; with it true, right gives skinOut
                // and left gives skinIn.
                if (!lefttoright)
                {
                    Hero.instance.SetSkins(skinIn);
                    Hero.instance.skin = skinIn;
                    if (spren != null)
                    {
                        spren.enabled = true;
                    }
                    if (sprenAnother != null)
                    {
                        sprenAnother.enabled = false;
                    }
                    if (toActivateOBJ != null)
                    {
                        toActivateOBJ.SetActive(false);
                    }
                    if (toDisActivateOBJ != null)
                    {
                        toDisActivateOBJ.SetActive(true);
                    }
                }
                else
                {
                    // Right exit with lefttoright set: the outside look, the same state the
                    // one-way entry produces.
                    Hero.instance.SetSkins(skinOut);
                    Hero.instance.skin = skinOut;
                    if (spren != null)
                    {
                        spren.enabled = false;
                    }
                    if (sprenAnother != null)
                    {
                        sprenAnother.enabled = true;
                    }
                    if (toActivateOBJ != null)
                    {
                        toActivateOBJ.SetActive(true);
                    }
                    if (toDisActivateOBJ != null)
                    {
                        toDisActivateOBJ.SetActive(false);
                    }
                }
            }
            else if (lefttoright)
            {
                // Left exit with lefttoright set: skinIn and the inside look, matching what
                // OnEnable restores.
                Hero.instance.SetSkins(skinIn);
                Hero.instance.skin = skinIn;
                if (spren != null)
                {
                    spren.enabled = true;
                }
                if (sprenAnother != null)
                {
                    sprenAnother.enabled = false;
                }
                if (toActivateOBJ != null)
                {
                    toActivateOBJ.SetActive(false);
                }
                if (toDisActivateOBJ != null)
                {
                    toDisActivateOBJ.SetActive(true);
                }
            }
            else
            {
                // Left exit with lefttoright clear: skinOut and the outside look.
                Hero.instance.SetSkins(skinOut);
                Hero.instance.skin = skinOut;
                if (spren != null)
                {
                    spren.enabled = false;
                }
                if (sprenAnother != null)
                {
                    sprenAnother.enabled = true;
                }
                if (toActivateOBJ != null)
                {
                    toActivateOBJ.SetActive(true);
                }
                if (toDisActivateOBJ != null)
                {
                    toDisActivateOBJ.SetActive(false);
                }
            }
        }
    }

}
