/*
 * On each enable, puts the hero and ammo back at this level's spawn transforms.
 */
using UnityEngine;

public class QuestLEVEL : MonoBehaviour
{
    public GameObject hero, ammo;
    public Transform trhero, trammo;
    public void OnEnable()
    {
        hero.transform.position = trhero.position;
        ammo.transform.position = trammo.position;
    }
}
