/*
 * Drives an animated screen that switches at random among eight display modes every few seconds,
 * each mode showing one object from packs and moving or rescaling its own sprites. SetState picks
 * the mode and its countdown. Update counts the timer down, and every everyframe frames it
 * flickers the screen sprite and applies the mode's scale jitter; on each frame it also scrolls or
 * wraps the moving parts. Start gives all content sprites one shared random sorting order and sets
 * the mask's range around it. OnEnable runs before Start, so the first mode is chosen before
 * sorting is set.
 */
using UnityEngine;

public class EkranZavod : MonoBehaviour {
    public int state;
    public SpriteRenderer sprenMask;
    public SpriteRenderer spRen;
    /// <summary>
    /// Number of frames between flicker and jitter updates; the counter is incremented before the
    /// comparison, so a value of 0 or less never triggers them.
    /// </summary>
    public int everyframe;
    int evrfrm;
    public SpriteMask mask;
    public Transform trTextUp, trTexNotMove, trTextLeft, trColumns, trGraf_A1, trGraf_A2, trGraf_B1, trGraf_B2;
    public Transform[] fallLetters;
    public SpriteRenderer sprTextUp, sprTexNotMove, sptrTextLeft, sprColumns, sprGraf_A1, sprGraf_A2, sprGraf_B1, sprGraf_B2;
    public SpriteRenderer[] sprfallLetters;
    public float speed;
    public Transform limleft, limright, limup, limdown;
    public GameObject[] packs;
    int order;
    float tmr;

    private void OnEnable()
    {
        SetState();
    }

    void Start () {
        // The mask's sprite renderer is hidden so it does not draw itself.
        sprenMask.enabled = false;
        // The integer overload gives 55 to 249; with order 100 the mask range runs from 99 to 101
        // and every content sprite sits at 100 inside it.
        order = Random.Range(55, 250);
        mask.frontSortingOrder = order + 1;
        mask.backSortingOrder = order - 1;
        sprTextUp.sortingOrder = order;
        sprTexNotMove.sortingOrder = order;
        sptrTextLeft.sortingOrder = order;
        sprColumns.sortingOrder = order;
        sprGraf_A1.sortingOrder = order;
        sprGraf_A2.sortingOrder = order;
        sprGraf_B1.sortingOrder = order;
        sprGraf_B2.sortingOrder = order;
        foreach(SpriteRenderer sprin in sprfallLetters)
        {
            sprin.sortingOrder = order;
        }
    }

    public void SetState()
    {
        // The integer overloads give a whole number of seconds from 3 to 34 and a state from 0 to
        // 7, so packs needs at least eight entries. The new state can repeat the current one.
        tmr = Random.Range(3, 35);
        state = Random.Range(0, 8);
        // Every active pack is switched off first so that only the pack for the new state, if it
        // is not null, ends up shown.
        foreach (GameObject p in packs)
        {
            if (p != null && p.activeInHierarchy)
            {
                p.SetActive(false);
            }
        } 
        if (packs[state] != null)
        {
            packs[state].SetActive(true);
        }
        // Re-enabled on every change because mode 7 hides it. Mode 1 only needs a one-off random
        // height for the static text, so it is set here rather than in Update.
        spRen.enabled = true;
        switch (state)
        {
            case 1:
                trTexNotMove.localPosition = new Vector3(trTexNotMove.localPosition.x, Random.Range(-0.546f, 0.525f), trTexNotMove.localPosition.z);
                break;
            case 7:
                spRen.enabled = false;
                break;
        }
    }

