/*
 * Forwards a "hand" touch on a socket hotspot to the panel's CheckLEFT or CheckRIGHT, chosen by
 * left.
 */
using UnityEngine;

public class CabinePanelAdds : MonoBehaviour
{
    public CabinePanel scr;
    public bool left;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand"))
        {
            if (left)
            {
                scr.CheckLEFT();
            }
            else
            {
                scr.CheckRIGHT();
            }
        }
    }
}
