/*
 * Battery that returns to its starting position each time it is enabled and registers itself in
 * its slot of scrMain.places.
 */
using UnityEngine;

public class BG_Batteries : MonoBehaviour
{
    public bool right;
    public Vector3 startpos;
    public int numInArray;
    public BG_Batteries_Main scrMain;
    public bool getnullmiddle;
    public void Awake()
    {
        // Awake runs before this object's first OnEnable, so startpos is set before it is used.
        startpos = transform.position;
    }
    public void OnEnable()
    {
        transform.position = startpos;
        scrMain.places[numInArray] = this;
        if (getnullmiddle)
        {
            // Slot 3 ends up null only if no battery that fills slot 3 is enabled after this one.
            scrMain.places[3] = null;
        }
    }

}
