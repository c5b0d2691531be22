/*
 * Reparents any listed tube that enters the trigger under circleParent, so it then moves and turns
 * with that transform.
 */
using UnityEngine;


public class PuzzleTubeCircle : MonoBehaviour
{
    public GameObject[] tubes;
    public Transform circleParent;
    public void OnTriggerEnter2D(Collider2D collision)
    {
        for (int i = 0; i < tubes.Length; i++)
        {
            if (collision.gameObject==tubes[i])
            {
                tubes[i].transform.SetParent(circleParent);
            }
        }
    }
}
