/*
 * Whenever this is enabled, switches on each listed object that is inactive in the hierarchy.
 */
using UnityEngine;

public class Pack : MonoBehaviour
{
    public GameObject[] objects;

    private void OnEnable()
    {
        foreach(GameObject g in objects)
        {
            if (!g.activeInHierarchy)
            {
                g.SetActive(true);
            }
        }
    }
}
