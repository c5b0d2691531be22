/*
 * A sprite flip-book: while moving is set, it switches frame every everyframe physics steps,
 * either through sprts or between two moving sprites.
 */
using UnityEngine;

public class ZavodVal : MonoBehaviour
{
    public SpriteRenderer spren;
    public Sprite spStop, spMove_1, spMove_2;
    public bool moving;
    public int everyframe;
    int evrfrm;
    public bool isSpriteArray;
    public Sprite[] sprts;
    int spriteIndex;

    void OnEnable()
    {
        spriteIndex = 0;
        if (isSpriteArray) { spren.sprite = sprts[0]; }
        else
        {
            spren.sprite = spStop;
        }
    }
    void FixedUpdate()
    {
        if (moving)
        {
            evrfrm += 1;
            // evrfrm counts up from 1, so an everyframe below 1 never matches and the sprite never
            // changes.
            if (evrfrm == everyframe)
            {
                ChangeSP();
                evrfrm = 0;
            }
        }
    }
    public void ChangeSP()
    {
        if (isSpriteArray)
        {
            // Wraps to 1, keeping sprts[0] for the enable frame only; with 4 sprites the index
            // runs 1, 2, 3, 1.
            if (spriteIndex == sprts.Length - 1) { spriteIndex = 1; }
            else { spriteIndex += 1; }
            spren.sprite = sprts[spriteIndex];
        }
        else
        {
            if (spren.sprite == spMove_1) { spren.sprite = spMove_2; }
            else { spren.sprite = spMove_1; }
        }
    }



}
