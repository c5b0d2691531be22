/*
 * Flickers a broken sign: on every second physics step the shown renderer gets a random alpha of
 * 0.5 to 1, and when tmr runs out a random renderer from spRens, possibly the same one, replaces
 * it.
 */
using UnityEngine;

public class SimaforBrkn : MonoBehaviour
{
    public SpriteRenderer[] spRens;
    SpriteRenderer spRen;
    bool blink;
    float tmr;

    private void Start()
    {
        spRen = spRens[0];
        tmr = 1;
    }

    void ChangeSpren()
    {
        spRen.enabled = false;
        spRen = spRens[Random.Range(0, spRens.Length)];
        spRen.enabled = true;
        // Integer Random.Range gives a wait of 0 to 4 whole seconds; a 0 swaps again on the next
        // step.
        tmr = Random.Range(0, 5);
    }

    private void FixedUpdate()
    {
        if (tmr <= 0)
        {
            ChangeSpren();
        }
        else
        {
            tmr -= Time.fixedDeltaTime;
        }
        blink = !blink;
        if (blink)
        {
            spRen.color = new Color(1, 1, 1, Random.Range(0.5f, 1));
        }
    }
}