	void Update () {
        if (tmr <=0)
        {
            SetState();
        }
        else
        {
            tmr -= Time.deltaTime;
        }
        evrfrm++;
        if (evrfrm ==everyframe)
        {
            // Flicker keeps the colour white with a random alpha from 0.75 to 1, and is skipped in
            // mode 7 where the renderer is off.
            if (spRen.enabled) {spRen.color = new Color(1, 1, 1, Random.Range(0.75f, 1f)); }
            switch (state)
            {
                case 0:
                    // Mode 0 also advances here, so on each everyframe-th frame the scrolling text
                    // takes an extra 0.02 step.
                    if (trTextUp.localPosition.y > 0.519)
                    {
                        trTextUp.localPosition = new Vector3(trTextUp.localPosition.x, -0.547f, trTextUp.localPosition.z);
                    }
                    else
                    {
                        trTextUp.Translate(0, 0.02f, 0);
                    }
                    break;
                case 3:
                    // Modes 3, 5 and 6 jitter only the y scale; the negative lower bounds for A2
                    // and B2 flip those graphs vertically on some updates.
                    trColumns.localScale = new Vector3(1,Random.Range(1f,1.4f),1);
                    break;
                case 5:
                    trGraf_A1.localScale = new Vector3(1, Random.Range(0.2f, 1.2f), 1);
                    trGraf_A2.localScale = new Vector3(1, Random.Range(-0.75f, 0.75f), 1);
                    break;
                case 6:
                    trGraf_B1.localScale = new Vector3(1, Random.Range(0.3f, 0.61f), 1);
                    trGraf_B2.localScale = new Vector3(1, Random.Range(-0.5f, 0.5f), 1);
                    break;
            }            
            evrfrm = 0;
        }
        // Per-frame motion uses fixed steps that do not depend on frame time. Each moving part
        // wraps from one local bound to the opposite one: in mode 0 the text climbs 0.02 until y
        // exceeds 0.519, then restarts at -0.547.
        switch (state)
        {
            case 0:
                if (trTextUp.localPosition.y > 0.519)
                {
                    trTextUp.localPosition = new Vector3(trTextUp.localPosition.x, -0.547f, trTextUp.localPosition.z);
                }
                else
                {
                    trTextUp.Translate(0, 0.02f, 0);
                }
                break;
            case 2:
                // Translate moves along the transform's own y axis while the wrap test reads local
                // x, so reaching -0.544 depends on the transform's rotation turning that axis
                // toward negative x.
                if (trTextLeft.localPosition.x < -0.544f)
                {
                    trTextLeft.localPosition = new Vector3(0.52f, trTextLeft.localPosition.y, trTextLeft.localPosition.z);
                }
                else
                {
                    trTextLeft.Translate(0, 0.02f, 0);
                }
                break;
            case 3:
                if (trColumns.localPosition.x < -0.607f)
                {
                    trColumns.localPosition = new Vector3(0.69f, trColumns.localPosition.y, trColumns.localPosition.z);
                }
                else
                {
                    trColumns.Translate(-0.017f, 0, 0);
                }
                break;
            case 4:
                // Letters fall 0.04 along their own y axis each frame and are tested in world
                // space. Once a letter reaches limdown, it respawns at limup height at a random x
                // between limleft and limright.
                foreach (Transform letter in fallLetters)
                {
                    letter.Translate(0, -0.04f, 0);
                    if (letter.position.y <= limdown.position.y)
                    {
                        letter.position = new Vector3(Random.Range(limleft.position.x,limright.position.x), limup.position.y, letter.position.z);
                    }
                }
                break;
            case 5:
                // Both graphs share the same bounds, scrolling from 1.814 down to 0.134, but move
                // at different speeds of 0.035 and 0.025.
                if (trGraf_A1.localPosition.x < 0.134f)
                {
                    trGraf_A1.localPosition = new Vector3(1.814f, trGraf_A1.localPosition.y, trGraf_A1.localPosition.z);
                }
                else
                {
                    trGraf_A1.Translate(-0.035f, 0, 0);
                }
                if (trGraf_A2.localPosition.x < 0.134f)
                {
                    trGraf_A2.localPosition = new Vector3(1.814f, trGraf_A2.localPosition.y, trGraf_A2.localPosition.z);
                }
                else
                {
                    trGraf_A2.Translate(-0.025f, 0, 0);
                }
                break;
            case 6:
                if (trGraf_B1.localPosition.x < -0.447f)
                {
                    trGraf_B1.localPosition = new Vector3(0.423f, trGraf_B1.localPosition.y, trGraf_B1.localPosition.z);
                }
                else
                {
                    trGraf_B1.Translate(-0.02f, 0, 0);
                }
                if (trGraf_B2.localPosition.x < -0.447f)
                {
                    trGraf_B2.localPosition = new Vector3(0.423f, trGraf_B2.localPosition.y, trGraf_B2.localPosition.z);
                }
                else
                {
                    trGraf_B2.Translate(-0.025f, 0, 0);
                }
                break;
        }
    }
}
