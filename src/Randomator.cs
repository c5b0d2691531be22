/*
 * Passes state to the animator at start. ChangeObject hides every object in the array and shows
 * one picked at random, each index equally likely; an empty array makes the lookup throw.
 */
using UnityEngine;

public class Randomator : MonoBehaviour
{
    public GameObject[] objects;
    public Animator anim;
    [Header("0-близко(250) 1 и 2 - далеко (750)")]
    public int state;

    public void Start()
    {
        anim.SetInteger("state", state);
    }
    public void ChangeObject()
    {

        foreach(GameObject g in objects)
        {
            g.SetActive(false);
        }
        int index;
        index = Random.Range(0, objects.Length);
        objects[index].SetActive(true);
    }
}
